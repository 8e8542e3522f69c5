/*
 * Main reads the command line and runs a SoftwareUpdateForm in one of two modes. If the first
 * argument is "dotnetupdater", arguments two and three go to the two-argument constructor.
 * Otherwise four positional arguments are traced and passed on, with the fourth parsed as a bool.
 */
namespace Updater
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// The program.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // With fewer arguments than the branch indexes, the array access throws
            // IndexOutOfRangeException before any form appears.
            var args = Environment.GetCommandLineArgs();

            // args[0] is always the application file path by convention
            if (args[1] == "dotnetupdater")
            {
                
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new SoftwareUpdateForm(args[2], args[3]));
            }
            else
            {
                string updatePath = args[1];
                string fullPath = args[2];
                string installDirectory = args[3];
                string removeC2 = args[4];
                Trace.WriteLine("Update Path: " + updatePath);
                Trace.WriteLine("Full Install Path: " + fullPath);
                Trace.WriteLine("Install Directory Path: " + installDirectory);
                Trace.WriteLine("Remove c2: " + removeC2);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // bool.Parse accepts "true" or "false" in any letter case; any other text throws
                // FormatException.
                Application.Run(new SoftwareUpdateForm(updatePath, fullPath, installDirectory, bool.Parse(removeC2)));
            }
        }
    }
}
