using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GsmReader.Tests
{
    /// <summary>
    /// Runs the modem stand-in behind socat on a pseudo-terminal of its own, and ends both on
    /// Dispose. The tests run one at a time, since the cell parsers work to deadlines.
    /// </summary>
    sealed class StandIn : IDisposable
    {
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        private readonly Process socat;
        private readonly string replyFile = Path.GetTempFileName();

        /// <summary>
        /// The path to open as the modem's port.
        /// </summary>
        public string Port { get; } = Path.Combine(Path.GetTempPath(), "gsmreader-" + Guid.NewGuid().ToString("N"));

        public StandIn(string replies)
        {
            File.WriteAllText(replyFile, replies);
            string exe = Path.Combine(Folder, "ModemStandIn.exe");
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + Port + " \"EXEC:mono " + exe + " " + replyFile + "\"") { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
                Thread.Sleep(50);
        }

        /// <summary>
        /// The text of a sample reply file in stubs/.
        /// </summary>
        public static string Sample(string name)
        {
            return File.ReadAllText(Path.Combine(Folder, "stubs", name));
        }

        /// <summary>
        /// A modem opened on this stand-in at 115200 baud.
        /// </summary>
        public Modem Open()
        {
            Modem modem = new Modem();
            modem.PortName = Port;
            modem.BaudRate = 115200;
            modem.Open();
            return modem;
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            File.Delete(replyFile);
        }
    }
}
