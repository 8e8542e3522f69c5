/*
 * Works as a launcher splash screen. On load it either posts a crash log named on the command line
 * and quits, or fetches update info and compares the required .NET Framework version with the one
 * found in the registry. If the installed version is new enough, it starts the game executable
 * beside this assembly and closes on a timer. Otherwise it downloads the installer asynchronously
 * and hands it to a temporary copy of the updater. The load handler sets m_UrlPath before
 * DownloadFileAndExecute reads it, and DownloadFileAndExecute sets m_ExePath for RunUpdater, which
 * runs later from the Completed event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using GameClient.Assets;
using GameClient.Properties;
using Microsoft.Win32;

namespace GameClient
{
    /// <summary>
    /// Borderless, centred splash window showing a loading image, with a hidden progress label used
    /// only while a download runs.
    /// </summary>
    public class SimpleSplashForm : Form
    {
        #region Private Members
        
        /// <summary>
        /// Never null after construction, so the load handler can test Length and join the
        /// arguments without a null check.
        /// </summary>
        private string[] m_Args;
        private string m_Framework;
        /// <summary>
        /// Download URL for the framework installer, copied from the update info in the load
        /// handler just before DownloadFileAndExecute runs.
        /// </summary>
        private string m_UrlPath;
        /// <summary>
        /// Local temp-folder target of the download, later passed to the updater as its second
        /// argument.
        /// </summary>
        private string m_ExePath;
        
        #endregion

        /// <summary>
        /// File name of the updater looked up in this assembly's directory by RunUpdater.
        /// </summary>
        public const string UPDATER_EXE_NAME = "updater.exe";
        private IContainer components;
        private PictureBox pictureBox1;
        private Timer timer1;
        private Label lblDownloading;

        /// <summary>
        /// Compared by exact, case-sensitive string equality with the certificate CN, so wildcard
        /// entries match only a CN that is literally that wildcard text.
        /// </summary>
        private readonly string[] EXPECTED_CERT_HOSTNAMES = new string[]
        {
            "client.gamehost.example",
            "*.gamehost.example",
            "client.gamehost-eu.example",
            "*.gamehost-eu.example",
        };

        #region Constructor Methods

        public SimpleSplashForm(params string[] args)
        {
            this.m_Args = args;
            if (this.m_Args == null)
            {
                // Replaces a null array with an empty one, keeping the invariant stated on m_Args.
                this.m_Args = new string[0];
            }
            // Must run before the form is shown, because it wires up the Load and Tick handlers.
            this.InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Form load event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event event arguments.</param>
        private void SimpleSplashForm_Load(object sender, EventArgs e)
        {
            //prehaps we've been started so we can send back a crash log
            if (m_Args.Length > 0)
            {
                // Both values must end up non-empty for the crash-log path to run; with only one
                // supplied, startup continues normally.
                string crashLogFile = string.Empty;
                string sendCrashLog = string.Empty;

                foreach (string arg in m_Args)
                {
                    //crashLogFile="c:\game.log"
                    if (arg.StartsWith("crashLogFile"))
                    {
                        // Takes everything after the first '=', so crashLogFile=c:\game.log yields
                        // c:\game.log; with no '=', IndexOf gives -1 and the whole argument is
                        // kept.
                        crashLogFile = arg.Substring(arg.IndexOf("=") + 1);
                    }
                    else if (arg.StartsWith("sendCrashLog"))
                    {
                        sendCrashLog = arg.Substring(arg.IndexOf("=") + 1);
                    }
                }


                if (!string.IsNullOrEmpty(crashLogFile) && !string.IsNullOrEmpty(sendCrashLog))
                {
                    // Returns whether or not the send succeeded, because SendCrashLog swallows
                    // every exception, so the app exits either way.
                    SendCrashLog(sendCrashLog, crashLogFile);
                    // Shutdown the app.
                    Application.Exit();
                    return;
                }

            }

            try
            {
                // Check the update file for updates and run the game if none needed.  We should have passed the correct
                // urlpath, branded exename and branded exepath to this application if it was called from Updater.
                ClientUpdateInfo info = GetUpdateInfo();
                string strFramework = GetDotNetVersion();
                // String comparison of version texts: a required "4.5" against an installed "4.0"
                // gives a positive result and starts the download, and any non-empty requirement
                // is greater than the empty string returned when nothing is detected.
                if (info.DotNetVersion.CompareTo(strFramework) > 0)
                {
                    // Show the downloading display since we're not getting out yet.
                    lblDownloading.Visible = true;
                    DialogResult result = MessageBox.Show(Error_Resources.Update_Message, Error_Resources.Update_Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (result != DialogResult.OK)
                    {
                        // Shutdown the app.
                        Application.Exit();
                        return;
                    }
                    // Must be set before DownloadFileAndExecute, which derives both the URI and
                    // the local file name from it.
                    m_UrlPath = info.DotNetVersionDownloadUrl;
                    // A true result means only that the download started; success or failure is
                    // handled later in Completed, so the form stays open without the exit timer.
                    if (!DownloadFileAndExecute())
                    {
                        MessageBox.Show(Error_Resources.Error_Downloading_Message, Error_Resources.Error_Downloading_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Shutdown the app.
                        Application.Exit();
                    }
                    // Skips the timer branch so the form is not closed while the download is
                    // running.
                    return;
                }
                else
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    // Passes this process id as startedBy= followed by the original arguments
                    // joined with spaces.
                    Process.Start(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "PokerClient.exe"), string.Format("startedBy={0} {1}", currentProcess.Id, string.Join(" ", m_Args)));
                    // Overrides the 5000 ms designer value, so the splash stays up for 5500 ms
                    // after the game is launched.
                    timer1.Interval = (6000 - 500);
                    timer1.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(Error_Resources.Error_Generic + ": " + ex.Message + ": " + ex.StackTrace, Error_Resources.Error_Title);
                // Shutdown the app.
                Application.Exit();
            }
        }

        /// <summary>
        /// Timer tick event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event event arguments.</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Fires once after the launch branch enables the timer and closes the splash.
            Application.Exit();
        }

        /// <summary>
        /// Sends a crash log
        /// </summary>
        /// <param name="crashUrl">URL to which to send the crash log</param>
        /// <param name="filename">Crash log to send</param>
        private void SendCrashLog(string crashUrl, string filename)
        {
            try
            {
                // Registered on the process-wide ServicePointManager, so it applies to every later
                // HTTPS request in this process, including the crash-log POST.
                ServicePointManager.ServerCertificateValidationCallback += delegate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                                                                               {
                                                                                   if (sslPolicyErrors != SslPolicyErrors.None)
                                                                                   {
                                                                                       return false;
                                                                                   }

                                                                                   // Takes the text after "CN=" in the subject, then
                                                                                   // cuts at the first comma, so "CN=host, O=Org" gives
                                                                                   // "host".
                                                                                   string receivedCN = certificate.Subject.Substring(certificate.Subject.IndexOf("CN=") + 3);
                                                                                   if (receivedCN.IndexOf(',') > -1)
                                                                                   {
                                                                                       receivedCN = receivedCN.Substring(0, receivedCN.IndexOf(","));
                                                                                   }
                                                                                   // Drops trailing commas and spaces before the list
                                                                                   // lookup.
                                                                                   receivedCN = receivedCN.TrimEnd(new[]{',',' '});
                                                                                   for (int i = 0; i < EXPECTED_CERT_HOSTNAMES.Length; i++)
                                                                                   {
                                                                                       if(receivedCN.Equals(EXPECTED_CERT_HOSTNAMES[i]))
                                                                                       {
                                                                                           return true;
                                                                                       }
                                                                                   }
                                                                                   //I believe the certificate is a man in the middle that doesn't match what we're expecting
                                                                                   return false;
                                                                               };

                // Buffers the whole log in memory so its exact length can be set as ContentLength
                // before the request stream is opened.
                MemoryStream messageStream = new MemoryStream();

                // FileShare.ReadWrite lets the log be read even if another process still has it
                // open for writing.
                using (FileStream logFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    CopyTo(logFile, messageStream);
                }

                byte[] byteMessage = messageStream.ToArray();

                // The POST body is the raw file bytes, labelled with a form content type.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(crashUrl);

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteMessage.Length;

                // Send the log file.
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(byteMessage, 0, byteMessage.Length);
                }

                // Get log results.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        // The response body is read to the end and discarded; only a successful
                        // round trip matters.
                        new StreamReader(stream).ReadToEnd();
                    }
                }

                // Runs only after the response was received, so a network failure or an error
                // status raised by GetResponse leaves the log file in place.
                File.Delete(filename);
            }
            catch (Exception)
            {
                // Do nothing if we can't send the log.
            }
        }

        /// <summary>
        /// Copies in 16 KB chunks until Read returns 0 and returns the byte total; a 40,000-byte
        /// log is read as 16384 + 16384 + 7232 then 0, giving 40000.
        /// </summary>
        private int CopyTo(Stream source, Stream destination)
        {
            int count = 0;
            byte[] buffer = new byte[1024 * 16];
            // Both streams are rewound to 0 first, so the saved original positions are 0 and the
            // copy always covers the whole source.
            source.Position = 0;
            long sourceOriginalPos = source.CanSeek ? source.Position : -1;
            destination.Position = 0;
            long destinationOriginalPos = destination.CanSeek ? destination.Position : -1;
            int n;
            do
            {
                n = 0;
                n = source.Read(buffer, 0, buffer.Length);
                if (n > 0)
                {
                    destination.Write(buffer, 0, n);
                }
                count += n;
            }
            while (n > 0);

            if (source.CanSeek)
            {
                // Restores the saved start positions, leaving the destination at 0 for the caller.
                source.Position = sourceOriginalPos;
            }
            if (destination.CanSeek)
            {
                destination.Position = destinationOriginalPos;
            }

            return count;
        }

        /// <summary>
        /// Downloads the update descriptor from a fixed URL and wraps it in ClientUpdateInfo;
        /// returns null for an empty or missing download.
        /// </summary>
        private static ClientUpdateInfo GetUpdateInfo()
        {
            string strUpdateFile = DownloadUtil.DownloadToString(new Uri("http://update.qa.gameserver.example/"), true, true);

            if (string.IsNullOrEmpty(strUpdateFile))
            {
                return null;
            }

            return new ClientUpdateInfo(strUpdateFile);
        }

        #region Misc Methods

        /// <summary>
        /// Retrieves the .Net version installed on client.
        /// </summary>
        /// <returns></returns>
        private string GetDotNetVersion()
        {
            // Any 4.5-family release, including 4.5.1 and 4.5.2, is reported as "4.5", which is
            // the value compared against the update requirement.
            if (!String.IsNullOrEmpty(Get45or451FromRegistry()))
            {
                return "4.5";
            }

            List<string> versions = GetVersionFromRegistry();
            if (versions.Count > 0)
            {
                // The list is sorted as strings, so the last entry is the highest by text order,
                // for example "4.0" after "2.0.50727", "3.5" and "4".
                return versions[versions.Count - 1];
            }

            // An empty result means no framework was found, and any requirement then compares as
            // greater.
            return string.Empty;
        }

        /// <summary>
        /// Retrieves the framework version from the registry.
        /// </summary>
        /// <returns></returns>
        private List<string> GetVersionFromRegistry()
        {
            List<string> frameworkVersions = new List<string>();
            using (RegistryKey installedVersions = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\"))
            {
                // Each subkey whose name starts with "v" contributes its name with every 'v'
                // removed, for example "v3.5" becomes "3.5".
                foreach (string versionKeyName in installedVersions.GetSubKeyNames())
                {
                    if (versionKeyName.StartsWith("v"))
                    {

                        RegistryKey versionKey = installedVersions.OpenSubKey(versionKeyName);
                        string version = (string)versionKey.GetValue("Version", "");

                        frameworkVersions.Add(versionKeyName.Replace("v", string.Empty));

                        // Keys without their own Version value, such as ones split into child
                        // keys, add the same version again for each child lacking an Install
                        // value, so duplicates can appear but do not change the highest entry.
                        if (version == "")
                        {
                            foreach (string subKeyName in versionKey.GetSubKeyNames())
                            {
                                RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
                                string subKeyVersion = (string)subKey.GetValue("Version", "");
                                if (subKey.GetValue("Install", "").ToString() == "")
                                    frameworkVersions.Add(versionKeyName.Replace("v", string.Empty));
                            }
                        }
                    }
                }
            }
            frameworkVersions.Sort();
            return frameworkVersions;
        }

        /// <summary>
        /// Retrieves the version of 4.5 or 4.5.1 from the registry.
        /// </summary>
        /// <returns></returns>
        string Get45or451FromRegistry()
        {
            using (RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                // A missing v4\Full key gives an empty string, so GetDotNetVersion falls back to
                // the NDP subkey list.
                if (ndpKey == null)
                {
                    return string.Empty;
                }

                // A missing Release value converts to 0, which matches no threshold and also leads
                // to the fallback.
                int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
                return CheckFor45DotVersion(releaseKey);

            }
        }

        // Checking the version using >= will enable forward compatibility, 
        // however you should always compile your code on newer versions of
        // the framework to ensure your app works the same.
        private string CheckFor45DotVersion(int releaseKey)
        {
            // Thresholds are checked from highest to lowest, so a release of 379700 skips the
            // first test and returns "4.5.1".
            if (releaseKey >= 379893)
            {
                return "4.5.2";
            }
            if (releaseKey >= 379675)
            {
                return "4.5.1";
            }
            if (releaseKey >= 378389)
            {
                return "4.5";
            }
            // This line should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "";
        }

        /// <summary>
        /// Downloads the update given the url path.
        /// </summary>
        /// <returns>false if an error occurred</returns>
        private bool DownloadFileAndExecute()
        {
            // The file keeps the name from the last URL segment and is written into the user's
            // temp folder.
            m_ExePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(m_UrlPath));

            // Deletes any earlier copy so the download starts from an empty target.
            File.Delete(m_ExePath);
            try
            {
                // Create a network client
                WebClient client = new WebClient();
                // Setup a completed event and a progress event
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
                // Progress updates are shown in the label made visible by the load handler.
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                // Do Async Download
                client.DownloadFileAsync(new Uri(m_UrlPath), m_ExePath);

            }
            catch (Exception)
            {
                // Only failures while starting the download land here; errors during the transfer
                // come through Completed.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the download percentage being displayed in the form.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event event arguments.</param>
        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Formats the label as the localized downloading text plus the percentage, for example
            // "Downloading 42%".
            lblDownloading.Text = string.Format("{0} {1}%", Error_Resources.Downloading, e.ProgressPercentage);
        }

        /// <summary>
        /// Event handler for the completed download event.  Handles calling the updater.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event event arguments.</param>
        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // A failed or cancelled download shows the error and exits without running the
            // updater.
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show(Error_Resources.Error_Downloading_Message, Error_Resources.Error_Downloading_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Shutdown the app.
                Application.Exit();
                return;
            }
            RunUpdater();
        }

        /// <summary>
        /// Runs the updater.
        /// </summary>
        private void RunUpdater()
        {
            // The install folder is taken from the unescaped CodeBase URI path, then reused both
            // to find the updater and as its third argument.
            string strWorkingDirectory = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
            string strUpdaterPath = Path.Combine(strWorkingDirectory, UPDATER_EXE_NAME);
            // "dotnetupdater" "<EXEPATH>" "<WORKINGDIRECTORY>"
            string strArguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", "dotnetupdater", m_ExePath, strWorkingDirectory);

            bool failed;

            do
            {
                failed = false;
                try
                {
                    //
                    // Copy the updater.exe to the TEMP directory and execute from
                    // there with installer args
                    //
                    string strExeTemporaryPath = Path.Combine(Path.GetTempPath(), "update.exe");

                    // Any older temp copy is removed before copying, because File.Copy without
                    // overwrite fails if the target exists.
                    File.Delete(strExeTemporaryPath);
                    File.Copy(strUpdaterPath, strExeTemporaryPath);
                    // The updater's config file is copied next to it when present, so the temp
                    // copy runs with the same settings.
                    if (File.Exists(strUpdaterPath + ".config"))
                    {
                        File.Copy(strUpdaterPath + ".config", strExeTemporaryPath + ".config", true);
                    }

                    // failSilently is false, so a failed start throws into the catch below and
                    // shows the updater error.
                    ExecuteProcess(strExeTemporaryPath, strArguments, false);
                    // Shutdown the app.
                    Application.Exit();
                }
                catch (Exception)
                {
                    // Copy or start failures both end here; failed stays false, so the loop body
                    // runs once.
                    MessageBox.Show(Error_Resources.Error_Updater_Message, Error_Resources.Error_Updater_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Shutdown the app.
                    Application.Exit();
                }
            }
            while (failed);

        }

        /// <summary>
        /// Executes a program with the supplied arguments.
        /// </summary>
        /// <param name="path">Path to the executable to execute</param>
        /// <param name="args">Arguments to supply to the executable.</param>
        /// <param name="failSilently">Ignore any exceptions.</param>
        /// <returns>True if the process was successfully started.</returns>
        public bool ExecuteProcess(string path, string args, bool failSilently)
        {
            // Starts through the shell with no error dialog; the result is whatever Process.Start
            // reports.
            ProcessStartInfo info = new ProcessStartInfo(path, args);
            info.CreateNoWindow = true;
            info.ErrorDialog = false;
            info.UseShellExecute = true;

            Process process = new Process();
            process.StartInfo = info;

            try
            {
                return process.Start();
            }
            catch (Exception)
            {
                if (!failSilently)
                {
                    // Rethrows the original exception unchanged so callers such as RunUpdater can
                    // report it.
                    throw;
                }

                return false;
            }
        }

        #endregion Misc Methods

        #endregion
        /// <summary>
        /// Disposes the component container, which owns the timer, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the label starts hidden with placeholder text that ProgressChanged
        /// replaces, the 5000 ms timer interval is overridden at load, and the Load handler is
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pictureBox1 = new PictureBox();
            this.timer1 = new Timer(this.components);
            this.lblDownloading = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = Resources.loadingIndicator;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(199, 136);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.UseWaitCursor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // lblDownloading
            // 
            this.lblDownloading.BackColor = Color.DimGray;
            this.lblDownloading.BorderStyle = BorderStyle.FixedSingle;
            this.lblDownloading.Dock = DockStyle.Bottom;
            this.lblDownloading.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDownloading.Location = new Point(0, 103);
            this.lblDownloading.Margin = new Padding(3);
            this.lblDownloading.Name = "lblDownloading";
            this.lblDownloading.Padding = new Padding(3);
            this.lblDownloading.Size = new Size(199, 33);
            this.lblDownloading.TabIndex = 1;
            this.lblDownloading.Text = "Downloading... 15%";
            this.lblDownloading.TextAlign = ContentAlignment.MiddleCenter;
            this.lblDownloading.UseWaitCursor = true;
            this.lblDownloading.Visible = false;
            // 
            // SimpleSplashForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(199, 136);
            this.Controls.Add(this.lblDownloading);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SimpleSplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.UseWaitCursor = true;
            this.Load += new EventHandler(this.SimpleSplashForm_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
