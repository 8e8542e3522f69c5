/*
 * Tests the Warden agent found through ServiceLocator by handing it a command and a Collector,
 * whose CreateResults builds StringWardenResults and whose AddResult or SendAlert stores them and
 * signals Done. Run waits on that signal, and each test then parses the results' XML. The detect
 * test starts a renamed copy of sleep and checks the normal and automatic replies. The hash test
 * compares the reported hash with a SHA-1 it computes itself.
 */
namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Xml.Linq;
    using TORRILOR.Service;
    using TORRILOR.Warden;
    using Xunit;

    /// <summary>
    /// The Warden agent as the lobby reaches it: found through ServiceLocator, given a command,
    /// answering through the collector's results.
    /// </summary>
    public class WardenTests
    {
        /// <summary>
        /// Stands for the lobby controller: creates string results and keeps what comes back.
        /// </summary>
        private sealed class Collector : IWardenResultsCollector
        {
            /// <summary>
            /// Either AddResult or SendAlert sets this, so Run stops waiting at whichever the agent
            /// calls first; the event is never reset, so each collector serves one run.
            /// </summary>
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public StringWardenResults Added;
            public StringWardenResults Alerted;

            public int WardenUploadRate { get; set; }

            /// <summary>
            /// The request id and auto flag given here come back in the XML as the id and auto
            /// attributes the tests check.
            /// </summary>
            public WardenResults CreateResults(string requestId, bool isAutoDetect)
            {
                return new StringWardenResults(requestId, this, isAutoDetect);
            }

            public void AddResult(WardenResults results)
            {
                // The cast holds only for results made by CreateResults; any other WardenResults
                // type would throw InvalidCastException here.
                Added = (StringWardenResults)results;
                Done.Set();
            }

            public void SendAlert(WardenResults results)
            {
                Alerted = (StringWardenResults)results;
                Done.Set();
            }
        }

        /// <summary>
        /// Perform may answer on another thread, so this blocks up to 60000 ms and fails the test
        /// if neither collector method was called.
        /// </summary>
        private static Collector Run(string requestId, WardenCommand cmd)
        {
            Collector collector = new Collector();
            ServiceLocator.Get<IWardenAgent>().Perform(collector, requestId, cmd);
            Assert.True(collector.Done.WaitOne(60000), "no results");
            return collector;
        }

        /// <summary>
        /// Starts a copy of sleep named after a listed process ("winpush").
        /// </summary>
        private static Process StartListedProcess(string folder)
        {
            string exe = Path.Combine(folder, "winpush");
            // The process name comes from the file name, so a copy of sleep runs under the listed
            // name; the argument 60 keeps it alive until the finally block kills it.
            File.Copy("/usr/bin/sleep", exe, true);
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            var psi = new ProcessStartInfo(exe, "60") { UseShellExecute = false };
            Process proc = Process.Start(psi);
            // The short pause gives the new process time to show up before detection runs.
            Thread.Sleep(300);
            return proc;
        }

        [Fact]
        public void DetectReportsListedProcessToAddResult()
        {
            string folder = Path.Combine(Path.GetTempPath(), "warden-" + Guid.NewGuid().ToString("n"));
            Directory.CreateDirectory(folder);
            Process proc = StartListedProcess(folder);
            try
            {
                Collector detect = Run("req-7", WardenCommand.Detect);
                Assert.Null(detect.Alerted);
                XElement xml = XElement.Parse(detect.Added.ToXml());
                Assert.Equal("req-7", (string)xml.Attribute("id"));
                Assert.Equal("0", (string)xml.Attribute("auto"));
                // Each EPF element carries a found process name in its val attribute.
                Assert.Contains(xml.Elements("EPF"), e => (string)e.Attribute("val") == "winpush");

                // The same finding without a request goes out as an alert.
                Collector auto = Run("req-8", WardenCommand.AutoDetect);
                // Added is still null when Run returns, so the automatic finding reached only
                // SendAlert.
                Assert.Null(auto.Added);
                XElement alert = XElement.Parse(auto.Alerted.ToXml());
                Assert.Equal("1", (string)alert.Attribute("auto"));
                Assert.Contains(alert.Elements("EPF"), e => (string)e.Attribute("val") == "winpush");
            }
            finally
            {
                proc.Kill();
                proc.WaitForExit();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ClientHashIsTheSha1OfTheClientFile()
        {
            XElement xml = XElement.Parse(Run("h1", WardenCommand.ClientHash).Added.ToXml());
            XElement entry = xml.Element("HASH");
            // GetEntryAssembly can be null under a test host, so the assembly that defines
            // WardenAgent is hashed instead.
            string path = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(WardenAgent).Assembly).Location;
            using (SHA1 sha = SHA1.Create())
            {
                // Each hash byte becomes two lowercase hex digits, so 0x0A gives "0a" and the
                // 20-byte hash gives 40 characters.
                string expected = string.Concat(sha.ComputeHash(File.ReadAllBytes(path)).Select(b => b.ToString("x2")));
                Assert.Equal(expected, entry.Value);
            }
            Assert.Equal(Path.GetFileName(path), (string)entry.Attribute("val"));
        }
    }
}
