using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace GsmReader
{
    /// <summary>
    /// The main window: connects to the modem, shows what UpdateModemInfo found, and polls
    /// UpdateCellInfo on a worker thread until Disconnect or the window closes.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The connected modem, or null while disconnected.
        /// </summary>
        private Modem modem;

        /// <summary>
        /// Tells the worker to end its poll.
        /// </summary>
        private volatile bool stop;

        /// <summary>
        /// Panel i shows cell i: the serving cell, then neighbours 1 to 6.
        /// </summary>
        private CellPanel[] panels;

        public MainForm()
        {
            InitializeComponent();
            panels = new CellPanel[] { cellPanel0, cellPanel1, cellPanel2, cellPanel3, cellPanel4, cellPanel5, cellPanel6 };
            cmbPort.Items.AddRange(SerialPort.GetPortNames());
            cmbBaudRate.SelectedItem = "115200";
        }

        /// <summary>
        /// Connects, or while connected tells the worker to stop. The button stays disabled until
        /// the worker has closed the port.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (modem != null)
            {
                btnConnect.Enabled = false;
                Stop();
                return;
            }
            modem = new Modem();
            modem.PortName = cmbPort.Text;
            // The setter also sets MaxTimeout, the deadline of every cell parser.
            modem.BaudRate = int.Parse((string)cmbBaudRate.SelectedItem);
            stop = false;
            btnConnect.Text = "Disconnect";
            Thread worker = new Thread(Poll);
            worker.IsBackground = true;
            worker.Start(modem);
        }

        /// <summary>
        /// Closing the window while connected stops the poll and closes the port.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (modem != null)
                Stop();
        }

        /// <summary>
        /// Ends the poll. Break closes the port, so a read in progress returns at once.
        /// </summary>
        private void Stop()
        {
            stop = true;
            modem.Break();
        }

        /// <summary>
        /// Runs on the worker thread: opens the modem, identifies it, then polls the cells until
        /// told to stop. A null result (an unidentified modem) leaves the panels as they are.
        /// </summary>
        private void Poll(object state)
        {
            Modem modem = (Modem)state;
            try
            {
                modem.Open();
                modem.UpdateModemInfo();
                Post(() => ShowInfo(modem.Info));
                while (!stop)
                {
                    CellInfo[] cells = modem.UpdateCellInfo();
                    if (cells != null && !stop)
                        Post(() => ShowCells(cells));
                    Thread.Sleep(500);
                }
            }
            catch (ModemException ex)
            {
                if (!stop)
                    Post(() => MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
            finally
            {
                modem.Close();
                Post(Disconnected);
            }
        }

        /// <summary>
        /// Hands an update to the UI thread. Once the window is gone there is nothing to show.
        /// </summary>
        private void Post(Action action)
        {
            try
            {
                BeginInvoke(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void ShowInfo(ModemInfo info)
        {
            txtVendor.Text = info.Vendor;
            txtModel.Text = info.Model;
            txtSoftware.Text = info.Software;
            txtIMEI.Text = info.IMEI;
            txtIMSI.Text = info.IMSI;
            txtOperator.Text = info.Operator;
        }

        private void ShowCells(CellInfo[] cells)
        {
            for (int i = 0; i < panels.Length; i++)
                panels[i].Info = cells[i];
        }

        private void Disconnected()
        {
            modem = null;
            btnConnect.Text = "Connect";
            btnConnect.Enabled = true;
        }
    }
}
