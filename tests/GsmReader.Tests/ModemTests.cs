using System;
using System.Linq;
using Xunit;

namespace GsmReader.Tests
{
    public class ModemTests
    {
        /// <summary>
        /// Channel, level, BSIC, cell id, LAC and RxLev of each cell, for comparing whole replies.
        /// </summary>
        static string[] Describe(CellInfo[] cells)
        {
            return cells.Select(c => string.Join(" ", c.Channel, c.RSSI, c.BSIC, c.Cell, c.LAC, c.RxLev)).ToArray();
        }

        /// <summary>
        /// UpdateModemInfo must come first, because the vendor it reads decides how cells are
        /// parsed. An unknown vendor gives null.
        /// </summary>
        static CellInfo[] ReadCells(string replies)
        {
            using (StandIn standIn = new StandIn(replies))
            {
                Modem modem = standIn.Open();
                modem.UpdateModemInfo();
                CellInfo[] cells = modem.UpdateCellInfo();
                modem.Close();
                return cells;
            }
        }

        [Fact]
        public void ConvertReadsHex()
        {
            // Takes up to eight hex digits in either case as a 32-bit pattern: "FFFFFFFF" gives -1
            // and empty gives 0. Nine digits or a non-hex digit throw ArgumentException.
            Assert.Equal(0x1A2F, Modem.Convert("1A2F"));
            Assert.Equal(0x1A2F, Modem.Convert("1a2f"));
            Assert.Equal(-1, Modem.Convert("FFFFFFFF"));
            Assert.Equal(0, Modem.Convert(""));
            Assert.Throws<ArgumentException>(() => Modem.Convert("100000000"));
            Assert.Throws<ArgumentException>(() => Modem.Convert("12G4"));
        }

        [Fact]
        public void OpenFailsOnBadPortName()
        {
            Modem modem = new Modem();
            modem.BaudRate = 115200;
            // A missing port name and a nonexistent path both surface as ModemException.
            Assert.Throws<ModemException>(() => modem.Open());
            modem.PortName = "/nonexistent/port";
            Assert.Throws<ModemException>(() => modem.Open());
        }

        [Fact]
        public void OpenFailsWhenModemAnswersOnlyError()
        {
            using (StandIn standIn = new StandIn(""))
            {
                // With no scripted replies the modem answers only ERROR, and Open must fail.
                Assert.Throws<ModemException>(() => standIn.Open());
            }
        }

        [Fact]
        public void AtCommandReturnsReplyAndWhichAnswerCame()
        {
            using (StandIn standIn = new StandIn(StandIn.Sample("cinterion.txt")))
            {
                Modem modem = standIn.Open();
                string[] reply;
                // The return value is the index of the matching answer: 0 for OK, 1 for ERROR. The
                // reply includes the terminating line.
                Assert.Equal(0, modem.AtCommand("AT+CIMI", true, new[] { "OK", "ERROR" }, out reply, 100));
                Assert.Equal(new[] { "001010123456789", "OK" }, reply);
                Assert.Equal(1, modem.AtCommand("AT+CPIN?", true, new[] { "OK", "ERROR" }, out reply, 100));
                Assert.Equal(new[] { "ERROR" }, reply);
            }
        }

        [Fact]
        public void UpdateModemInfoReadsIdentity()
        {
            using (StandIn standIn = new StandIn(StandIn.Sample("cinterion.txt")))
            {
                Modem modem = standIn.Open();
                modem.UpdateModemInfo();
                ModemInfo info = modem.Info;
                Assert.Equal(new[] { "Cinterion", "MODEL-C", "01.202", "001010000000011", "001010123456789", "Net One" },
                    new[] { info.Vendor, info.Model, info.Software, info.IMEI, info.IMSI, info.Operator });
            }
        }

        [Fact]
        public void UpdateModemInfoClearsImsiOnErrorAndMarksNoOperator()
        {
            // An IMSI query that answers ERROR must clear the IMSI stored earlier. A +COPS reply
            // with no name gives "???".
            string replies = StandIn.Sample("cinterion.txt")
                .Replace("001010123456789\nOK", "ERROR")
                .Replace("+COPS: 0,0,\"Net One\"", "+COPS: 0");
            using (StandIn standIn = new StandIn(replies))
            {
                Modem modem = standIn.Open();
                modem.Info.IMSI = "001010000000000";
                modem.UpdateModemInfo();
                Assert.Equal("", modem.Info.IMSI);
                Assert.Equal("???", modem.Info.Operator);
            }
        }

