using System;
using System.Windows.Forms;

namespace LanneVan
{
    static class Program
    {
        /// <summary>
        /// The installer is one window, Form1, and runs until it is closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
