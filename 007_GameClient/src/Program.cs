using System;
using System.Windows.Forms;

namespace GameClient
{
    /// <summary>
    /// The launcher's start.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Shows the splash, which checks for updates and starts the client with <paramref name="args"/>.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SimpleSplashForm(args));
        }
    }
}
