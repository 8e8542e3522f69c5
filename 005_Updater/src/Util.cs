using System.Diagnostics;

namespace Updater
{
    using System;

    /// <summary>
    /// The util.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The execute process and wait.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        /// <param name="failSilently">
        /// The fail Silently.
        /// </param>
        /// <returns>
        /// Integer representation of the process exit code.
        /// </returns>
        public static int ExecuteProcessAndWait(string path, string args, bool failSilently)
        {
            System.Diagnostics.ProcessStartInfo psi = new ProcessStartInfo(path, args);
            psi.CreateNoWindow = false;
            // When start fails, no system error dialog appears. The failure surfaces as an
            // exception instead.
            psi.ErrorDialog = false;
            Process proc = new Process();
            proc.StartInfo = psi;
            try
            {
                proc.Start();
                // This blocks the calling thread until the process exits. ExitCode is only
                // readable after that.
                proc.WaitForExit();
                return proc.ExitCode;
            }
            catch (Exception)
            {
                if (failSilently)
                {
                    // The -1 returned here matches the failure sentinel that RunInstaller checks.
                    return -1;
                }

                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// The execute process.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        /// <param name="failSilently">
        /// The fail Silently.
        /// </param>
        public static void ExecuteProcess(string path, string args, bool failSilently)
        {
            ProcessStartInfo psi = new ProcessStartInfo(path, args);
            psi.CreateNoWindow = true;
            psi.ErrorDialog = false;
            Process proc = new Process();
            proc.StartInfo = psi;
            Trace.WriteLine("Starting Process: " + proc.StartInfo.FileName + " " + proc.StartInfo.Arguments);
            try
            {
                // This does not wait for the process, so the caller continues as soon as the
                // process starts.
                proc.Start();
            }
            catch (Exception ex)
            {
                // The failure is always traced, even when it is then rethrown.
                Trace.WriteLine(ex, "Failed to start process: " + proc.StartInfo.FileName);
                if (!failSilently)
                {
                    throw;
                }
            }
        }
    }
}
