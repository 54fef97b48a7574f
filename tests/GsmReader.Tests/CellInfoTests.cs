using Xunit;

namespace GsmReader.Tests
{
    public class CellInfoTests
    {
        /// <summary>
        /// Channel alone picks the band, except that Program.Gsm1800 decides how 512 is read. Both
        /// 0 and 1023 give EGSM-900. A channel in no range, such as 126, or non-numeric text gives
        /// "???".
        /// </summary>
        [Theory]
        [InlineData("0", false, "EGSM-900")]
        [InlineData("124", false, "GSM-900")]
        [InlineData("128", false, "GSM-850")]
        [InlineData("293", false, "GSM-450")]
        [InlineData("306", false, "GSM-480")]
        [InlineData("425", false, "TGSM-810")]
        [InlineData("438", false, "GSM-750")]
        [InlineData("512", true, "GSM-1800")]
        [InlineData("810", false, "GSM-1900")]
        [InlineData("885", false, "GSM-1800")]
        [InlineData("955", false, "RGSM-900")]
        [InlineData("1023", false, "EGSM-900")]
        [InlineData("10562", false, "UMTS-2100")]
        [InlineData("126", false, "???")]
        [InlineData("????", false, "???")]
        public void GSMBandFollowsChannel(string channel, bool gsm1800, string band)
        {
            // Program.Gsm1800 is static, so every case sets it; otherwise a value left by an
            // earlier case would change the band.
            Program.Gsm1800 = gsm1800;
            Assert.Equal(band, new CellInfo { Channel = channel }.GSMBand);
        }

        [Fact]
        public void NormalizeClearsPlaceholders()
        {
            // Placeholders become empty and RSSI -1 becomes -113. Channel "0" is cleared only
            // alongside them: a real level or a set LAC keeps it, and RSSI 0 stays 0.
            CellInfo cell = new CellInfo { LAC = "0000", Cell = "0000", BSIC = "00", C1 = "-", C2 = "-", Channel = "0", RSSI = -1 };
            cell.Normalize();
            Assert.Equal(new[] { "", "", "", "", "", "" }, new[] { cell.LAC, cell.Cell, cell.BSIC, cell.C1, cell.C2, cell.Channel });
            Assert.Equal(-113, cell.RSSI);

            cell = new CellInfo { LAC = "0000", Cell = "0000", BSIC = "00", C1 = "-", C2 = "-", Channel = "0", RSSI = -70 };
            cell.Normalize();
            Assert.Equal("0", cell.Channel);

            cell = new CellInfo { LAC = "1A2B", Cell = "0000", BSIC = "00", C1 = "-", C2 = "-", Channel = "0", RSSI = 0 };
            cell.Normalize();
            Assert.Equal("0", cell.Channel);
            Assert.Equal(0, cell.RSSI);
        }
    }
}
