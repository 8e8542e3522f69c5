using System;
using System.Diagnostics;
using System.IO;

namespace TORRILOR.Util
{
    /// <summary>
    /// Starts other programs.
    /// </summary>
    public static class ProcessUtil
    {
        /// <summary>
        /// Starts <paramref name="fileName"/> with <paramref name="arguments"/> in the program's
        /// own folder, through the shell. When <paramref name="waitForExit"/> is true, waits for
        /// it to end and returns its exit code; otherwise returns 0 at once. Failure to start
        /// throws.
        /// </summary>
        public static int ExecuteProcess(string fileName, string arguments, bool waitForExit)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            ProcessStartInfo info = new ProcessStartInfo(fileName, arguments ?? string.Empty);
            info.UseShellExecute = true;
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!string.IsNullOrEmpty(folder))
                info.WorkingDirectory = folder;

            using (Process process = Process.Start(info))
            {
                if (process == null)
                    throw new InvalidOperationException("The process could not be started: " + fileName);
                if (!waitForExit)
                    return 0;
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
