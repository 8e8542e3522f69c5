/*
 * Passes a folder path to SecurityUtil.SaveMachineID: the first argument if given, otherwise the
 * running assembly's folder; any exception is silently swallowed.
 */
using System;
using System.Windows.Forms;
using TORRILOR.Util;
using System.Reflection;
using System.IO;

namespace MachineIDImprinter
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Uri uri;
                // With no arguments the assembly's folder is used; an args[0] that is not an
                // absolute URI or path throws here and is swallowed.
                if (args.Length == 0)
                    uri = new Uri(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase));
                else
                    uri = new Uri(args[0]);
                // LocalPath turns the URI back into a file-system path.
                SecurityUtil.SaveMachineID(uri.LocalPath);
            }
            catch
            {
                //Nothing to do
            }
        }
    }
}
