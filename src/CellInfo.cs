/*
 * Holds one cell's readings as strings plus an integer RSSI, with question-mark placeholders for
 * fields not yet read. GSMBand names the band from the channel number, and Normalize blanks zero
 * or dash placeholders and fully empty entries.
 */
namespace GsmReader
{
    public class CellInfo
    {
        public string LAC { get; set; }
        public string Cell { get; set; }
        public string BSIC { get; set; }
        public string Channel { get; set; }
        public int RSSI { get; set; }
        public string C1 { get; set; }
        public string C2 { get; set; }
        public string PWR { get; set; }
        public string RxLev { get; set; }

        /// <summary>
        /// Every field starts as unknown; -113 is also the RSSI that Normalize restores when it
        /// blanks an empty entry.
        /// </summary>
        public CellInfo()
        {
            LAC = "????";
            Cell = "????";
            BSIC = "??";
            Channel = "????";
            RSSI = -113;
            C1 = "??";
            C2 = "??";
            PWR = "???";
            RxLev = "???";
        }

        /// <summary>
        /// Parses Channel as an integer and returns the name of the first range that contains it; a
        /// non-numeric channel, or a number in a gap such as 126, yields "???".
        /// </summary>
        public string GSMBand
        {
            get
            {
                int n;
                if (int.TryParse(Channel, out n))
                {
                    if (n == 0) return "EGSM-900";
                    if (n >= 1 && n <= 124) return "GSM-900";
                    if (n >= 128 && n <= 251) return "GSM-850";
                    if (n >= 259 && n <= 293) return "GSM-450";
                    if (n >= 306 && n <= 340) return "GSM-480";
                    if (n >= 350 && n <= 425) return "TGSM-810";
                    if (n >= 438 && n <= 511) return "GSM-750";
                    // Channels 512-810 are shared by two bands, so Program.Gsm1800 picks which one
                    // to show.
                    if (n >= 512 && n <= 810)
                    {
                        return Program.Gsm1800 ? "GSM-1800" : "GSM-1900";
                    }
                    if (n >= 811 && n <= 885) return "GSM-1800"; // GSM 1800 band
                    if (n >= 955 && n <= 974) return "RGSM-900";
                    if (n >= 975 && n <= 1023) return "EGSM-900";
                    if (n >= 10562 && n <= 10838) return "UMTS-2100";
                }
                return "???";
            }
        }

        /// <summary>
        /// The replacements must run before the final check, which sees a field as empty only once
        /// its placeholder is an empty string. Example: Channel "0", LAC "0000", Cell "0000", BSIC
        /// "00", C1 and C2 "-", and RSSI 0 give Channel "" and RSSI -113.
        /// </summary>
        public void Normalize()
        {
            if (LAC == "0000")
                LAC = string.Empty;
            if (Cell == "0000")
                Cell = string.Empty;
            if (BSIC == "00")
                BSIC = string.Empty;
            if (C1 == "-")
                C1 = string.Empty;
            if (C2 == "-")
                C2 = string.Empty;

            if (Channel == "0" &&
                (LAC.Length + Cell.Length + BSIC.Length + C1.Length + C2.Length == 0))
            {
                // Any other RSSI keeps channel "0" and its reading.
                if (RSSI == 0 || RSSI == -1)
                {
                    Channel = string.Empty;
                    RSSI = -113;
                }
            }
        }
    }
}
