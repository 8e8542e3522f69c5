namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// The updater run as the launchers start it: updater.exe with its four arguments.
    /// </summary>
    public class UpdaterTests
    {
        /// <summary>
        /// Writes an executable shell script that records its arguments in <paramref name="record"/>.
        /// </summary>
        private static void WriteScript(string path, string record)
        {
            File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > '" + record + "'\nexit 0\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
        }

        [Fact]
        public void SilentInstallRunsSetupDeletesItAndStartsTheClient()
        {
            string root = Path.Combine(Path.GetTempPath(), "updater-test-" + Guid.NewGuid().ToString("N"));
            string installDir = Path.Combine(root, "install");
            Directory.CreateDirectory(installDir);
            string setup = Path.Combine(root, "setup.exe");
            string setupRecord = Path.Combine(root, "setup.args");
            string clientRecord = Path.Combine(root, "client.args");
            WriteScript(setup, setupRecord);
            WriteScript(Path.Combine(installDir, "PokerClient.exe"), clientRecord);

            string updater = typeof(Updater.Util).Assembly.Location;
            var psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" http://localhost/full.exe \"{2}\" False", updater, setup, installDir));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process proc = Process.Start(psi))
            {
                Assert.True(proc.WaitForExit(60000), "the updater did not close");
            }

            // Mono splits the command line as a shell does, so the quotes around the folder go.
            Assert.Equal("/S /D=" + installDir, File.ReadAllText(setupRecord).Trim());
            Assert.False(File.Exists(setup), "the setup was not deleted");
            Wait.For(() => File.Exists(clientRecord), "PokerClient.exe was not started", 30);
            Directory.Delete(root, true);
        }
    }
}
