/*
 * Talks to a GSM modem over a serial port with AT commands and turns its replies into identity
 * data and per-cell radio readings. Open configures the port and switches command echo on, which
 * every later AtCommand call with wait set depends on, because it reads past the echoed command
 * before it collects reply lines. UpdateModemInfo fills Info and sets the private vendor value.
 * UpdateCellInfo then uses that vendor to pick one of four parsers, each of which repeats its
 * query until a reply passes its checks or a deadline based on MaxTimeout runs out. All exchanges
 * go through AtCommand and ReadLine on the one SerialPort, whose input buffer each command
 * discards before writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Threading;


namespace GsmReader
{
    public class Modem
    {
        /// <summary>
        /// Vendor families that choose which commands UpdateModemInfo sends and which parser
        /// UpdateCellInfo runs; CINTERION_EHS5 is chosen only when AT+GMI fails and AT+CGMI replies
        /// with a CINTERION prefix.
        /// </summary>
        public enum Vendors
        {
            UNKNOWN = 0,
            CINTERION = 1,
            SIMCOM = 2,
            TELIT = 3,
            CINTERION_EHS5 = 4
        }

        /// <summary>
        /// Stays UNKNOWN until UpdateModemInfo sees a recognised prefix; while it is UNKNOWN,
        /// UpdateCellInfo returns null.
        /// </summary>
        private Vendors vendor = Vendors.UNKNOWN;

        /// <summary>
        /// Последовательный порт, к которому подключён
        /// </summary>
        SerialPort _Serial;
        /// <summary>
        /// Максимальный таймаут выполнения команд
        /// </summary>
        public int MaxTimeout { get; set; }
        /// <summary>
        /// Информация о модеме
        /// </summary>
        ModemInfo _Info;
        /// <summary>
        /// Имя последовательного порта
        /// </summary>
        string _PortName;
        /// <summary>
        /// Имя последовательного порта
        /// </summary>
        public string PortName
        {
            get
            {
                return _PortName;
            }
            set
            {
                // Takes effect only at the next Open, which copies it into the port.
                _PortName = value;
            }
        }

        /// <summary>
        /// Скорость последовательного порта
        /// </summary>
        public int BaudRate
        {
            get
            {
                return _Serial.BaudRate;
            }
            set
            {
                // MaxTimeout is otherwise set only through its own setter, so it stays 0 until one
                // of them is assigned; with 0 the CINTERION, SIMCOM and TELIT parsers end their
                // retry loops at once.
                _Serial.BaudRate = value;
                // Allows 5 s plus a part that shrinks as speed grows: at 9600 baud 5000 + 500 =
                // 5500 ms, and at 115200 baud 5000 + 41 = 5041 ms after integer division.
                MaxTimeout = 5000 + 4800000 / value;
            }
        }

        /// <summary>
        /// Информация о модеме
        /// </summary>
        public ModemInfo Info
        {
            get
            {
                return _Info;
            }
        }

        /// <summary>
        /// Cell value of entry 0 from the last non-empty UpdateCellInfo result; it starts empty and
        /// is handed to SimcomUpdateCellInfo as the main cell number it expects.
        /// </summary>
        private string oldcellid = string.Empty;

        /// <summary>
        /// Создаёт объект модема с заданными настройками
        /// </summary>
        public Modem()
        {
            _PortName = String.Empty;
            // The port is created unopened; Open applies PortName and the line settings to it.
            _Serial = new SerialPort();
            _Info = new ModemInfo(50);
        }
        /// <summary>
        /// Открывает последовательный порт, конфигурирует модем
        /// </summary>
        public void Open()
        {
            try
            {
                // Closes first because SerialPort refuses a PortName change while open, so Open
                // can be called again to switch ports.
                if (_Serial.IsOpen)
                    _Serial.Close();
                try
                {
                    // An unusable name raises ArgumentException here and is reported as a missing
                    // port.
                    _Serial.PortName = _PortName;
                }
                catch (ArgumentException ex)
                {
                    throw new ModemException("Указанный последовательный порт отсутствует в системе", ex);
                }
                _Serial.DtrEnable = true;
                _Serial.RtsEnable = true;
                // Commands end with a carriage return only; WriteLine in AtCommand appends it.
                _Serial.NewLine = "\r";
                _Serial.Open();
                //Модем обычно даёт ошибку при первой команде на 38400
                for (int i = 0; i < 5; i++)
                {
                    // Up to five bare AT probes that do not wait for an echo; the loop stops at
                    // the first OK, and if all five fail Open still goes on to ATE1, which alone
                    // decides success.
                    if (AtCommand("AT", false, "OK", 10) == 0)
                        break;
                }
                // Turns command echo on: every AtCommand call with wait set reads until the echoed
                // command, so without echo those calls would time out. With a single check string
                // the result can only be 0 or -1.
                if (AtCommand("ATE1", false, "OK", 50) == -1)
                    throw new ModemException("Превышено время ожидания ответа от модема");
            }
            catch (System.IO.IOException ex)
            {
                // IO and access failures while opening or probing are rewrapped so callers see
                // them as ModemException.
                throw new ModemException(ex.Message, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new ModemException(ex.Message, ex);
            }
        }
        /// <summary>
        /// Закрывает последовательный порт
        /// </summary>
        public void Close()
        {
            _Serial.Close();
        }


        /// <summary>
        /// Sends the identity queries one after another and copies the first reply line of each
        /// into Info; a query that fails or times out leaves the earlier value in place, except
        /// IMSI, which is cleared. Vendor detection must run first, since its result picks the GM*
        /// or CGM* form of the later queries.
        /// </summary>
        public void UpdateModemInfo()
        {
            string[] responce = null;
            int res = -1;

            // res is 0 only when OK arrives before the 100-byte deadline; any other outcome falls
            // through to the AT+CGMI form.
            res = AtCommand("AT+GMI", true, "OK", out responce, 100);
            if (res == 0)
            {
                // responce[0] is the first non-empty line after the echo, so a reply that is only
                // OK stores the word OK as the vendor.
                if (responce.Length >= 1)
                {
                    _Info.Vendor = responce[0];

                    string modemResponse = responce[0].ToUpper();
                    // Matches by prefix on upper-cased text; any name without one of the three
                    // listed prefixes resets vendor to UNKNOWN, while an empty reply leaves vendor
                    // unchanged.
                    if (modemResponse.StartsWith("CINTERION") || modemResponse.StartsWith("SIEMENS"))
                        vendor = Vendors.CINTERION;
                    else if (responce[0].ToUpper().StartsWith("SIMCOM"))
                        vendor = Vendors.SIMCOM;
                    else if (responce[0].ToUpper().StartsWith("TELIT"))
                        vendor = Vendors.TELIT;
                    else
                        vendor = Vendors.UNKNOWN;
                }
            }
            else
            {
                // Fallback form; a CINTERION prefix here selects CINTERION_EHS5, which then uses
                // the AT+CGMM, AT+CGMR and AT+CGSN forms for the remaining queries.
                res = AtCommand("AT+CGMI", true, "OK", out responce, 100);
                if (res == 0)
                {
                    if (responce.Length >= 1)
                    {
                        _Info.Vendor = responce[0];
                        if (responce[0].ToUpper().StartsWith("CINTERION"))
                        {
                            vendor = Vendors.CINTERION_EHS5;
                        }
                        else
                        {
                            vendor = Vendors.UNKNOWN;
                        }
                    }
                }
            }

            if (vendor == Vendors.CINTERION_EHS5)
                res = AtCommand("AT+CGMM", true, "OK", out responce, 100);
            else
                res = AtCommand("AT+GMM", true, "OK", out responce, 100);
            if (res == 0)
            {
                if (responce.Length >= 1)
                {
                    _Info.Model = responce[0];
                }
            }

            if (vendor == Vendors.CINTERION_EHS5)
                res = AtCommand("AT+CGMR", true, "OK", out responce, 100);
            else
                res = AtCommand("AT+GMR", true, "OK", out responce, 100);
            if (res == 0)
            {
                if (responce.Length >= 1)
                {
                    string software = responce[0];

                    // Strips a leading REVISION label and its separator: "Revision: X" loses 8
                    // characters to leave ": X", then leading spaces and colons go, giving "X".
                    if (software.ToUpper().StartsWith("REVISION"))
                    {
                        software = software.Remove(0, 8);
                        software = software.TrimStart(new char[] { ' ', ':' });
                    }

                    _Info.Software = software;
                }
            }

            // TELIT and CINTERION_EHS5 use AT+CGSN; every other vendor value, UNKNOWN included,
            // uses AT+GSN.
            if (vendor == Vendors.TELIT || vendor == Vendors.CINTERION_EHS5)
                res = AtCommand("AT+CGSN", true, "OK", out responce, 100);
            else
                res = AtCommand("AT+GSN", true, "OK", out responce, 100);

            if (res == 0)
            {
                if (responce.Length >= 1)
                {
                    _Info.IMEI = responce[0];
                }
            }


            // With three check strings res is 0 for OK, 1 for ERROR, 2 for +CME ERROR and -1 on
            // timeout; every result but 0 clears IMSI.
            res = AtCommand("AT+CIMI", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 100);
            if (res == 0)
            {
                if (responce.Length >= 1)
                {
                    _Info.IMSI = responce[0];
                }
            }
            else
            {
                _Info.IMSI = String.Empty;
            }

            res = AtCommand("AT+COPS?", true, new string[] { "OK", "ERROR" }, out responce, 200);
            // The field shows "???" unless a name is found after the second comma. It ends at the
            // next comma and its quotes are trimmed, so `+COPS: 0,0,"Name",2` gives Name.
            _Info.Operator = "???";
            if (res == 0)
            {
                if (responce.Length >= 1)
                {
                    // Finds the second comma; a reply with fewer than two commas, such as +COPS:
                    // 0, keeps ???.
                    int index = responce[0].IndexOf(',');
                    if (index != -1)
                    {
                        index = responce[0].IndexOf(',', index + 1);
                        if (index != -1)
                        {
                            // Requires at least one character after the second comma, so an empty
                            // name is never stored.
                            if (responce[0].Length > index + 1)
                            {
                                //название оператора
                                _Info.Operator = responce[0].Substring(index + 1).Split(',')[0].Trim(new char[] { '"' });
                            }
                        }
                    }
                }
            }
            // Sends a vendor-specific setup command whose result is not checked; CINTERION and
            // UNKNOWN send none. It runs last because it depends on the vendor found above.
            if (vendor == Vendors.TELIT)
                res = AtCommand("AT#MONI=7", true, "OK", out responce, 100);
            else if (vendor == Vendors.SIMCOM)
                res = AtCommand("AT+CENG=1,1", true, "OK", out responce, 100);
            else if (vendor == Vendors.CINTERION_EHS5)
            {
                res = AtCommand("AT^SMONI=255", true, "OK", out responce, 100);
            }
        }


        #region Перевод цифровой хекс строки в двоичное значение
        /// <summary>
        /// Parses up to eight hex digits of either case into an int, most significant first: "1A3F"
        /// gives ((1*16+10)*16+3)*16+15 = 6719. An empty string gives 0; more than eight characters
        /// or any non-hex character throws ArgumentException carrying the input.
        /// </summary>
        public static int Convert(string str)
        {
            int i, ret;

            i = 0;
            ret = 0;

            if (str.Length > 8)
            {
                throw new ArgumentException(str);
            }

            while (i < str.Length)
            {

                ret = ret << 4;

                if (str[i] >= '0' && str[i] <= '9')
                    ret += str[i] - '0';
                else if (str[i] >= 'A' && str[i] <= 'F')
                    ret += 10 + (str[i] - 'A');
                else if (str[i] >= 'a' && str[i] <= 'f')
                    ret += 10 + (str[i] - 'a');
                else
                {
                    throw new ArgumentException(str);
                }

                i++;
            }
            return ret;
        }
        #endregion
        /// <summary>
        /// Decimal shorthand for the three-argument form.
        /// </summary>
        private int Parse(string str, int defval)
        {
            return Parse(str, defval, false);
        }
        /// <summary>
        /// Returns defval instead of throwing: hex text goes through Convert and decimal text
        /// through int.TryParse, so "x9" gives defval either way.
        /// </summary>
        private int Parse(string str, int defval, bool hex)
        {
            if (hex)
            {
                try
                {
                    return Convert(str);
                }
                catch (ArgumentException)
                {
                    return defval;
                }
            }
            else
            {
                int res;
                if (int.TryParse(str, out res))
                    return res;
                else
                    return defval;
            }
        }

        /// <summary>
        /// Runs the parser for the detected vendor and returns its seven-entry array, or null when
        /// vendor is UNKNOWN. Entry 0 holds the main cell and later entries hold neighbours where
        /// the parser's reply gives them.
        /// </summary>
        public CellInfo[] UpdateCellInfo()
        {
            CellInfo[] data = null;
            switch (vendor)
            {
                case Vendors.CINTERION:
                    data = CinterionUpdateCellInfo();
                    break;
                case Vendors.SIMCOM:
                    // The field is passed by value, so the parser's changes to its own copy stay
                    // local; the field changes only below, from the returned data.
                    data = SimcomUpdateCellInfo(oldcellid);
                    break;
                case Vendors.TELIT:
                    data = TelitUpdateCellInfo();
                    break;
                case Vendors.CINTERION_EHS5:
                    data = EHS5UpdateCellInfo();
                    break;
            }
            // The four parsers each return seven entries, so null arises only for UNKNOWN;
            // otherwise entry 0's Cell is kept for the next SIMCOM read.
            if (data != null)
            {
                if (data.Length > 0)
                {
                    oldcellid = data[0].Cell;
                    return data;
                }
            }
            return null;
        }
        /// <summary>
        /// Closes the port in the same way as Close.
        /// </summary>
        public void Break()
        {
            _Serial.Close();
        }

        /// <summary>
        /// Fills seven entries from one AT^SMONC reply of 63 comma-separated fields, nine per
        /// entry, retrying at once until a reply passes the checks or MaxTimeout elapses. It then
        /// takes power, level and a signed RSSI for entry 0 from AT^MONI within the same deadline.
        /// </summary>
        public CellInfo[] CinterionUpdateCellInfo()
        {
            string[] responce = null;
            // Entries are created up front so every index can be written; whatever the loops
            // cannot fill keeps CellInfo's initial values.
            CellInfo[] cell = new CellInfo[7];
            for (int i = 0; i < 7; i++)
                cell[i] = new CellInfo();
            // One deadline covers both loops, so a slow first loop shortens the time left for
            // AT^MONI.
            DateTime end = DateTime.Now.AddMilliseconds(MaxTimeout);
            int timeout;
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                if (AtCommand("AT^SMONC", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 300) == 0)
                {
                    // Removes the prefix before splitting; exactly 63 fields are required, so a
                    // reply with fewer entries is retried rather than used in part.
                    string[] data = responce[0].Replace("^SMONC: ", "").Split(new char[] { ',' });
                    if (data.Length == 63)
                    {
                        bool dataCorrect = true;
                        // Checks all seven blocks before writing any, so a bad block never leaves
                        // a half-updated array. The patterns are unanchored: a field passes with
                        // the stated length and at least one matching character, so "0A" passes
                        // the two-character digit test.
                        for (int j = 0; data.Length >= 9 * (j + 1); j++)
                        {
                            int b = 9 * j;
                            // Per block: field 0 exactly 3 characters, field 1 at least 2, fields
                            // 2 and 3 four characters with a hex digit, field 4 two characters,
                            // fields 5 and 6 a digit, fields 7 and 8 a digit or minus.
                            if (data[b].Length != 3 || !Regex.IsMatch(data[b], @"[0-9]")
                                || data[b + 1].Length < 2 || data[b].Length > 3 || !Regex.IsMatch(data[b + 1], @"[0-9]")
                                || data[b + 2].Length != 4 || !Regex.IsMatch(data[b + 2], @"[0-9A-Fa-f]")
                                || data[b + 3].Length != 4 || !Regex.IsMatch(data[b + 3], @"[0-9A-Fa-f]")
                                || data[b + 4].Length != 2 || !Regex.IsMatch(data[b + 4], @"[0-9]")
                                || !Regex.IsMatch(data[b + 5], @"[0-9]")
                                || !Regex.IsMatch(data[b + 6], @"[0-9]")
                                || !Regex.IsMatch(data[b + 7], @"[-0-9]")
                                || !Regex.IsMatch(data[b + 8], @"[-0-9]"))
                            {
                                dataCorrect = false;
                                break;
                            }
                        }
                        if (dataCorrect)
                        {
                            for (int j = 0; data.Length >= 9 * (j + 1); j++)
                            {
                                int b = 9 * j;
                                // Block j fills entry j: LAC from field 2, cell 3, BSIC 4, channel
                                // 5, signal 6, C1 7, C2 8; fields 0 and 1 are checked but not
                                // stored.
                                cell[j].LAC = data[b + 2];
                                cell[j].Cell = data[b + 3];
                                cell[j].BSIC = data[b + 4];
                                cell[j].Channel = data[b + 5];
                                // A raw value of 0..63 becomes dBm by subtracting 110, so 40 gives
                                // -70; out-of-range values and unparsable text become -113. The
                                // test against -1 skips the mapping only when the raw text is
                                // exactly -1.
                                if (-1 != (cell[j].RSSI = Parse(data[b + 6], -113)))
                                {
                                    if (cell[j].RSSI < 0 || cell[j].RSSI > 63)
                                        cell[j].RSSI = -113;
                                    else
                                        cell[j].RSSI -= 110;
                                }
                                cell[j].C1 = data[b + 7];
                                cell[j].C2 = data[b + 8];
                                // Called once per entry after it is filled from SMONC.
                                cell[j].Normalize();
                            }
                            // Leaves the retry loop after the first accepted reply.
                            break;
                        }
                    }
                }
            }
            // Retries without pause, like the loop above.
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                if (AtCommand("AT^MONI", true, "OK", out responce, 300) == 0)
                {
                    // Uses the third reply line, split on runs of spaces, and needs at least 12
                    // tokens. Only a token starting with a minus and two or three digits replaces
                    // the SMONC signal, so "-75dBm" gives -75.
                    string[] data = responce[2].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (data.Length >= 12)
                    {
                        cell[0].PWR = data[9];
                        Match match = Regex.Match(data[2], @"^-\d{2,3}");
                        if (match.Success)
                        {
                            cell[0].RSSI = int.Parse(match.Value);
                        }
                        cell[0].RxLev = data[10];
                        break;
                    }
                }
            }
            return cell;
        }

        /// <summary>
        /// Reads the main cell from AT^SMONI=255 and up to six neighbours from AT^SMONP=255,
        /// pausing 200 ms before the first query, between the two and after rejected replies. Its
        /// deadline is MaxTimeout plus 10 s, shared by both loops, so it still polls when
        /// MaxTimeout is 0. The first SMONI field, 2G or 3G, decides which positions hold LAC,
        /// cell, channel and signal.
        /// </summary>
        public CellInfo[] EHS5UpdateCellInfo()
        {
            string[] responce = null;
            CellInfo[] cell = new CellInfo[7];
            for (int i = 0; i < 7; i++)
                cell[i] = new CellInfo();
            Thread.Sleep(200);
            DateTime end = DateTime.Now.AddMilliseconds(MaxTimeout + 10000);
            int timeout;
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                if (AtCommand("AT^SMONI=255", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 300) == 0)
                {
                    // Needs at least 12 fields and a second field starting with digits; otherwise
                    // it waits 200 ms and asks again.
                    string[] data = responce[0].Replace("^SMONI: ", "").Split(new char[] { ',' });
                    if (data.Length >= 12)
                    {
                        bool dataIncorrect = false;
                        if (data[1].Length == 0)
                            dataIncorrect = true;

                        if (!Regex.IsMatch(data[1], @"^\d+"))
                            dataIncorrect = true;
                        if (dataIncorrect)
                        {
                            Thread.Sleep(200);
                            continue;
                        }

                        // 2G layout: channel in field 1, signal in 2, LAC in 5, cell in 6, C1 and
                        // C2 in 7 and 8, and when present PWR in 12 and RxLev in 13; a signal
                        // without a leading minus and two or three digits becomes -113.
                        if (data[0].Equals("2G"))
                        {
                            cell[0].LAC = data[5];
                            cell[0].Cell = data[6];
                            cell[0].Channel = data[1];
                            Match match = Regex.Match(data[2], @"^-\d{2,3}");
                            if (!match.Success)
                            {
                                cell[0].RSSI = -113;
                            }
                            else
                            {
                                cell[0].RSSI = int.Parse(match.Value);
                            }
                            // A shorter 2G reply, such as 12 or 13 fields, leaves these at their
                            // placeholders.
                            if (data.Length >= 14)
                                cell[0].RxLev = data[13];
                            if (data.Length >= 13)
                                cell[0].PWR = data[12];
                            cell[0].C1 = data[7];
                            cell[0].C2 = data[8];
                        }
                        else if (data[0].Equals("3G"))
                        {
                            // 3G layout moves LAC and cell to fields 7 and 8 and takes the signal
                            // from field 4, raised to -113 if lower, so "-120" gives -113; C1 and
                            // C2 stay unset.
                            cell[0].LAC = data[7];
                            cell[0].Cell = data[8];
                            cell[0].Channel = data[1];
                            Match match = Regex.Match(data[4], @"^-\d{2,3}");
                            if (!match.Success)
                            {
                                cell[0].RSSI = -113;
                            }
                            else
                            {
                                cell[0].RSSI = int.Parse(match.Value);
                                if (cell[0].RSSI < -113)
                                    cell[0].RSSI = -113;
                            }
                            cell[0].RxLev = data[10];
                        }
                        // Any accepted reply ends the loop, including one whose first field is
                        // neither 2G nor 3G, which fills nothing.
                        break;
                    }
                    else
                    {
                        Thread.Sleep(200);
                        continue;
                    }
                }
                else
                {
                    Thread.Sleep(200);
                }
            }
            Thread.Sleep(200);
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                // The first reply line names the radio type and the second is the first neighbour
                // line, which must start with digits; a reply of a header and OK alone fails,
                // since its second line is "OK".
                if (AtCommand("AT^SMONP=255", true, "OK", out responce, 300) == 0)
                {
                    string srv = responce[0];
                    string[] serving = responce[1].Split(new char[] { ',' });
                    //если не удалось распарсить, то повтроить
                    bool dataIncorrect = false;
                    if (serving.Length == 0)
                        dataIncorrect = true;
                    if (!Regex.IsMatch(serving[0], @"^\d+"))
                        dataIncorrect = true;
                    if (dataIncorrect)
                    {
                        Thread.Sleep(200);
                        continue;
                    }

                    if (srv.Contains("2G"))
                    {
                        #region 2g
                        for (int i = 1; i < responce.Length; ++i)
                        {
                            string s = responce[i];
                            // Caps the index at 6 so it stays inside the seven-entry array.
                            if (i > 6)
                                break;
                            string[] data = s.Split(new char[] { ',' });
                            if (data.Length < 11)
                                break;

                            cell[i].Channel = data[0];

                            Match match = Regex.Match(data[2], @"^-\d{2,3}");
                            if (!match.Success)
                            {
                                cell[i].RSSI = -113;
                            }
                            else
                            {
                                cell[i].RSSI = int.Parse(match.Value);
                            }
                            if (cell[i].RSSI < -113)
                                cell[i].RSSI = -113;
                            cell[i].Cell = data[10];
                        }
                        #endregion
                        break;
                    }
                    else if (srv.Contains("3G"))
                    {
                        #region 3G
                        // 3G retries unless the first neighbour line has at least 8 fields; if its
                        // field 7 does not start with digits the loop ends with no neighbours
                        // filled.
                        if (responce.Length < 2)
                        {
                            Thread.Sleep(200);
                            continue;
                        }
                        if (serving.Length < 8)
                        {
                            Thread.Sleep(200);
                            continue;
                        }

                        if (!Regex.IsMatch(serving[7], @"^\d+"))
                        {
                            Thread.Sleep(200);
                            break;
                        }

                        // Same walk as 2G with an 8-field minimum: channel from field 0, signal
                        // from field 3 floored at -113, RxLev from field 5; no cell number is
                        // taken.
                        for (int i = 1; i < responce.Length; ++i)
                        {
                            string s = responce[i];
                            if (i > 6)
                                break;
                            string[] data = s.Split(new char[] { ',' });
                            if (data.Length < 8)
                                break;

                            cell[i].Channel = data[0];

                            Match match = Regex.Match(data[3], @"^-\d{2,3}");
                            if (!match.Success)
                            {
                                cell[i].RSSI = -113;
                            }
                            else
                            {
                                cell[i].RSSI = int.Parse(match.Value);
                            }
                            if (cell[i].RSSI < -113)
                                cell[i].RSSI = -113;
                            cell[i].RxLev = data[5];
                        }
                        break;
                        #endregion
                    }
                    // A header naming neither 2G nor 3G also ends the loop.
                    break;
                }
                else
                {
                    Thread.Sleep(200);
                }
            }
            return cell;
        }

        /// <summary>
        /// Выполняет указанную команду, приостанавливает выполнение до тех пор, пока команда не вернёт статус OK, +CME ERROR или ERROR или пока не пройдёт указанный интервал
        /// </summary>
        /// <param name="command">Команда, которую необходимо выполнить</param>
        /// <param name="check">Ответ, при котором успешно завершается выполнение команды</param>
        /// <param name="bytes">Ожидаемая длина ответа в байтах: по ней и скорости порта считается таймаут</param>
        /// <returns>Строки, которые вернул модем, если код результата 0 и -1 в случае ошибки</returns>
        public int AtCommand(string command, bool wait, string check, out string[] responce, int bytes)
        {
            // Wraps the single expected prefix in an array, so the result is 0 on a match and -1
            // otherwise.
            return AtCommand(command, wait, new string[] { check }, out responce, bytes);
        }

        /// <summary>
        /// Выполняет указанную команду, приостанавливает выполнение до тех пор, пока команда не вернёт статус OK, +CME ERROR или ERROR или пока не пройдёт указанный интервал
        /// </summary>
        /// <param name="command">Команда, которую необходимо выполнить</param>
        /// <param name="check">Ответ, при котором успешно завершается выполнение команды</param>
        /// <param name="bytes">Ожидаемая длина ответа в байтах: по ней и скорости порта считается таймаут</param>
        /// <returns>Строки, которые вернул модем, если код результата 0 и -1 в случае ошибки</returns>
        public int AtCommand(string command, bool wait, string check, int bytes)
        {
            string[] responce;
            // Drops the reply lines and returns only the status index.
            return AtCommand(command, wait, new string[] { check }, out responce, bytes);
        }
        /// <summary>
        /// Выполняет указанную команду, приостанавливает выполнение до тех пор, пока команда не вернёт статус OK, +CME ERROR или ERROR или пока не пройдёт указанный интервал
        /// </summary>
        /// <param name="command">Команда, которую необходимо выполнить</param>
        /// <param name="check">Ответ, при котором успешно завершается выполнение команды</param>
        /// <param name="bytes">Ожидаемая длина ответа в байтах: по ней и скорости порта считается таймаут</param>
        /// <returns>Строки, которые вернул модем, если код результата 0 и -1 в случае ошибки</returns>
        public int AtCommand(string command, bool wait, string[] check, int bytes)
        {
            string[] responce;
            return AtCommand(command, wait, check, out responce, bytes);
        }
        /// <summary>
        /// Выполняет указанную команду, приостанавливает выполнение до тех пор, пока команда не вернёт статус OK, +CME ERROR или ERROR или пока не пройдёт указанный интервал
        /// </summary>
        /// <param name="command">Команда, которую необходимо выполнить</param>
        /// <param name="check">Ответ, при котором успешно завершается выполнение команды</param>
        /// <param name="bytes">Ожидаемая длина ответа в байтах: по ней и скорости порта считается таймаут</param>
        /// <returns>Строки, которые вернул модем, если код результата 0 и -1 в случае ошибки</returns>
        public int AtCommand(string command, bool wait, string[] check, out string[] responce, int bytes)
        {
            // The result is the index in check of the first prefix a reply line starts with, or -1
            // on a write failure, timeout or read error; responce gets every non-empty line read
            // after the echo, with the matching line last. Prefixes are tested in array order, so
            // an earlier entry wins when several match.
            List<string> response = new List<string>();
            string line;
            DateTime end;
            int timeout;
            try
            {
                /*
                 * В течении данного таймаута посылаются остальные байты предыдущей команды.
                 * Если игнорировать ещё остававшиеся в буфере байты, то можно связать неверно ответ на команду
                 */
                _Serial.DiscardInBuffer();
                // Allows 20000/BaudRate ms per character plus 100 ms: 8 characters at 9600 baud
                // give 16 + 100 = 116 ms after truncation.
                _Serial.WriteTimeout = (int)(command.Length * 20000.0 / _Serial.BaudRate) + 100;
                _Serial.WriteLine(command);
            }
            catch (Exception)
            {
                // A failed write returns -1 with responce null, unlike the read failures below,
                // which return the lines gathered so far.
                responce = null;
                return -1;
            }
            finally
            {
                /**
                 * Таймаут имеет смысл только на этот период, при нормальной работе функции WriteLine он не наступает
                 */
                _Serial.WriteTimeout = -1;
            }

            //Таймаут выполнения операции
            end = DateTime.Now.AddMilliseconds((bytes * 20000.0) / _Serial.BaudRate + 1000);
            // With wait set, lines are read and dropped until one ends with the command minus its
            // first character, so "AT+GMI" waits for a line ending in "T+GMI"; nothing before the
            // echo is kept.
            if (wait)
            {
                //Дожидаемся, пока модем повторит нашу команду. Это нужно для того, чтобы не мешать её выводу на полезную инфоормацию
                string skip = command.Substring(1);
                do
                {
                    try
                    {
                        timeout = (int)(end - DateTime.Now).TotalMilliseconds;
                        if (timeout <= 0)
                        {
                            responce = response.ToArray();
                            return -1;
                        }
                        line = ReadLine(timeout);
                        Thread.Sleep(10);
                    }
                    catch (Exception)
                    {
                        responce = response.ToArray();
                        return -1;
                    }
                } while (!line.EndsWith(skip));
            }
            //После пересылки байт модем должен чётко выполнить команду, но на это требуется разное время
            end = DateTime.Now.AddMilliseconds((bytes * 20000.0) / _Serial.BaudRate + 1000);
            // The deadline is recomputed after the echo, so each phase gets bytes*20000/BaudRate +
            // 1000 ms: 100 bytes at 9600 baud allow about 1208 ms, and 300 bytes at 115200 about
            // 1052 ms.
            while (true)
            {
                try
                {
                    timeout = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (timeout <= 0)
                    {
                        responce = response.ToArray();
                        return -1;
                    }
                    line = ReadLine(timeout);
                    Thread.Sleep(10);
                }
                catch (Exception)
                {
                    responce = response.ToArray();
                    return -1;
                }
                // ReadLine returns an empty string for the LF of each CR LF pair, so empty lines
                // are skipped and never stored or matched.
                if (line != string.Empty)
                {
                    response.Add(line);
                    for (int i = 0; i < check.Length; i++)
                        if (line.StartsWith(check[i]))
                        {
                            _Serial.ReadTimeout = -1;
                            responce = response.ToArray();
                            return i;
                        }
                }
            }
        }

        /// <summary>
        /// Читает строку до перевода каретки '\n' или '\r\n'. Таймаут функции составляет ReadLineTimeout миллисекунд.
        /// </summary>
        /// <returns>Строку (без символов перевода каретки)</returns>
        private string ReadLine(int timeout)
        {
            // Reads one character at a time with ReadTimeout set to the time left, so the whole
            // line, not each character, is bound by timeout. It returns on the first CR or LF,
            // without that character; at the deadline it throws TimeoutException. On both of these
            // paths ReadTimeout goes back to -1, meaning no limit.
            int b = -1;
            StringBuilder StrBuf = new StringBuilder();
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            int time;
            try
            {
                while ((time = (int)((end - DateTime.Now).TotalMilliseconds)) > 0)
                {
                    _Serial.ReadTimeout = time;
                    b = _Serial.ReadChar();
                    if (b == '\r' || b == '\n')
                    {
                        _Serial.ReadTimeout = -1;
                        return StrBuf.ToString();
                    }
                    StrBuf.Append((char)b);
                }
            }
            catch (TimeoutException)
            {
                _Serial.ReadTimeout = -1;
                throw;
            }
            _Serial.ReadTimeout = -1;
            throw new TimeoutException();
        }

        /// <summary>
        /// Parses AT+CENG? lines into up to seven entries indexed by their leading number, retrying
        /// at once until a reply is accepted or MaxTimeout passes. A reply is rejected when indexes
        /// are out of sequence, a field has the wrong length, or the main cell number differs from
        /// oldcellid. A mismatch stores the new number first, so two reads in a row with the same
        /// number are accepted; with the empty starting value the first read is always rejected.
        /// Values written before a rejection stay in the array.
        /// </summary>
        public CellInfo[] SimcomUpdateCellInfo(string oldcellid)
        {
            string[] responce = null;
            CellInfo[] cell = new CellInfo[7];
            for (int i = 0; i < 7; i++)
                cell[i] = new CellInfo();
            DateTime end = DateTime.Now.AddMilliseconds(MaxTimeout);
            int timeout;
            bool dataCorrupted = false;
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                if (AtCommand("AT+CENG?", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 300) == 0)
                {
                    dataCorrupted = false;
                    int count = -1;
                    int expected = 0;
                    for (int j = 0; j < responce.Length; j++)
                    {
                        string s = responce[j];
                        // Only lines holding a quote and a +CENG: tag count; the text after the
                        // tag is split on commas, spaces and quotes with empties dropped, so
                        // +CENG: 1,"0050,40,..." gives "1", "0050", "40" and so on.
                        if (s.Contains('\"'))
                        {
                            int index = s.IndexOf("+CENG:");
                            if (index != -1)
                            {
                                index += 6;
                                s = s.Substring(index).Trim();
                                string[] data = s.Split(new char[] { ',', ' ', '"' }, StringSplitOptions.RemoveEmptyEntries);

                                if (data.Length >= 3)
                                {
                                    int.TryParse(data[0], out count);

                                    // Indexes must arrive as 0, 1, 2 and so on; a gap or repeat
                                    // rejects the whole reply, while indexes outside 0..6 are
                                    // ignored without advancing the sequence.
                                    if (count >= 0 && count <= 6)
                                    {
                                        if (count != expected)
                                        {
                                            dataCorrupted = true;
                                            break;
                                        }
                                        expected++;

                                        if (data.Length >= 2)
                                        {
                                            // Channel must be exactly four characters with at
                                            // least one digit.
                                            if (data[1].Length != 4)
                                            {
                                                dataCorrupted = true;
                                                break;
                                            }
                                            if (!Regex.IsMatch(data[1], @"[0-9]"))
                                            {
                                                dataCorrupted = true;
                                                break;
                                            }
                                            cell[count].Channel = data[1];
                                        }
                                        if (data.Length >= 3)
                                        {
                                            if (data[2].Length != 2)
                                            {
                                                dataCorrupted = true;
                                                break;
                                            }
                                            if (!Regex.IsMatch(data[2], @"[0-9]"))
                                            {
                                                dataCorrupted = true;
                                                break;
                                            }
                                            // Signal must be two characters; a raw value of 0..66
                                            // has 113 subtracted, so 40 gives -73, and anything
                                            // else becomes -113.
                                            if (-1 != (cell[count].RSSI = Parse(data[2], -113)))
                                            {
                                                if (cell[count].RSSI < 0 || cell[count].RSSI > 66)
                                                    cell[count].RSSI = -113;
                                                else
                                                    cell[count].RSSI += -113;
                                            }
                                        }
                                        // Entry 0 needs at least 8 fields; BSIC, cell, RxLev, PWR
                                        // and LAC come from fields 6 to 10, each of fixed length
                                        // and allowed to be an all-? placeholder.
                                        if (count == 0)
                                        {
                                            if (data.Length < 8)
                                            {
                                                dataCorrupted = true;
                                                break;
                                            }
                                            // Field 7 is compared before it is validated; a
                                            // mismatch records it in the local oldcellid and
                                            // retries.
                                            if (data[7].ToUpper() != oldcellid)
                                            {
                                                if (data.Length >= 8)
                                                {
                                                    oldcellid = data[7].ToUpper();
                                                }
                                                dataCorrupted = true;
                                                break;
                                            }
                                            if (data.Length >= 7)
                                            {
                                                if (data[6].Length != 2)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[6] != "??" && !Regex.IsMatch(data[6], @"[0-9]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].BSIC = data[6].ToUpper();
                                            }
                                            if (data.Length >= 8)
                                            {
                                                if (data[7].Length != 4)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[7] != "????" && !Regex.IsMatch(data[7], @"[0-9A-Fa-f]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].Cell = data[7].ToUpper();
                                            }
                                            if (data.Length >= 9)
                                            {
                                                if (data[8].Length != 2)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[8] != "??" && !Regex.IsMatch(data[8], @"[0-9]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].RxLev = data[8];
                                            }
                                            if (data.Length >= 10)
                                            {
                                                if (data[9].Length != 2)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[9] != "??" && !Regex.IsMatch(data[9], @"[0-9]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].PWR = data[9].ToUpper();
                                            }
                                            if (data.Length >= 11)
                                            {
                                                if (data[10].Length != 4)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[10] != "????" && !Regex.IsMatch(data[10], @"[0-9A-Fa-f]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].LAC = data[10].ToUpper();
                                            }
                                        }
                                        else
                                        {
                                            // Neighbours take BSIC from field 3 and cell from
                                            // field 4, with the same length and placeholder rules.
                                            if (data.Length >= 4)
                                            {
                                                if (data[3].Length != 2)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[3] != "??" && !Regex.IsMatch(data[3], @"[0-9]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].BSIC = data[3].ToUpper();
                                            }
                                            if (data.Length >= 5)
                                            {
                                                if (data[4].Length != 4)
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                if (data[4] != "????" && !Regex.IsMatch(data[4], @"[0-9A-Fa-f]"))
                                                {
                                                    dataCorrupted = true;
                                                    break;
                                                }
                                                cell[count].Cell = data[4].ToUpper();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A reply with no qualifying line is accepted with nothing newly filled.
                    if (!dataCorrupted)
                        break;
                }
            }
            // Prints the remaining time, zero or negative, to the console when the deadline has
            // passed.
            if ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) <= 0)
                Console.WriteLine(timeout.ToString());
            dataCorrupted = false;
            // Fallback for a LAC or cell that starts with ?: AT+CREG=2 makes the registration
            // reply carry location, which is polled within what is left of the deadline, and
            // AT+CREG=0 switches that back afterwards.
            if (cell[0].LAC.StartsWith("?") || cell[0].Cell.StartsWith("?"))
            {
                AtCommand("AT+CREG=2", true, "OK", out responce, 100);
                while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
                {
                    if (AtCommand("AT+CREG?", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 100) == 0)
                    {
                        // Split on commas and quotes, +CREG: 2,1,"1A2B","3C4D" gives "+CREG: 2",
                        // "1", "1A2B", "3C4D", so field 2 is the LAC and field 3 the cell, each
                        // needing four characters.
                        string[] data = responce[0].Split(new char[] { ',', '\"' }, StringSplitOptions.RemoveEmptyEntries);
                        if (cell[0].LAC.StartsWith("?"))
                            if (data.Length >= 3)
                            {
                                // A LAC of the wrong length or without a hex digit retries the
                                // query.
                                if (data[2].Length != 4)
                                    continue;
                                if (Regex.IsMatch(data[2], @"[0-9A-Fa-f]"))
                                    cell[0].LAC = data[2].ToUpper();
                                else
                                    continue;
                            }
                        // Stops once the cell is known or the reply has no cell field; otherwise a
                        // valid four-character cell ends the loop and an invalid one retries.
                        if (!cell[0].Cell.StartsWith("?") || data.Length < 4)
                            break;
                        if (data[3].Length == 4 && Regex.IsMatch(data[3], @"[0-9A-Fa-f]"))
                        {
                            cell[0].Cell = data[3].ToUpper();
                            break;
                        }
                    }
                }
                AtCommand("AT+CREG=0", true, "OK", out responce, 100);
            }
            return cell;
        }

        /// <summary>
        /// Sends AT#MONI again and again until MaxTimeout passes, with no early exit, so a call
        /// lasts about that long and later replies overwrite earlier ones. Each line is split on
        /// whitespace and needs at least 9 tokens, the first starting with #MONI; token 1 of S
        /// means entry 0, and N followed by one digit means that entry. BSIC, LAC, cell, channel,
        /// signal, C1 and C2 come from tokens 2 to 8 in that order.
        /// </summary>
        public CellInfo[] TelitUpdateCellInfo()
        {
            string[] responce = null;
            CellInfo[] cell = new CellInfo[7];
            for (int i = 0; i < 7; i++)
                cell[i] = new CellInfo();
            DateTime end = DateTime.Now.AddMilliseconds(MaxTimeout);
            int timeout;
            while ((timeout = (int)(end - DateTime.Now).TotalMilliseconds) > 0)
            {
                if (AtCommand("AT#MONI", true, new string[] { "OK", "ERROR", "+CME ERROR" }, out responce, 300) == 0)
                {
                    for (int i = 0; i < responce.Length; i++)
                    {
                        string[] data = responce[i].Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (data.Length >= 9)
                            if (data[0].StartsWith("#MONI"))
                            {
                                int count = -1;
                                // Any other token 1 leaves count at -1, so the line is skipped.
                                if (data[1] == "S")
                                    count = 0;
                                else
                                {
                                    if (data[1].StartsWith("N"))
                                    {
                                        if (data[1].Length != 2)
                                            continue;
                                        if (!int.TryParse(data[1].Substring(1), out count))
                                            continue;
                                    }
                                }
                                if (count >= 0 && count <= 6)
                                {
                                    cell[count].BSIC = data[2];
                                    cell[count].LAC = data[3];
                                    cell[count].Cell = data[4];
                                    cell[count].Channel = data[5];
                                    // The signal must start with a minus and two or three digits,
                                    // else it becomes -113.
                                    Match match = Regex.Match(data[6], @"^-\d{2,3}");
                                    if (!match.Success)
                                    {
                                        cell[count].RSSI = -113;
                                    }
                                    else
                                    {
                                        cell[count].RSSI = int.Parse(match.Value);
                                    }
                                    cell[count].C1 = data[7];
                                    cell[count].C2 = data[8];
                                }
                            }
                    }
                }
            }
            return cell;
        }
    }
}
