namespace PokerClient
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using System.Windows;

    using TORRILOR;
    using TORRILOR.Api;
    using TORRILOR.Game.Common;
    using TORRILOR.Lobby;
    using TORRILOR.Localization;
    using TORRILOR.Model;
    using TORRILOR.Notifications;
    using TORRILOR.Service;
    using TORRILOR.Skinning;
    using TORRILOR.Skinning.Theme;
    using TORRILOR.Threading;
    using TORRILOR.Util;
    using TORRILOR.Web;

    using CommonUI;
    using CommonUI.Util;

    using PokerClient.Api;
    using PokerClient.UI.Windows;
    using PokerClient.Util;

    /// <summary>
    /// Derived from <see cref="CommonUI.SkinnedWPFApplication"/>, 
    /// it is specialized for the case of a Poker Client application.
    /// </summary>
    public class PokerClientTORRILORApplication : SkinnedWPFApplication
    {
        //Registered service to be contacted by Lobby
        private ServiceHost m_ApiServiceHost;

        /// <summary>
        /// Both fields are set only by CheckLaunchPageLogin. They stay null when the skin has no
        /// launch page, and become empty strings when a launch page exists but no credentials
        /// follow "/login".
        /// </summary>
        private string m_LaunchPageLoginUser;
        private string m_LaunchPageLoginPassword;

        /// <summary>
        /// Gets the launch page login user
        /// </summary>
        public string LaunchPageLoginUser
        {
            get
            {
                return this.m_LaunchPageLoginUser;
            }
        }

        /// <summary>
        /// Gets the launch page login password
        /// </summary>
        public string LaunchPageLoginPassword
        {
            get
            {
                return this.m_LaunchPageLoginPassword;
            }
        }

        /// <summary>
        /// Initializes a new PokerClientTORRILORApplication
        /// </summary>
        /// <param name="name">the name of the executable used to run this application</param>
        /// <param name="wpfApp">the WPF application instance</param>
        public PokerClientTORRILORApplication(string name, System.Windows.Application wpfApp)
            : base(name, typeof(PokerClient.UI.Windows.SplashWindow), wpfApp, true)
        {
            // Activate auto-update functionality for this application.
            this.IsAutoUpdateEnabled = true;
        }

        /// <summary>
        /// Execute the initialization procedure for the application
        /// </summary>
        /// <param name="initParams">The initialization parameters for the application</param>
        public override void Init(NamedArgumentList initParams)
        {
            base.Init(initParams);
        }

        /// <summary>
        /// Executes the shutdown procedure of the application.
        /// </summary>
        protected override void PerformShutdown()
        {
            // Only an opened host is closed. The host may still be retrying on the worker thread,
            // and a faulted host would throw on Close.
            base.PerformShutdown();

            if (m_ApiServiceHost != null && m_ApiServiceHost.State == CommunicationState.Opened)
            {
                m_ApiServiceHost.Close();
            }
        }

        /// <summary>
        /// Raises the register services event
        /// </summary>
        protected override void OnRegisterServices()
        {
            base.OnRegisterServices();

            //Register the services here
            ServiceLocator.Register<IUriInterceptor>(new PokerClient.Services.UriInterceptorService());
            // Dialog contents (the login content chosen by the skin) and the record of recently closed game windows.
            ServiceLocator.Register<TORRILOR.View.IDialogContentResolver>(new PokerClient.UI.Dialogs.Content.DefaultDialogContentResolver());
            ServiceLocator.Register<TORRILOR.Game.IWindowManager>(new TORRILOR.Game.WindowManager());
            // OnAddThemeLocators fetches this instance from the locator, so it is registered here.
            ServiceLocator.Register<CustomThemesManager>(new CustomThemesManager());
            // The game manager opens each zone's view through the factory: the table view for
            // every table zone (ring, tournament, replay), the tournament lobby for its zone; each
            // in a game window of its own when opened with no parent.
            TORRILOR.View.ViewFactory viewFactory = new TORRILOR.View.ViewFactory();
            viewFactory.Register(typeof(TORRILOR.Game.Poker.Zones.PokerTableZone),
                (zone, parent, args) => GameWindow.PlaceInOwnWindow(new PokerClient.UI.GameViews.ClassicView(args ?? NamedArgumentList.Empty) { Zone = zone }, parent));
            viewFactory.Register(typeof(TORRILOR.Game.Poker.Zones.TournamentLobbyZone),
                (zone, parent, args) => GameWindow.PlaceInOwnWindow(new PokerClient.UI.GameViews.TournamentLobby(args ?? NamedArgumentList.Empty) { Zone = zone }, parent));
            ServiceLocator.Register<TORRILOR.View.ViewFactory>(viewFactory);
            
            // Opening the pipe host retries with sleeps, so it runs on a worker thread and does
            // not hold up start-up.
            ServiceLocator.Get<TaskManager>().QueueWorkItem(new WaitCallback(RegisterNotifierService), null);
        }
        
        /// <summary>
        /// This method opens the API service host through which
        /// other processes can contact this application.
        /// Since opening the named pipe endpoint may fail at first,
        /// this method runs in a separate thread and retries
        /// several times after some time.
        /// </summary>
        /// <param name="StateMachine">the input argument inherited</param>
        private void RegisterNotifierService(object StateMachine)
        {
            // Up to 5 attempts, 1 second apart. If all of them fail, no pipe endpoint is listening
            // and the field holds the last unopened host.
            for (int attempts = 0; attempts < 5; attempts++)
            {
                try
                {
                    // A new host is built on each attempt because a host that failed to open
                    // cannot be opened again.
                    m_ApiServiceHost = new ServiceHost(
                         typeof(PokerClientApiService),
                         new Uri("net.pipe://localhost/PokerClient"));
                    
                    m_ApiServiceHost.AddServiceEndpoint(
                        typeof(RenvaTecClientApi),
                        new NetNamedPipeBinding(),
                        string.Empty);

                    m_ApiServiceHost.Open();
                }
                catch (Exception e)
                {
                    // Attempts are counted from 0 in this message.
                    Log.Warning(string.Format("Attempt {0}.  Error: {1}", attempts, e.Message), null);
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Starts the notifier (PokerNotifier.exe in the installation folder, with this skin) when
        /// the user wants it started with the client and none runs; where it is not installed,
        /// tells the user so.
        /// </summary>
        private void StartNotifier()
        {
            if (!ServiceLocator.Get<GameOptionsManager>().Default.User.StartNotifierOnStartup
                || System.Diagnostics.Process.GetProcessesByName("PokerNotifier").Length > 0)
            {
                return;
            }

            string exe = System.IO.Path.Combine(FileFolderUtil.GetInstallationDirectory(), "PokerNotifier.exe");
            if (!System.IO.File.Exists(exe))
            {
                MessageBox.Show(Translations.NotifierErrorMessage_NotInstalled);
                return;
            }

            System.Diagnostics.Process.Start(exe, "SkinId=" + this.SkinId);
        }

        /// <summary>
        /// This method initializes the skins and skin related properties.
        /// </summary>
        /// <param name="bCreateMainWindow">flag indicating if the main window should be created inmmediately</param>
        protected override void InitSkin(bool bCreateMainWindow)
        {
            base.InitSkin(bCreateMainWindow);

            //Register the notification manager
            ServiceLocator.Register<IUserNotificationService>(new PokerClient.Services.UserNotificationService());

            //Register the notifier service
            ServiceLocator.Register<NotifierService>(new TORRILOR.Service.NotifierService());
            
            // The language starts as the stored preference. A positive command-line LCID overrides
            // it, an empty result falls back to the skin default, and after that to the current
            // thread culture.
            GameOptionsManager goManager = ServiceLocator.Get<GameOptionsManager>();

            string preferredLanguage = goManager.Default.General.PreferredLanguage;
            string language = preferredLanguage;

            int languageLCID = -1;
            // The keys are tried in this order with case-sensitive matches, and the first one
            // present wins. A non-numeric, overflowing or non-string value is logged and leaves
            // the LCID at -1, which keeps the preference.
            try
            {
                if (TORRILORApplication.Current.Arguments.ContainsKey("Language"))
                {
                    languageLCID = int.Parse((string)TORRILORApplication.Current.Arguments["Language"]);
                }
                else if (TORRILORApplication.Current.Arguments.ContainsKey("language"))
                {
                    languageLCID = int.Parse((string)TORRILORApplication.Current.Arguments["language"]);
                }
                else if (TORRILORApplication.Current.Arguments.ContainsKey("Lang"))
                {
                    languageLCID = int.Parse((string)TORRILORApplication.Current.Arguments["Lang"]);
                }
                else if (TORRILORApplication.Current.Arguments.ContainsKey("lang"))
                {
                    languageLCID = int.Parse((string)TORRILORApplication.Current.Arguments["lang"]);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, null, null);
            }

            // Zero and negative values mean no command-line language.
            if (languageLCID > 0)
            {
                var culture = new System.Globalization.CultureInfo(languageLCID);

                // Chinese cultures map to the neutral names zh-CHS and zh-CHT; for example, LCID
                // 2052 gives "zh-CN", which becomes "zh-CHS". Any other culture is used by name,
                // so 1033 gives "en-US".
                switch (culture.Name)
                {
                    case "zh-cn":
                    case "zh-CN":
                    case "zh-chs":
                        language = "zh-CHS";
                        break;
                    case "zh-tw":
                    case "zh-TW":
                    case "zh-cht":
                        language = "zh-CHT";
                        break;
                    default:
                        language = culture.Name;
                        break;
                }
            }

            if (string.IsNullOrEmpty(language))
            {
                language = Skin.Current.DefaultLanguage;
            }

            // The time format is filled from the skin only while it is unset. This is independent
            // of the language choice.
            if (goManager.Default.General.TimeFormat == TimeFormat.none)
            {
                goManager.Default.General.TimeFormat = Skin.Current.DefaultTimeFormat;
            }

            if (string.IsNullOrEmpty(language))
            {
                language = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            }

            LocalizationManager localization = ServiceLocator.Get<LocalizationManager>();
            localization.Language = language;

            // The comparison uses the value read back from the localization manager, so a language
            // taken from the command line is saved as the new preference.
            if (!localization.Language.Equals(preferredLanguage))
            {
                // Update the language in the preferences only if the selected language is different from the one in the preferences.
                goManager.Default.General.PreferredLanguage = localization.Language;
            }

            // Once the language is set: its message (not installed) is in the user's language.
            this.StartNotifier();

            // Apply graphics setting.
            GraphicsOptions options = ServiceLocator.Get<GameOptionsManager>().Default.Graphics;
            // Ultimate honours every option, High forces Card and Other off, and Low turns
            // everything off. Any other quality leaves the animation settings unchanged.
            switch (TORRILORApplication.Current.GraphicsQuality)
            {
                case GraphicsQuality.Ultimate:
                    AnimationHelper.SetAnimationsEnabled("Button", options.EnableButtonAnimations);
                    AnimationHelper.SetAnimationsEnabled("Card", options.EnableCardAnimations);
                    AnimationHelper.SetAnimationsEnabled("Chip", options.EnableChipAnimations);
                    AnimationHelper.SetAnimationsEnabled("GoldCard", options.EnableGoldCardAnimations);
                    AnimationHelper.SetAnimationsEnabled("Other", options.EnableOtherAnimations);
                    break;

                case GraphicsQuality.High:
                    AnimationHelper.SetAnimationsEnabled("Button", options.EnableButtonAnimations);
                    AnimationHelper.SetAnimationsEnabled("Card", false);
                    AnimationHelper.SetAnimationsEnabled("Chip", options.EnableChipAnimations);
                    AnimationHelper.SetAnimationsEnabled("GoldCard", options.EnableGoldCardAnimations);
                    AnimationHelper.SetAnimationsEnabled("Other", false);
                    break;

                case GraphicsQuality.Low:
                    AnimationHelper.SetAnimationsEnabled("Button", false);
                    AnimationHelper.SetAnimationsEnabled("Card", false);
                    AnimationHelper.SetAnimationsEnabled("Chip", false);
                    AnimationHelper.SetAnimationsEnabled("GoldCard", false);
                    AnimationHelper.SetAnimationsEnabled("Other", false);
                    break;
            }
        }

        /// <summary>
        /// Opens the main window once the launch-page check, which reads the loaded skin, lets the
        /// start go on.
        /// </summary>
        protected override void CreateMainWindow()
        {
            if (this.CheckLaunchPageLogin())
            {
                base.CreateMainWindow();
            }
        }

        /// <summary>
        /// Raised when adding new theme locators to the theme manager
        /// </summary>
        protected override void OnAddThemeLocators()
        {
            base.OnAddThemeLocators();

            ThemeManager.AddLocator(new PokerClient.Util.EmbeddedThemesLocator());
            ThemeManager.AddLocator(ServiceLocator.Get<CustomThemesManager>());
        }

        /// <summary>
        /// This method is to check if the currently started
        /// application is a skinned launcher
        /// </summary>
        /// <returns>flag with the test results</returns>
        private bool CheckLaunchPageLogin()
        {
            // Skins without a launch page need no credentials.
            if (!Skin.Current.HasProperty("URL_LaunchPage"))
            {
                return true;
            }

            bool found = false;
            
            m_LaunchPageLoginUser = string.Empty;
            m_LaunchPageLoginPassword = string.Empty;

            // The credentials are read from the argument entry that comes right after "/login" in
            // enumeration order. The user name is the text between the first ':' before the first
            // '/', and the password is everything after that '/'. For example, "abc:user/pass"
            // gives user "user" and password "pass". Without a ':', the user name starts at the
            // beginning.
            IEnumerator enums = base.Arguments.GetEnumerator();
            enums.Reset();
            while (enums.MoveNext())
            {
                if (enums.Current is KeyValuePair<string, object>)
                {
                    if (((KeyValuePair<string, object>)enums.Current).Key.Equals("/login"))
                    {
                        // "/login" counts as found even if no entry follows it; the credentials
                        // then stay empty.
                        found = true;

                        if (enums.MoveNext() && enums.Current is KeyValuePair<String, object>)
                        {
                            string loginToSplit = ((KeyValuePair<string, object>)enums.Current).Key;
                            int slash = loginToSplit.IndexOf("/");
                            if (slash < 0)
                            {
                                slash = loginToSplit.Length;
                            }

                            int colon = loginToSplit.IndexOf(":", 0, slash);

                            m_LaunchPageLoginUser = loginToSplit.Substring(
                                colon + 1,
                                slash - 1 - colon);

                            m_LaunchPageLoginPassword = slash < loginToSplit.Length
                                ? loginToSplit.Substring(slash + 1)
                                : string.Empty;
                            break;
                        }
                    }
                }
            }

            enums.Reset();
            enums = null;

            // Without "/login", the launch page is shown and shutdown is requested asynchronously.
            // Returning false stops initialisation.
            if (!found)
            {
                var launchPage = Skin.Current.GetValue("URL_LaunchPage", null) as WebLink;
                if (launchPage != null)
                {
                    launchPage.Display();
                }

                Log.Info("URL_LaunchPage exists and credentials not provided. The application will shutdown", null);

                EventHelper.RaiseAsync(new UIAction(() => this.RequestClientShutdown()));

                return false;
            }

            return true;
        }
    }
}