        [Fact]
        public void CinterionCells()
        {
            CellInfo[] cells = ReadCells(StandIn.Sample("cinterion.txt"));
            // Channels are plain decimal and every cell has its own LAC. Only the serving cell
            // carries RxLev and PWR; neighbours show "???".
            Assert.Equal(new[]
            {
                "50 -68 32 3C4D 1A2B -105", "62 -75 21 3C4E 1A2B ???", "700 -80 45 4D5E 1A2B ???",
                "990 -85 17 5E6F 1A2C ???", "850 -90 63 6F70 1A2C ???", "12 -95 54 7081 1A2C ???",
                "128 -100 36 8192 1A2C ???"
            }, Describe(cells));
            Assert.Equal("33", cells[0].PWR);
        }

        [Fact]
        public void SimcomCells()
        {
            CellInfo[] cells = ReadCells(StandIn.Sample("simcom.txt"));
            // Channels keep their four-digit padding. Neighbours get no LAC, and the serving RxLev
            // is 10.
            Assert.Equal(new[]
            {
                "0050 -68 32 3C4D 1A2B 10", "0062 -73 21 3C4E ???? ???", "0700 -78 45 4D5E ???? ???",
                "0990 -83 17 5E6F ???? ???", "0850 -88 63 6F70 ???? ???", "0012 -93 54 7081 ???? ???",
                "0128 -98 36 8192 ???? ???"
            }, Describe(cells));
            Assert.Equal("05", cells[0].PWR);
        }

        [Fact]
        public void SimcomTakesServingLacAndCellFromCreg()
        {
            // When the serving cell's own id and LAC are "????", they are taken from the +CREG
            // reply.
            string replies = StandIn.Sample("simcom.txt").Replace("3c4d,10,05,1a2b", "????,10,05,????");
            Assert.Equal("0050 -68 32 3C4D 1A2B 10", Describe(ReadCells(replies))[0]);
        }

        [Fact]
        public void TelitCells()
        {
            CellInfo[] cells = ReadCells(StandIn.Sample("telit.txt"));
            Assert.Equal(new[]
            {
                "50 -68 32 3C4D 1A2B ???", "62 -73 21 3C4E 1A2B ???", "700 -78 45 4D5E 1A2B ???",
                "990 -83 17 5E6F 1A2C ???", "850 -88 63 6F70 1A2C ???", "12 -93 54 7081 1A2C ???",
                "975 -98 36 8192 1A2C ???"
            }, Describe(cells));
            // Negative C1 and C2 are kept as text.
            Assert.Equal(new[] { "-3", "-1" }, new[] { cells[6].C1, cells[6].C2 });
        }

        [Fact]
        public void Ehs5Cells2G()
        {
            CellInfo[] cells = ReadCells(StandIn.Sample("ehs5-2g.txt"));
            // 2G cells have no BSIC ("??"). Without the ",33,-105" values before NOCONN, the
            // serving RxLev is "???".
            Assert.Equal(new[]
            {
                "50 -68 ?? 3C4D 1A2B -105", "62 -73 ?? 3C4E ???? ???", "700 -78 ?? 4D5E ???? ???",
                "990 -83 ?? 5E6F ???? ???", "850 -88 ?? 6F70 ???? ???", "12 -93 ?? 7081 ???? ???",
                "128 -98 ?? 8192 ???? ???"
            }, Describe(cells));
            Assert.Equal("33", cells[0].PWR);
            string idle = StandIn.Sample("ehs5-2g.txt").Replace(",33,-105,NOCONN", ",NOCONN");
            Assert.Equal("50 -68 ?? 3C4D 1A2B ???", Describe(ReadCells(idle))[0]);
        }

        [Fact]
        public void Ehs5Cells3G()
        {
            CellInfo[] cells = ReadCells(StandIn.Sample("ehs5-3g.txt"));
            // The first neighbour shares the serving channel. Neighbours have no cell id or LAC,
            // but each carries an RxLev.
            Assert.Equal(new[]
            {
                "10564 -70 ?? 0A1B2C3 1A2B -106", "10564 -74 ?? ???? ???? 30", "10588 -79 ?? ???? ???? 25",
                "10612 -84 ?? ???? ???? 20", "10637 -89 ?? ???? ???? 15", "10662 -94 ?? ???? ???? 10",
                "10687 -99 ?? ???? ???? 5"
            }, Describe(cells));
        }

        [Fact]
        public void UnknownMakerGivesNoCells()
        {
            Assert.Null(ReadCells(StandIn.Sample("cinterion.txt").Replace("Cinterion", "Acme")));
        }
    }
}
