using System;
using System.Windows.Forms;

namespace GsmReader
{
    static class Program
    {
        /// <summary>
        /// Picks the band of channels 512 to 810: GSM-1800 when true, GSM-1900 when false. It is
        /// set to true before the main form is created.
        /// </summary>
        public static bool Gsm1800 { get; set; }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Gsm1800 = true;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
