namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using GameServer;
    using Microsoft.Win32;
    using Xunit;

    /// <summary>
    /// The launcher (007), run under Mono from a folder of its own, against the web stand-in.
    /// </summary>
    public class GameClientTests
    {
        /// <summary>
        /// Copies the launcher and the libraries it loads into a new folder.
        /// </summary>
        private static string CopyLauncher()
        {
            string from = AppDomain.CurrentDomain.BaseDirectory;
            // A new GUID per run keeps runs from sharing a folder.
            string to = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(to);
            // The trailing star in the exe pattern also takes files whose names begin with the
            // exe's name.
            foreach (string pattern in new[] { "GamePoker.exe*", "System.*.dll", "Microsoft.Bcl.*.dll" })
            {
                foreach (string file in Directory.GetFiles(from, pattern))
                {
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
                }
            }

            return to;
        }

        private static void RunLauncher(string folder, int proxyPort, string args)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "GamePoker.exe") + "\" " + args);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = folder;
            // MONO_IOMAP=all lets Mono resolve paths case-insensitively and with backslashes.
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + proxyPort + "/";
            using (Process proc = Process.Start(psi))
            {
                // The wait is up to 60 seconds. A launcher still running after that fails the
                // test.
                Assert.True(proc.WaitForExit(60000), "the launcher did not close");
            }
        }

        [Fact]
        public void CrashLogIsPostedAndDeleted()
        {
            string folder = CopyLauncher();
            string log = Path.Combine(folder, "crash.log");
            File.WriteAllText(log, "crash report text");
            // Port 0 is passed in, and the port actually used is read back from server.Port.
            using (var server = new HttpStandIn(0, string.Empty))
            {
                RunLauncher(folder, server.Port, string.Format("sendCrashLog=http://127.0.0.1:{0}/crash crashLogFile={1}", server.Port, log));
                // The posted body must be exactly the log's text, posted once.
                Assert.Equal(new[] { "crash report text" }, server.Posts);
            }

            Assert.False(File.Exists(log), "the crash log was not deleted");
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StartsTheClientWithStartedByAndItsArguments()
        {
            // The framework's install record, as Windows' setup writes it (Mono's registry lacks it).
            const string Full = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full";
            string created = null;
            string path = null;
            // Walks the key path level by level and remembers the first level that does not exist
            // yet. If only SOFTWARE\Microsoft exists, created becomes SOFTWARE\Microsoft\NET
            // Framework Setup, the subtree removed in finally.
            foreach (string part in Full.Split('\\'))
            {
                path = path == null ? part : path + "\\" + part;
                if (created == null && Registry.LocalMachine.OpenSubKey(path) == null)
                {
                    created = path;
                }
            }

            // CreateSubKey makes every missing level at once and opens the key if it already
            // exists.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Full))
            {
                key.SetValue("Release", 528040);
            }

            string folder = CopyLauncher();
            string record = Path.Combine(folder, "client.args");
            // The fake client is a shell script that writes its arguments to client.args, so the
            // launcher's call can be checked afterwards.
            File.WriteAllText(Path.Combine(folder, "PokerClient.exe"), "#!/bin/sh\necho \"$@\" > '" + record + "'\n");
            Process.Start("chmod", "+x '" + Path.Combine(folder, "PokerClient.exe") + "'").WaitForExit();
            try
            {
                using (var server = new HttpStandIn(0, "DotNetVersion=4.0\nDotNetVersionDownloadUrl=http://127.0.0.1/dotnet.exe\n"))
                {
                    RunLauncher(folder, server.Port, "user=alice skin=blue");
                }
            }
            finally
            {
                // Null means the whole path existed beforehand, so nothing is deleted.
                if (created != null)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(created, false);
                }
            }

            // The file is polled for, since the started client may write it after the launcher has
            // exited.
            Wait.For(() => File.Exists(record), "PokerClient.exe was not started", 10);

            // The launcher puts startedBy and a number in front of the arguments it was given.
            Assert.Matches(@"^startedBy=\d+ user=alice skin=blue$", File.ReadAllText(record).Trim());
            Directory.Delete(folder, true);
        }
    }
}
