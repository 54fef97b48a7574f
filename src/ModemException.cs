/*
 * Carries modem failures from Open, with an optional cause, so callers catch one type.
 */
using System;


namespace GsmReader
{
    public class ModemException : Exception
    {
        public ModemException(string message) : base(message) { }
        public ModemException(string message, Exception innerException) : base(message, innerException) { }
    }
}
