using System;
using System.Windows.Forms;

namespace GsmReader
{
    static class Program
    {
        /// <summary>
        /// Set to true before the main form is created. Code outside this file reads it.
        /// </summary>
        public static bool BPI { get; set; }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            BPI = true;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
