using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Updater
{
    /// <summary>
    /// The software update form. This is used for the auto update and cleanup routine from a previous C2 install.
    /// </summary>
    public class SoftwareUpdateForm : Form
    {
        /// <summary>
        /// The update install executable path.
        /// </summary>
        private string m_UpdateInstallExePath = null;

        /// <summary>
        /// The full install executable path.
        /// </summary>
        private string m_FullInstallExePath = null;

        /// <summary>
        /// The install directory.
        /// </summary>
        private string m_InstallDirectory = null;

        /// <summary>
        /// Whether to remove C2.
        /// </summary>
        private static bool m_RemoveC2;

        /// <summary>
        /// This is set only by the dotnetupdater constructor. It makes RunInstaller start the exe
        /// with no arguments and show the .NET Framework failure message.
        /// </summary>
        private static bool m_IsDotNetUpdater;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoftwareUpdateForm"/> class.
        /// </summary>
        /// <param name="dotnetupdaterExePath">
        /// The dotnetupdater exe path.
        /// </param>
        /// <param name="installdirectory">
        /// The installdirectory.
        /// </param>
        public SoftwareUpdateForm(string dotnetupdaterExePath, string installdirectory)
            : this(dotnetupdaterExePath, string.Empty, installdirectory, false)
        {
            m_IsDotNetUpdater = true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SoftwareUpdateForm" /> class.
        /// </summary>
        /// <param name="updateInstallExePath">
        /// The update Install Exe Path.
        /// </param>
        /// <param name="fullInstallExePath">
        /// The full Install Exe Path.
        /// </param>
        /// <param name="installDirectory">
        /// The install Directory.
        /// </param>
        /// <param name="removeC2">
        /// The remove C2.
        /// </param>
        public SoftwareUpdateForm(string updateInstallExePath, string fullInstallExePath, string installDirectory, bool removeC2)
        {
            this.m_UpdateInstallExePath = updateInstallExePath;
            this.m_FullInstallExePath = fullInstallExePath;
            this.m_InstallDirectory = installDirectory;
            m_RemoveC2 = removeC2;

            this.InitializeComponent();

            this.prgProgress.Style = ProgressBarStyle.Marquee;
            this.prgProgress.Value = 0;
            // The worker runs on the thread pool so waiting for installers never blocks the UI
            // thread. The form passes itself as the state object.
            ThreadPool.QueueUserWorkItem(DoRunInstaller, this);
        }

        /// <summary>
        /// Does run installer.
        /// </summary>
        /// <param name="state">
        /// The state.
        /// </param>
        private static void DoRunInstaller(object state)
        {
            // give form time to load
            Thread.Sleep(1000);
            // BeginInvoke needs the form's window handle to exist. The one-second sleep above
            // gives the form time to create it.
            SoftwareUpdateForm form = (SoftwareUpdateForm)state;

            // Cursor changes are marshalled to the UI thread because this method runs on a pool
            // thread.
            form.BeginInvoke((MethodInvoker)(() =>
            {
                form.Cursor = Cursors.WaitCursor;
            }));

            // This blocks the worker until every installer started by RunInstaller has exited.
            RunInstaller(form.m_UpdateInstallExePath, form.m_InstallDirectory);

            form.BeginInvoke((MethodInvoker)(() =>
            {
                form.Cursor = Cursors.Arrow;
                // Closing the form ends Application.Run in Main, so the updater exits here on both
                // success and failure.
                form.Close();
            }));
        }

        /// <summary>
        /// Runs the installer.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="installDirectory">
        /// The install Directory.
        /// </param>
        private static void RunInstaller(string path, string installDirectory)
        {
            // The value starts at -1 so that an exception thrown before any process returns counts
            // as failure.
            int exitCode = -1;

            try
            {
                if (m_RemoveC2)
                {
                    // The uninstaller's exit code is overwritten on the next line, so only the
                    // installer's code decides success.
                    exitCode = Util.ExecuteProcessAndWait(Path.Combine(installDirectory, "uninstall.exe"), "/S", false);
                    exitCode = Util.ExecuteProcessAndWait(path, string.Empty, false);
                }
                else if (m_IsDotNetUpdater)
                {
                    exitCode = Util.ExecuteProcessAndWait(path, string.Empty, false);
                }
                else
                {
                    exitCode = Util.ExecuteProcessAndWait(path, string.Format("/S /D={0}", installDirectory), false);
                }
            }
            catch (Exception)
            {
                // This still counts as failure if an earlier process returned 0. For example, the
                // uninstaller exits with 0 and then the installer fails to start, which gives -1.
                if (exitCode == 0)
                {
                    exitCode = -1;
                }
            }

            // check the exit code
            if (exitCode != 0)
            {
                // Any non-zero code, including the -1 sentinel, lands here. The installer is then
                // neither deleted nor followed by a client launch.
                if (!m_IsDotNetUpdater)
                {
                    MessageBox.Show("Update failed!, Please try again or download the latest version from our website");
                }
                else
                {
                    MessageBox.Show("Update failed!, Please try again or try to download the latest version of .NET Framework from Microsoft website");
                }
             
                return;
            }
            else
            {
                // allow a little time after closing for any files to be released.
                Thread.Sleep(500);

                // delete the update
                try
                {
                    // The installer file is deleted only after a zero exit code. A failed delete
                    // is reported but does not stop the client launch below.
                    File.Delete(path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                // After the older edition is removed, the client is not started.
                if (!m_RemoveC2)
                {
                    string runApp = Path.Combine(installDirectory, "PokerClient.exe");
                    try
                    {
                        Util.ExecuteProcess(runApp, string.Empty, false);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Failed to launch: " + runApp);
                    }
                }
            }
        }

        /// <summary>
        /// The btn cancel_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This only closes the form. Any installer process already started keeps running on
            // its own.
            this.Close();
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatusMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new System.Drawing.Point(12, 57);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(368, 23);
            this.prgProgress.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(197, 13);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Applying Software update, Please wait...";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(305, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatusMessage
            // 
            this.lblStatusMessage.AutoSize = true;
            this.lblStatusMessage.Location = new System.Drawing.Point(12, 41);
            this.lblStatusMessage.Name = "lblStatusMessage";
            this.lblStatusMessage.Size = new System.Drawing.Size(83, 13);
            this.lblStatusMessage.TabIndex = 3;
            this.lblStatusMessage.Text = "Status Message";
            // 
            // SoftwareUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 116);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatusMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.prgProgress);
            this.Name = "SoftwareUpdateForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Software Update";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The prg progress.
        /// </summary>
        private ProgressBar prgProgress;

        /// <summary>
        /// The lbl title.
        /// </summary>
        private Label lblTitle;

        /// <summary>
        /// The btn cancel.
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// Shows information about the lbl status message.
        /// </summary>
        private Label lblStatusMessage;
        #endregion
    }
}
