using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TORRILOR;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Threading;
using TORRILOR.Lobby;
using CommonUI;
using CommonUI.Windows;
using PokerClient.Services;
using CommonUI.Debug;
using TORRILOR.Skinning;
using CommonUI.Controls;
using PokerClient.UI.Dialogs.Content;
using PokerClient.UI.Dialogs;
using CommonUI.Util;
using System.ComponentModel;
using CommonUI.Service;
using TORRILOR.Web;
using System.Windows.Controls;
using TORRILOR.Localization;

namespace PokerClient.UI.Windows
{
	public partial class SplashWindow : BaseWindow
	{
		LobbyRequestHandle _lobbyConnectRequestHandle;
		LobbyRequestHandle _flobbyConnectRequestHandle;
        private readonly SilverlightStorageMachineIdService _silverlightMachineIdService;
        private readonly GoogleAnalyticsDataService _googleAnalyticsService;

		private TORRILOR.Threading.Task _currentTask = null;

        readonly private SyncLock _lock = new SyncLock("SplashWindow Lock");
        private bool _closing = false;

		public SplashWindow()
		{
			// ensure window is rendered in the center of the screen
			WindowStartupLocation = WindowStartupLocation.CenterScreen;
			
			// hook to Window"s Loaded event

			Loaded += Window_Loaded;
            InitializeComponent();

			ServiceLocator.Register<SplashDialogService>(new SplashDialogService(this));
            ServiceLocator.Register<ISplashWebBrowserService>(new SplashWebBrowserService(this));


            _silverlightMachineIdService = ServiceLocator.Get<SilverlightStorageMachineIdService>();
            _googleAnalyticsService = ServiceLocator.Get<GoogleAnalyticsDataService>();

			DebugUtil.Assert(
				TORRILORApplication.Current is WPFApplication,
				"unexpected type");
			
			// set the splash window to use the icon of the application
			this.Icon = ((WPFApplication)TORRILORApplication.Current).ApplicationIconImageSource;

		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// remove handler for Window.Loaded
			Loaded -= Window_Loaded;

			UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_BootStrapClient));

			// start load up info in a separate task
			_currentTask = ServiceLocator.Get<TaskManager>().CreateTask(this, "Boot Strap", LoadClientBootStrap);
			DebugUtil.AssertNotNull(_currentTask);

			EventHelper.RaiseAsync(
				SynchronizationPriority.ThreadPool,
				_currentTask.AsyncWaitHandle,
				TimeSpan.MaxValue,
				new UIAction(
					OnLoadClientBootStrap_Complete));

			// update UI
			loadingCtrl.IsLoading = true;

            UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_InitializingConnection));

			// note that lobby connection is done after boot strap download completed
		}
		/// <summary>
		/// task to asynchronously download connect to bootstrap server to download site 
		/// information
		/// </summary>
		void LoadClientBootStrap(TORRILOR.Threading.Task task, object state)
		{
			// The user is first asked to continue after the fifth failed attempt, because the
			// check below is tryCount > maxTries rather than >=.
			int maxTries = 4;
			int tryCount = 0;

			// This value is passed by ref to SteppedRandomSleep, so the sleep helper can change it
			// from one attempt to the next and it carries over between attempts.
			float connectTimeoutScale = 0.75f;
			string errorDetailsString = string.Empty;

			// The loop ends on success, on cancellation, or when the user declines to retry. A
			// load that returns no lobby hosts counts as a failure and is retried like an
			// exception.
			while (task.IsCanceled == false)
			{
				tryCount++;

				try
				{
					// request client information - any exception will cause us to abort loading
					TORRILORApplication.LoadClientInfoUpdates();

					// A missing or empty host list is treated the same as a failed request,
					// because ConnectLobby needs at least one host to connect to.
					if (TORRILORApplication.Current.LobbyHostList
						!= null &&
						TORRILORApplication.Current.LobbyHostList.Length
						> 0)
					{
						// succeeded
						break;
					}
				}
				catch (Exception ex)
				{
					// report exception
					Log.Warning(
						"Failed to request update info: " + ex.Message);

					// Only the latest exception message is kept. It is shown in the prompt and
					// then cleared when the user chooses to start over.
					errorDetailsString = ex.Message;
				}

				// have we exceeded our maximum attempt count?
				if (tryCount > maxTries)
				{
					// query user whether to continue or not
					bool startOver = false;

					// check again for cancellation
					if (task.IsCanceled)
					{
						// Cancellation can arrive while attempts are still running. Returning here
						// avoids showing a prompt for a window that is already shutting down.
						return;
					}

					if (MessageBox.Show(
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Terminal_SocketConnectError, errorDetailsString),
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Terminal_Caption_SocketConnectError),
						MessageBoxButton.YesNo) ==
						MessageBoxResult.Yes)
					{
						startOver = true;
					}

					// should we start over?
					if (startOver)
					{
						// show the network button
						ShowNetworkButton();

						// reset values
						tryCount = 0;
						// Starting over gives the user another full round of attempts before the
						// next prompt.
						errorDetailsString = string.Empty;
					}
					else
					{
						// cancel and shut down application
						if (task.IsCanceled == false)
						{

                            // The guard skips a second shutdown request when cancellation is
                            // already under way.
                            CancelAndShutdown();
						}

                        return;
					}


				}

				// allow UI to refresh before the next attempt
				if(task.IsCanceled == false)
				{
					// A randomised pause between attempts keeps the retries from hammering the
					// server and lets status updates reach the UI.
					ThreadUtil.SteppedRandomSleep(1022, 1100, ref connectTimeoutScale);
				}

			}
		}

		/// <summary>
		/// This runs when the boot-strap task's wait handle is signalled. It does so whether the
		/// task succeeded, gave up or was cancelled, so cancellation is checked before moving on.
		/// </summary>
		void OnLoadClientBootStrap_Complete()
		{
			// NOTE: This function is called on the UI thread

			if (_currentTask == null ||
				_currentTask.IsCanceled)
			{
				return;
			}
			CheckForUpdates();
		}

		/// <summary>
		/// The forceUpdate argument takes priority over disableUpdate, and both take priority over
		/// the auto-update flag. Only the auto-update branch compares version numbers.
		/// </summary>
		void CheckForUpdates()
		{
			bool doUpdates = false;

			// update UI
			UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_CheckForUpdates));

            if (TORRILORApplication.Current.Arguments.ContainsKey("forceUpdate"))
			{
				doUpdates = true;
			}
			// check for the disableUpdate command line argument
            else if (TORRILORApplication.Current.Arguments.ContainsKey("disableUpdate"))
			{
				// disable auto-updates
				TORRILORApplication.Current.IsAutoUpdateEnabled = false;
				doUpdates = false;
			}
			// remaining check is for auto-update flag to be enabled
            else if (TORRILORApplication.Current.IsAutoUpdateEnabled)
			{
				Log.Info("Auto-update ENABLED");

				// default to large version so that we install the update if the 
				// update version info is missing

				System.Version lastestVersion = new System.Version("99.99.99.99");
				System.Version currentVersion = new System.Version("99.99.99.99");

				if (string.IsNullOrEmpty(TORRILORApplication.Current.UpdateInformation.Version) == false)
				{
					try
					{
						lastestVersion = new System.Version(TORRILORApplication.Current.UpdateInformation.Version);
						// If parsing throws here, lastestVersion may already hold the parsed value
						// while currentVersion stays at the sentinel. The sentinel check below
						// then stops an update on that path.
						currentVersion = Assembly.GetEntryAssembly().GetName().Version;

					}
					catch (Exception ex)
					{
						Log.Error(ex);
					}
				}

				Log.Info("Current Version: " + currentVersion);
				Log.Info("Latest Version: " + lastestVersion);

				if (lastestVersion.Equals(currentVersion) == false && 
                    currentVersion.Equals(new System.Version("99.99.99.99")) == false ||
                    TORRILORApplication.Current.UpdateInformation.PatchTargetVersion == "0.0.0.0")
				{
					doUpdates = true;
				}

			}
			else
			{
				Log.Info("Auto-update DISABLED");
			}

			// choose a process to invoke based on whether updates are required or not
			if (doUpdates == true)
			{
				// The update task is not passed to EventHelper.RaiseAsync. It ends the application
				// itself through CancelAndShutdown rather than going on to the lobby.
				_currentTask = ServiceLocator.Get<TaskManager>().CreateTask(this, "update", DoUpdate);
			}
			else // just login
			{
				// connect lobby, this will take us through the normal flow of logging in
				ConnectLobby();
			}
		}

        /// <summary>
        /// This runs on a task thread. The first loop downloads and verifies the package until it
        /// passes or the user gives up. The second loop launches the updater, and the method always
        /// finishes by shutting the client down.
        /// </summary>
        void DoUpdate(TORRILOR.Threading.Task task, object state)
		{
			
            // Update UI
            UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_DownloadingUpdateFiles));

			string downloadedFilePath = string.Empty;
			bool retryUpdate;
		    bool firstTime = false;
		    string updaterArguments;

			do
			{
				retryUpdate = false;

				try
				{
				    Uri urlToDownload;
				    string urlHash;

				    // The patch package only applies when the installed version equals the patch
				    // target. Any other installed version gets the full package.
				    if (TORRILORApplication.Current.VersionDetails == TORRILORApplication.Current.UpdateInformation.PatchTargetVersion)
				    {
				        urlToDownload = new Uri(TORRILORApplication.Current.UpdateInformation.DownloadURL);
				        urlHash = TORRILORApplication.Current.UpdateInformation.DownloadURLHash;
				    }
				    else
				    {
				        urlToDownload = new Uri(TORRILORApplication.Current.UpdateInformation.FullDownloadURL);
				        urlHash = TORRILORApplication.Current.UpdateInformation.FullDownloadURLHash;
				    }

					// check if this is an auto-update first time case
					if(TORRILORApplication.Current.UpdateInformation.PatchTargetVersion == "0.0.0.0" &&
						new System.Version(TORRILORApplication.Current.VersionDetails) ==
						Assembly.GetEntryAssembly().GetName().Version)
					{
						// The first-time case overrides the choice above. It uses the patch URL
						// even when the patch target does not match, and passes firstTime on to
						// the updater.
						urlToDownload = new Uri(TORRILORApplication.Current.UpdateInformation.DownloadURL);
						urlHash = TORRILORApplication.Current.UpdateInformation.DownloadURLHash;
						firstTime = true;
					}

					// the setup package is downloaded into the temporary folder
					downloadedFilePath = Path.Combine(
						FileFolderUtil.GetTemporyFileDirectory(),
						string.Format("{0}setup.exe", Skin.Current.SiteID));

					// use torrilor getUniqueFileName function
					downloadedFilePath = FileFolderUtil.GetUniqueFileName(downloadedFilePath);

					// ensure the parent directory exists
					FileFolderUtil.EnsureDirectoryExistsForFilePath(downloadedFilePath);

					// download package
		            using (var f = new FileStream(downloadedFilePath, FileMode.Create, FileAccess.ReadWrite))
					{
						// create a download downloadTask
						IProgress downloadTask = 
				            DownloadUtil.BeginDownloadToStream(urlToDownload, f, false);
						
						// Progress events arrive on the download's thread. UpdateStatusText moves
						// the text onto the UI thread.
						downloadTask.PropertyChanged += 
							new PropertyChangedEventHandler(OnDownloadProgress_PropertyChanged);

		                UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_DownloadingUpdateFiles));

						// give the UI thread a chance before we proceed with the download
						ThreadUtil.NormalSleep(150);
		                
						// loop until download finishes
						while(SyncUtil.WaitOne(downloadTask.Completed, 300, false) == false)
						{
							// The completion handle is polled every 300 ms so that a cancellation
							// is noticed while the download is still running.
							if(task.IsCanceled == true)
							{
								// cancel download         
								downloadTask.Cancel();
								
								// gracefully close application
								CancelAndShutdown();

								return;
							}
						}
						
						// check whether download failed or canceled
						if(downloadTask.Cancelled == true)
						{
							// gracefully close application
							CancelAndShutdown();
							return;
						}

					}

					// check hash
					if (string.IsNullOrEmpty(urlHash) ||
						SecurityUtil.VerifiyFileHash(downloadedFilePath, urlHash) == false)
		            {
		                // A missing hash is handled as a failed check, so a package is never
		                // installed unverified just because the server sent no hash.
		                Log.Error("Update package hash validation failed.");

		                if (MessageBox.Show(
		                    new TORRILOR.Localization.TranslatedText(
		                        TranslationId.S_Update_Download_Hash_Failed),
		                    new TORRILOR.Localization.TranslatedText(
		                        TranslationId.S_Update_Caption_DownloadError),
		                    MessageBoxButton.YesNo) ==
		                    MessageBoxResult.Yes)
		                {
		                    // Retrying downloads into a new unique file name. The rejected file is
		                    // left where it is.
		                    retryUpdate = true;
		                }
		                else
		                {
		                    CancelAndShutdown();
		                    return;
		                }
		            }
				}
				catch (Exception ex)
				{
					Log.Error(ex);

					if (MessageBox.Show(
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Update_Download_Failed, ex.Message),
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Update_Caption_DownloadError),
						MessageBoxButton.YesNo) ==
						MessageBoxResult.Yes)
					{
						retryUpdate = true;
					}
					else
					{
						CancelAndShutdown();
						return;
					}
				}
			}
			while (retryUpdate);

			UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_FinalizeUpdate));

			DebugUtil.AssertNotNullOrEmpty(downloadedFilePath);

			// Every argument is quoted so that paths containing spaces reach the updater as single
			// arguments. firstTime is written as "True" or "False".
			updaterArguments = string.Format(
				"\"{0}\" \"{1}\" \"{2}\" \"{3}\"",
				downloadedFilePath,
				TORRILORApplication.Current.UpdateInformation.FullDownloadURL,
				FileFolderUtil.GetInstallationDirectory(),
				firstTime);

			do
			{
				retryUpdate = false;

				try
				{
					// run a copy of the updater from the temporary folder
					string updaterFilePath = FileFolderUtil.GetUpdaterFilePath();
					// The updater is run from a temporary copy, not from its installed location,
					// so that the installed updater file is not locked by the process that
					// replaces the installation.
					string tempUpdaterFilePath = FileFolderUtil.GetUniqueFileName(
						Path.Combine(FileFolderUtil.GetTemporyFileDirectory(), "update.exe"));

					FileFolderUtil.CopyFile(updaterFilePath, tempUpdaterFilePath);

					// The .config file is copied next to the temporary copy because the runtime
					// looks for an executable's config file beside it.
					if (File.Exists(updaterFilePath + ".config"))
					{
						FileFolderUtil.CopyFile(updaterFilePath + ".config", tempUpdaterFilePath + ".config");
					}

					ProcessUtil.ExecuteProcess(tempUpdaterFilePath, updaterArguments, false);
				}
				catch (Exception ex)
				{
					Log.Error(ex);

					if (MessageBox.Show(
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Update_Download_Failed, ex.Message),
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Update_Caption_DownloadError),
						MessageBoxButton.YesNo) ==
						MessageBoxResult.Yes)
					{
						// If the user declines to retry, execution still falls through to
						// shutdown, the same as after a successful launch.
						retryUpdate = true;
					}
				}
			}
			while (retryUpdate);

		    // The client exits in every case once the updater has been started or abandoned,
		    // leaving the installation to the updater.
		    CancelAndShutdown();

		}

		
		void OnDownloadProgress_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (StringUtil.MatchText("ProgressAmount", e.PropertyName))
			{
				UpdateStatusText(new TORRILOR.Localization.TranslatedText(
					TranslationId.S_LoadingDialog_NotificationPhase_BootStrapClient_DownloadingObject, ((IProgress)sender).ProgressAmount));
			}
		}

		/// <summary>
		/// The flobby must be connected first when it is configured. ConnectLobby is re-entered
		/// after the flobby login, and again after every error retry. The showDebug parameter is
		/// not read here.
		/// </summary>
		private void ConnectLobby(bool showDebug = true)
		{
			GameLobby lobby = ServiceLocator.Get<GameLobby>();

			if (string.IsNullOrEmpty(TORRILORApplication.Current.UpdateInformation.FlobbyServiceUrls) == false
				&& lobby.IsFlobbyConnected == false)
			{
				// connect to flobby, and only after that is complete, we will attempt
				// to connect to the game lobby
				ConnectFlobby();

				// update UI
				UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_ConnectingLobby));

				// return immediately
				return;
			}

			if (lobby.IsConnected == false)
			{
				try
				{
					// connect to the first lobby
					_lobbyConnectRequestHandle = ServiceLocator.Get<GameLobby>().Connect(TORRILORApplication.Current.LobbyHostList);
					DebugUtil.AssertNotNull(_lobbyConnectRequestHandle);

					// raise event once connection completes
					EventHelper.RaiseAsync(
						_lobbyConnectRequestHandle.Completed,
						new SendOrPostCallback(
							OnConnectionCompleted),
						_lobbyConnectRequestHandle);

					// update UI
					UpdateStatusText(new TORRILOR.Localization.TranslatedText(TranslationId.S_LoadingDialog_NotificationPhase_ConnectingLobby));
				}
				catch (LobbyConnectionException ex)
				{
					Log.Error(ex);

					if (MessageBox.Show(
							new TORRILOR.Localization.TranslatedText(
								TranslationId.S_Terminal_SocketConnectError, ex.Message),
							new TORRILOR.Localization.TranslatedText(
								TranslationId.S_Terminal_Caption_SocketConnectError),
							MessageBoxButton.OKCancel) ==
						MessageBoxResult.Cancel)
					{
						// cancel and shut down application
						CancelAndShutdown();
					}
					else
					{
						// show the network button
						ShowNetworkButton();

						// retry
						ConnectLobby(true);
					}
				}
			}
			else
			{
				// immediately report connection completed so we can get the login 
				// dialog up and running if possible
				ConnectionCompleted();
			}
		}

		/// <summary>
		/// This method is not called from within this class. Cancelling the dialog shuts the
		/// application down.
		/// </summary>
		private bool ShowDebugWindow()
		{
			// display the debug window
			DebugSkinLoadingOptionsWindow debugOptionsWindow = new DebugSkinLoadingOptionsWindow(
				TORRILORApplication.Current.LobbyHostList);

			if (debugOptionsWindow.ShowDialog() == true)
			{
				TORRILORApplication.Current.LobbyHostList = debugOptionsWindow.SelectedHosts.ToArray();
				return true;
			}
			else
			{
				CancelAndShutdown();
				return false;
			}
		}

		private void ConnectFlobby()
		{
			try
			{
				// connect to flobby
				_flobbyConnectRequestHandle = ServiceLocator.Get<GameLobby>().ConnectFlobby(
					TORRILORApplication.Current.UpdateInformation.FlobbyServiceHostAndPorts);
				DebugUtil.AssertNotNull(_flobbyConnectRequestHandle);

				// raise event once connection completes
				EventHelper.RaiseAsync(
					_flobbyConnectRequestHandle.Completed,
					new SendOrPostCallback(
						OnFlobbyConnectionCompleted),
					_flobbyConnectRequestHandle);
			}
			catch (LobbyConnectionException ex)
			{
				Log.Error(ex);

				if (MessageBox.Show(
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Terminal_SocketConnectError, ex.Message),
						new TORRILOR.Localization.TranslatedText(
							TranslationId.S_Terminal_Caption_SocketConnectError),
						MessageBoxButton.OKCancel) ==
					MessageBoxResult.Cancel)
				{
					// cancel and shut down application
					CancelAndShutdown();
				}
				else
				{
					// show the network button
					ShowNetworkButton();

					// retry
					ConnectLobby(true);
				}
			}
		}

		void OnFlobbyConnectionCompleted(object state)
		{
			GameLobby lobby = ServiceLocator.Get<GameLobby>();

			LobbyRequestHandle handle = (LobbyRequestHandle)state;
			if (handle.IsCanceled)
			{
				// cancelation handler takes care of it
				return;
			}

			if (handle.IsError || lobby.IsFlobbyConnected == false)
			{
				ShowLobbyConnectionError(handle);

				//back to ConnectLobby
				return;
			}

            ShowFlobbyLogin();
		}

        private void ShowFlobbyLogin()
        {
            var loginDlg = ServiceLocator.Get<SplashDialogService>().ShowDialog<UserLoginContent>
                (PDialogModalMode.ModalUser);


            // Cancelling the login closes the client. Any other result re-enters ConnectLobby with
            // the flobby now connected.
            loginDlg.AddCloseAction(()=>
                {
                    var result = loginDlg.DialogContentResult;
                    if (result == PDialogResult.Cancel)
                    {
                        CancelAndShutdown();
                    }
                    else
                    {
                        ConnectLobby(false);
                    }

                }
                );
        }

		/// <summary>
		/// This is raised when the lobby connect handle completes, including after it has been
		/// cancelled. Cancellation is left to CancelAndShutdown.
		/// </summary>
		void OnConnectionCompleted(object state)
		{
			GameLobby lobby = ServiceLocator.Get<GameLobby>();

			LobbyRequestHandle handle = (LobbyRequestHandle)state;
			if (handle.IsCanceled)
			{
				// cancelation handler takes care of it
				return;
			}

			if (handle.IsError || lobby.IsConnected == false)
			{
				ShowLobbyConnectionError(handle);

				//back to ConnectLobby
				return;
			}

			// connection completed
			ConnectionCompleted();
		}

		/// <summary>
		/// Handles completion of connection during the auto-login sequence
		/// </summary>
		private void ConnectionCompleted()
		{
            GameLobby lobby = ServiceLocator.Get<GameLobby>();
            // After a flobby login the lobby is logged into with empty credentials. Without a
            // flobby login, the analytics step runs instead and no lobby login is made here.
            if (lobby.IsFlobbyLoggedIn
                && lobby.IsLoggedIn == false)
            {

                // Login results are handled in OnLoginComplete, which moves straight to the
                // machine-id step and skips the analytics step.
                LobbyRequestHandle handle = lobby.Login(
                    new LoginCredential(
                        string.Empty,
                        string.Empty));

                // raise event once connection completes
                EventHelper.RaiseAsync(
                    handle.Completed,
                    new SendOrPostCallback(
                        OnLoginComplete),
                    handle);

                return;
            }

            SendGoogleAnalyticsData();
		}

		void ShowLobbyConnectionError(LobbyRequestHandle handle)
		{
		    // A certificate validation failure cannot be retried from here, so the client shuts
		    // down right after the message.
		    if (handle.IsSslCertificateValidationError)
		    {
		        MessageBox.Show(
		            new TORRILOR.Localization.TranslatedText(
		                TranslationId.S_Terminal_SocketConnectSSLValidationError),
		            new TORRILOR.Localization.TranslatedText(
		                TranslationId.S_Terminal_Caption_SocketConnectError),
		            MessageBoxButton.OK);

                CancelAndShutdown();
		    }
		    else
		    {
		        if (MessageBox.Show(
		            new TORRILOR.Localization.TranslatedText(
		                TranslationId.S_Terminal_SocketConnectError,
		                handle.LastErrorCode + " " + handle.LastErrorDetails),
		            new TORRILOR.Localization.TranslatedText(
		                TranslationId.S_Terminal_Caption_SocketConnectError),
		            MessageBoxButton.OKCancel) ==
		            MessageBoxResult.Cancel)
		        {
		            // cancel and shut down application
		            CancelAndShutdown();
		        }
		        else
		        {
		            // show the network button
		            ShowNetworkButton();

		            // retry
		            ConnectLobby(true);
		        }
		    }
		}


        [TORRILOR.Util.UISynchronizationRequired]
		void OnLoginComplete(object state)
		{
			IDialogServices dialogService = this.GetService<IDialogServices>();
			GameLobby lobby = this.GetService<GameLobby>();


			LobbyRequestHandle handle = (LobbyRequestHandle)state;
			if (handle.IsError)
			{
                // An unavailable user name opens account creation first, then shows the flobby
                // login again. A new login attempt therefore goes back through ConnectLobby.
                if (handle.LastErrorCode == LobbyErrorCode.PROFILE_CREDENTIAL_USERNAME_UNAVAILABLE)
                {
                    CreateAPIPartnerAccountContent accountDlg = new
                        CreateAPIPartnerAccountContent(new LoginCredential(
                        string.Empty,
                        string.Empty));

                    dialogService.ShowDialog(
                        accountDlg,
                        PDialogModalMode.ModalSystem);
                    
                    ShowFlobbyLogin();
                }
                else
                {
                    dialogService.ShowError(
                        ErrorFormatUtil.FormatMessage(handle), false).AddCloseAction(
                        ()=> ShowFlobbyLogin());
                }
				return;
			}

			// debug check
			if (lobby.IsLoggedIn == false)
			{
				// A missing login without an error is only logged, and start-up still continues.
				Log.Warning(
					"unexpected login fail - but no error or exception?");
			}

			GetMachineIdFromSilverlightSpace();

		}

		/// <summary>
		/// This can be reached from several callback threads. The unlocked check is repeated under
		/// the lock so that the main window is created once only.
		/// </summary>
		void ShowMainWindowAndCloseSplash()
		{
			// early quick check so we don't even waste time on locking
			if (_closing)
			{
				return;
			}

			using (_lock.SafeEnter())
			{
				// double check
				if (_closing)
				{
					return;
				}
				// if we can't get to the UI thread, dispatch this thread
				if (Dispatcher.CheckAccess() == false)
				{
					// The UI-thread call returns to this method, and it re-checks _closing under
					// the lock.
					DispatcherHelper.BeginInvoke(
						Dispatcher,
						new TORRILOR.Util.Action(ShowMainWindowAndCloseSplash));
					return;
				}

				// The flag is set before the main window is created, so a re-entrant call during
				// Show returns early.
				_closing = true;
				
				// show main window
				Application.Current.MainWindow = new MainLobbyWindow();
				// The main window becomes the application's main window before the splash closes,
				// so the application is not left without a main window.
				Application.Current.MainWindow.Show();
				
				// close loading window
				Close();
			}
		}

		void ShowNetworkButton()
		{
			if (Dispatcher.CheckAccess() == false)
			{
				DispatcherHelper.BeginInvoke(
					Dispatcher,
					new TORRILOR.Util.Action(
						ShowNetworkButton));
				return;
			}

			// show network button on UI thread
			this.btnNetwork.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// This may be called from any thread and more than once. The flobby connect handle is not
		/// cancelled here.
		/// </summary>
		void CancelAndShutdown()
		{
			// cancel the task which may be running
			if(_currentTask != null)
			{
				_currentTask.Cancel();
			}
			
			// cancel lobby connection if any
			if(_lobbyConnectRequestHandle != null)
			{
				_lobbyConnectRequestHandle.Cancel();
			}

			// shutdown on the UI thread
			DispatcherHelper.BeginInvoke(
				Dispatcher,
				new UIAction(() =>
				{
					// explicitly call shut down, in case we need to remove the cover 
					// windows but the last standing window is the splash window
					Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
					Application.Current.Shutdown();

					// although we call application.shutdown to gracefully close
					// all UI elements, we still need to close correct to correctly kill
					// the app in some scenarios
					Close();

				}),
				DispatcherPriority.Background);
		}

		#region Event Handlers

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			// cancel and shutdown
			CancelAndShutdown();
		}

		private void btnNetwork_Click(object sender, RoutedEventArgs e)
		{
			// open new pop up dialog
			GamePopUpDialog dlg = new GamePopUpDialog();
			dlg.SetContent(new NetworkDiagnosticContent());
			dlg.ShowDialog();
		}

		#endregion Event Handlers

		/// <summary>
		/// Update the loading dialog text
		/// </summary>
		/// <param name="statusMessage"></param>
		private void UpdateStatusText(TranslatedText statusMessage)
		{
			// we won"t always run on the UI thread, so just dispatch if necessary
			if(loadingCtrl.Dispatcher.CheckAccess() == false)
			{
				DispatcherHelper.BeginInvoke(
					loadingCtrl.Dispatcher,
					new UIAction(() =>
				    {
				        // This re-enters the method on the control's own thread, where the other
				        // branch applies.
				        UpdateStatusText(statusMessage);
				    }));
			}
			else
			{
				loadingCtrl.Text = statusMessage;
			}
		}


        private void SendGoogleAnalyticsData()
        {
            // Both the analytics and machine-id services share the same hidden browser control
            // from the XAML.
            _googleAnalyticsService.WebBrowser = webBrowserSL;
            _googleAnalyticsService.OnCompleted += m_GoogleAnalyticsService_OnCompleted;
            _googleAnalyticsService.SendData();
        }

        private void m_GoogleAnalyticsService_OnCompleted(object sender, EventArgs e)
        {
            // The handler is removed before continuing, so a later completion of the shared
            // service does not run the machine-id step twice.
            if (_googleAnalyticsService != null) _googleAnalyticsService.OnCompleted -= m_GoogleAnalyticsService_OnCompleted;
            GetMachineIdFromSilverlightSpace();
        }

        private void GetMachineIdFromSilverlightSpace()
        {
            _silverlightMachineIdService.WebBrowser = webBrowserSL;
            _silverlightMachineIdService.OnCompleted += SilverlightMachineIdService_OnCompleted;
            _silverlightMachineIdService.GetMachineIdFromSilverlightSpace();
        }

        private void SilverlightMachineIdService_OnCompleted(object sender, EventArgs e)
        {
            // The handler is unsubscribed so that the window is only shown once for each
            // subscription.
            if (_silverlightMachineIdService != null) _silverlightMachineIdService.OnCompleted -= SilverlightMachineIdService_OnCompleted;
            ShowMainWindowAndCloseSplash();
        }
	}
}
