namespace Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using TORRILOR.Util;
    using Xunit;

    /// <summary>
    /// The imprinter (006) writes the machine id that the client reads back.
    /// </summary>
    public class MachineIDImprinterTests
    {
        [Fact]
        public void ImprintedIdIsTheOneGetMachineIDReads()
        {
            // The client reads the id from the folder of TORRILOR.dll: imprint that folder, named by a file URI.
            string folder = Path.GetDirectoryName(new Uri(typeof(SecurityUtil).Assembly.CodeBase).LocalPath);
            string file = Path.Combine(folder, SecurityUtil.MACHINE_ID_FILE_NAME);
            File.Delete(file);
            string imprinter = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MachineIDImprinter.exe");
            var psi = new ProcessStartInfo("mono", "\"" + imprinter + "\" " + new Uri(folder).AbsoluteUri);
            psi.UseShellExecute = false;
            using (Process proc = Process.Start(psi))
            {
                Assert.True(proc.WaitForExit(60000));
            }

            string written = File.ReadAllText(file).Trim();
            Assert.Matches("^[0-9a-fA-F]{32}$", written);

            // SecurityUtil keeps the id it read first: read it as a new client does, in a new domain.
            AppDomain domain = AppDomain.CreateDomain("machine-id", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(ReadMachineID);
                Assert.Equal(written, (string)domain.GetData("id"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadMachineID()
        {
            AppDomain.CurrentDomain.SetData("id", SecurityUtil.GetMachineID());
        }
    }
}
