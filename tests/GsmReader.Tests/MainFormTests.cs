using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GsmReader.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Uses the libc readlink, so this test runs only where /proc and libc exist.
        /// </summary>
        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        static string Target(string link)
        {
            byte[] buffer = new byte[4096];
            int length = readlink(link, buffer, buffer.Length);
            // A failed readlink gives "", which never matches a real target.
            return length < 0 ? "" : Encoding.UTF8.GetString(buffer, 0, length);
        }

        static void PumpUntil(Func<bool> done)
        {
            // Gives up after 30 seconds, so a silent modem fails the assertions instead of hanging
            // the run.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                // The form updates through its message loop, so the test has to pump messages
                // itself.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ConnectShowsModemAndCellsAndDisconnectClosesPort()
        {
            using (StandIn standIn = new StandIn(StandIn.Sample("cinterion.txt")))
            using (MainForm form = new MainForm())
            {
                Func<string, Control> find = name => form.Controls.Find(name, true)[0];
                Control channel = find("cellPanel0").Controls.Find("lblChannel", true)[0];
                Button button = (Button)find("btnConnect");
                form.Show();
                find("cmbPort").Text = standIn.Port;
                button.PerformClick();
                PumpUntil(() => channel.Text != "");
                Assert.Equal(new[] { "Cinterion", "MODEL-C", "01.202", "001010000000011", "001010123456789", "Net One" },
                    new[] { "txtVendor", "txtModel", "txtSoftware", "txtIMEI", "txtIMSI", "txtOperator" }.Select(name => find(name).Text));
                Assert.Equal("50", channel.Text);
                Assert.Equal("Disconnect", button.Text);

                // Comparing the link targets of this process's open descriptors shows the port was
                // really closed, not just the button text changed.
                string pty = Target(standIn.Port);
                Assert.Contains(Directory.GetFiles("/proc/self/fd"), fd => Target(fd) == pty);
                button.PerformClick();
                // The button is enabled again only once disconnecting has finished.
                PumpUntil(() => button.Enabled);
                Assert.Equal("Connect", button.Text);
                Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"), fd => Target(fd) == pty);
            }
        }
    }
}
