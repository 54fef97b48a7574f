using System.Windows.Forms;
using Xunit;

namespace GsmReader.Tests
{
    public class CellPanelTests
    {
        static string Text(Control control, string name)
        {
            return control.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void InfoShowsLevelAndIdentity()
        {
            using (CellPanel panel = new CellPanel())
            {
                ProgressBar bar = (ProgressBar)panel.Controls.Find("ProgressBar", true)[0];
                // The bar shows RSSI + 113, so -70 gives 43. A level above the top stops at
                // Maximum. A level below the range, such as -120, gives 0 and a blank level label.
                panel.Info = new CellInfo { RSSI = -70, Channel = "50", BSIC = "32", Cell = "3C4D" };
                Assert.Equal(43, bar.Value);
                Assert.Equal(new[] { "-70", "50", "GSM-900", "32", "3C4D" },
                    new[] { Text(panel, "lblRxLevel"), Text(panel, "lblChannel"), Text(panel, "lblGSMBand"), Text(panel, "lblBSIC"), Text(panel, "lblCellID") });

                panel.Info = new CellInfo { RSSI = -40 };
                Assert.Equal(bar.Maximum, bar.Value);
                Assert.Equal("-40", Text(panel, "lblRxLevel"));

                panel.Info = new CellInfo { RSSI = -120 };
                Assert.Equal(0, bar.Value);
                Assert.Equal("", Text(panel, "lblRxLevel"));
            }
        }
    }
}
