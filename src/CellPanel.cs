/*
 * User control that shows one cell as a vertical level bar above labels for RSSI, channel, band,
 * BSIC and cell ID; assigning Info refreshes them all.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace GsmReader
{
    public partial class CellPanel : UserControl
    {
        public string Title 
        { 
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
            }
        }

        public CellInfo Info
        {
            set
            {
                // Shifts RSSI so that -113 maps to 0, e.g. -80 gives 33; higher values are clamped
                // to the bar's Maximum, and values below its Minimum leave the RSSI label blank.
                int n = value.RSSI + 113;

                if (n >= ProgressBar.Minimum)
                {
                    ProgressBar.Value = Math.Min(n, ProgressBar.Maximum);
                    lblRxLevel.Text = value.RSSI.ToString();
                }
                else
                {
                    ProgressBar.Value = ProgressBar.Minimum;
                    lblRxLevel.Text = string.Empty;
                }

                lblChannel.Text = value.Channel;
                lblGSMBand.Text = value.GSMBand;
                lblBSIC.Text = value.BSIC;
                lblCellID.Text = value.Cell;
            }
        }

        public CellPanel()
        {
            InitializeComponent();
        }
    }
}
