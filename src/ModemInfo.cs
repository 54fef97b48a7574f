/*
 * Holds identity strings read from the modem, all set empty in the constructor, so they read as
 * empty rather than null until UpdateModemInfo fills them.
 */
namespace GsmReader
{
    public class ModemInfo
    {
        public string IMEI { get; set; }
        public string Vendor { get; set; }
        public string Model { get; set; }
        public string Software { get; set; }
        public string IMSI { get; set; }
        public string Operator { get; set; }
        
        
        public ModemInfo(int historySize)
        {
            IMEI = string.Empty;
            Vendor = string.Empty;
            Model = string.Empty;
            Software = string.Empty;
            IMSI = string.Empty;
            Operator = string.Empty;
        }
    }
}
