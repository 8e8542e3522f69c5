using System;
using System.Reflection;
using System.Threading;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Loaders;
using TORRILOR.Game.Audio;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Controllers;
using TORRILOR.Game.Poker.Controllers.Fake;
using TORRILOR.Game.Poker.Headers;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Net;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.Util.Logging;
using TORRILOR.Util.Patterns;

namespace TORRILOR
{
	/// <summary>
	/// The application: holds its start arguments and settings, and runs its start in order
	/// (arguments, log, UI synchronization, graphics, WPF, skin, main window) and its shutdown.
	/// Programs derive from it (CommonUI's WPFApplication) and override the steps.
	/// </summary>
	public abstract class TORRILORApplication
	{
		private static TORRILORApplication s_Current;

		/// <summary>
		/// The file the log is written to, set by Init.
		/// </summary>
		protected string m_LogFilePath;

		/// <summary>
		/// The logger that writes the default channel to <see cref="m_LogFilePath"/>.
		/// </summary>
		protected FileLogger m_FileLog;

		private readonly string m_Name;
		private NamedArgumentList m_Arguments = NamedArgumentList.Empty;
		private Mutex m_InstanceMutex;
		private int m_ShutdownDone;
		private static int s_GamesRegistered;

		/// <summary>
		/// Creates the application and makes it <see cref="Current"/>.
		/// </summary>
		/// <param name="name">The application's name (its executable's).</param>
		protected TORRILORApplication(string name)
		{
			m_Name = name;
			Environment = TORRILOREnvironment.Production;
			Platform = TORRILORPlatform.Desktop;
			s_Current = this;
		}

		/// <summary>
		/// The running application.
		/// </summary>
		public static TORRILORApplication Current
		{
			get { return s_Current; }
		}

		/// <summary>
		/// The application's name.
		/// </summary>
		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// The start arguments (key=value pairs).
		/// </summary>
		public NamedArgumentList Arguments
		{
			get { return m_Arguments; }
		}

		/// <summary>
		/// The environment the application runs against; the "Environment" argument chooses it.
		/// </summary>
		public TORRILOREnvironment Environment { get; protected set; }

		/// <summary>
		/// The platform the application runs on.
		/// </summary>
		public TORRILORPlatform Platform { get; protected set; }

		/// <summary>
		/// The id of the skin in use.
		/// </summary>
		public string SkinId { get; protected set; }

		/// <summary>
		/// The type of the window <see cref="CreateMainWindow"/> opens.
		/// </summary>
		public Type MainWindowType { get; protected set; }

		/// <summary>
		/// The handle of the main window; none here.
		/// </summary>
		public virtual IntPtr MainWindowHandle
		{
			get { return IntPtr.Zero; }
		}

		/// <summary>
		/// The rendering tier (0, 1 or 2) the graphics step detected.
		/// </summary>
		public int GraphicsTier { get; protected set; }

		/// <summary>
		/// The quality the hardware supports, from <see cref="GraphicsTier"/>.
		/// </summary>
		public GraphicsQuality RecommendedGraphicsQuality
		{
			get
			{
				switch (GraphicsTier)
				{
					case 0:
						return GraphicsQuality.Low;
					case 1:
						return GraphicsQuality.Medium;
					default:
						return GraphicsQuality.High;
				}
			}
		}

		/// <summary>
		/// The quality the application runs with: the "GraphicsQuality" argument, else the saved one, else the recommended one.
		/// </summary>
		public GraphicsQuality GraphicsQuality { get; protected set; }

		/// <summary>
		/// The update information the client read at its start (<see cref="LoadClientInfoUpdates"/>).
		/// </summary>
		public ClientUpdateInfo UpdateInformation { get; protected set; }

		/// <summary>
		/// The lobby servers to connect to: the update information's ClientServiceURLS, or a choice made since.
		/// </summary>
		public HostAndPort[] LobbyHostList { get; set; }

		/// <summary>
		/// Reads the update information from its address (the "URL_Update" argument, else the skin's
		/// URL_Update) into <see cref="UpdateInformation"/> and <see cref="LobbyHostList"/>.
		/// </summary>
		public static void LoadClientInfoUpdates()
		{
			TORRILORApplication app = Current;
			string property = "URL_" + SkinUrlPropertyNames.Update;
			string address = app.Arguments.Get(property, Convert.ToString(Skin.Current.GetValue(property, null)));
			ClientUpdateInfo info = new ClientUpdateInfo(DownloadUtil.DownloadToString(new Uri(address), true));
			app.UpdateInformation = info;
			app.LobbyHostList = info.ClientServiceHostAndPorts;
		}

		/// <summary>
		/// True when the application updates itself.
		/// </summary>
		public bool IsAutoUpdateEnabled { get; set; }

		/// <summary>
		/// The key the application's persistent storage is kept under: its name and skin.
		/// </summary>
		public string StorageKey
		{
			get { return string.IsNullOrEmpty(SkinId) ? m_Name : m_Name + "." + SkinId; }
		}

		/// <summary>
		/// The version of the program that is running.
		/// </summary>
		public string VersionDetails
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly() ?? typeof(TORRILORApplication).Assembly;
				return entry.GetName().Version.ToString();
			}
		}

		/// <summary>
		/// True when the "NonCXL" argument asks for connections that bypass the cloud relay.
		/// </summary>
		public bool IsNonCXLConnection
		{
			get { return ConvertUtil.ToBool(m_Arguments.Get("NonCXL", null), false); }
		}

		/// <summary>
		/// The file the log is written to.
		/// </summary>
		public string LogFilePath
		{
			get { return m_LogFilePath; }
		}

		/// <summary>
		/// True when another instance of this application runs on the machine.
		/// </summary>
		public bool IsTORRILORApplicationAlreadyRunning
		{
			get
			{
				if (m_InstanceMutex == null)
				{
					bool createdNew;
					m_InstanceMutex = new Mutex(true, "TORRILORApplication." + m_Name, out createdNew);
					if (!createdNew)
					{
						m_InstanceMutex.Dispose();
						m_InstanceMutex = null;
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// The service of type <typeparamref name="T"/>.
		/// </summary>
		public T GetService<T>() where T : class
		{
			return ServiceLocator.Get<T>();
		}

		/// <summary>
		/// Starts the application with its arguments.
		/// </summary>
		/// <param name="initParams">The start arguments.</param>
		public virtual void Init(NamedArgumentList initParams)
		{
			m_Arguments = initParams ?? NamedArgumentList.Empty;
			if (!ProcessInitParams(m_Arguments))
			{
				return;
			}

			InitLog();
			InitServices();
			InitUISynchronizationContext();
			InitGraphics();
			InitWPFApp();
			InitSkin(true);
			CreateMainWindow();
		}

		/// <summary>
		/// Reads the settings the arguments give; false stops the start.
		/// </summary>
		protected virtual bool ProcessInitParams(NamedArgumentList initParams)
		{
			Environment = EnumValueConverter<TORRILOREnvironment>.Instance.Convert(initParams.Get("Environment", null), Environment);
			return true;
		}

		/// <summary>
		/// Opens the log file: the "LogFile" argument, else the next numbered file of the application's
		/// name in the log folder (Name_Log0001.log, Name_Log0002.log...).
		/// </summary>
		protected virtual void InitLog()
		{
			m_LogFilePath = (string)m_Arguments.Get("LogFile", null) ?? FileFolderUtil.GetNextUniqueFileName(FileFolderUtil.GetLogFileDirectory(), m_Name, "_Log", ".log");
			m_FileLog = new FileLogger(m_LogFilePath);
			Log.Info(m_Name + " " + VersionDetails + " started, environment " + Environment);
		}

		/// <summary>
		/// Starts the core services that are created on demand but wait for their owner to
		/// initialize them: game options, tasks, assets, localization, currency conversion, audio and
		/// the sessions (with their keep-alive pings).
		/// </summary>
		protected virtual void InitServices()
		{
			ServiceLocator.Get<SessionManager>().Initialize();
			ServiceLocator.Get<SessionManager>().SetupKeepAlives(true);
			ServiceLocator.Get<GameOptionsManager>().Initialize();
			ServiceLocator.Get<TaskManager>().Initialize();
			ServiceLocator.Get<AssetManager>().Initialize();
			ServiceLocator.Get<LocalizationManager>().Initialize();
			ServiceLocator.Get<CurrencyConversionService>().Initialize();
			ServiceLocator.Get<AudioManager>().Initialize();
			RegisterGames();
		}

		/// <summary>
		/// Registers each game the code has with the game factory, with its zones and their
		/// controllers (the first controller of a zone is its default). Once per process: the
		/// factory is a service that outlives an application instance.
		/// </summary>
		private static void RegisterGames()
		{
			if (Interlocked.Exchange(ref s_GamesRegistered, 1) != 0)
			{
				return;
			}

			GameFactory factory = ServiceLocator.Get<GameFactory>();
			GameRecord ring = factory.Register(typeof(RingGameHeader), typeof(RingGamePokerGame));
			ring.RegisterController(ServerController.CONTROLLER_NAME, typeof(RingGameTableHeader), typeof(RingGameTableZone), typeof(ServerController));
			ring.RegisterController(ServerController.CONTROLLER_NAME, typeof(WaitListZoneHeader), typeof(RingGameTableZone), typeof(ServerController));

			GameRecord tournament = factory.Register(typeof(TournamentHeader), typeof(TournamentPokerGame));
			tournament.RegisterController(ServerController.CONTROLLER_NAME, typeof(TournamentTableHeader), typeof(TournamentTableZone), typeof(ServerController));
			tournament.RegisterController(TournamentLobbyController.CONTROLLER_NAME, typeof(TournamentLobbyHeader), typeof(TournamentLobbyZone), typeof(TournamentLobbyController));

			factory.Register(typeof(ReplayPokerGameHeader), typeof(PokerGame))
				.RegisterController(ReplayController.CONTROLLER_NAME, typeof(ReplayTableHeader), typeof(ReplayPokerTableZone), typeof(ReplayController));
			factory.Register(typeof(FakePokerGameHeader), typeof(PokerGame))
				.RegisterController(FakePokerGameController.CONTROLLER_NAME, typeof(FakeTableHeader), typeof(FakePokerTableZone), typeof(FakePokerGameController));
		}

		/// <summary>
		/// Sets up the synchronization context of the UI thread: here, with no UI, the starting
		/// thread's context (WPF applications give their dispatcher's).
		/// </summary>
		protected virtual void InitUISynchronizationContext()
		{
			UISynchronizationContext.Init(null, null);
		}

		/// <summary>
		/// Chooses the graphics quality.
		/// </summary>
		protected virtual void InitGraphics()
		{
			GraphicsQuality saved = ServiceLocator.Get<GameOptionsManager>().Default.Graphics.UserGraphicsQuality;
			GraphicsQuality = EnumValueConverter<GraphicsQuality>.Instance.Convert(m_Arguments.Get("GraphicsQuality", null), saved != GraphicsQuality.Unknown ? saved : RecommendedGraphicsQuality);
		}

		/// <summary>
		/// Sets up the WPF side of the application. Here: the asset loaders that need no WPF
		/// (binary, sound, Flash, packed images); WPF applications add their XAML and image loaders.
		/// </summary>
		protected virtual void InitWPFApp()
		{
			AssetFactory.Register(new BinaryLoader());
			AssetFactory.Register(new SoundLoader());
			AssetFactory.Register(new FlashLoader());
			AssetFactory.Register(new PackedImageLoader());
		}

		/// <summary>
		/// Loads the skin.
		/// </summary>
		/// <param name="bCreateMainWindow">True when the main window follows.</param>
		protected virtual void InitSkin(bool bCreateMainWindow)
		{
		}

		/// <summary>
		/// Opens the main window.
		/// </summary>
		protected virtual void CreateMainWindow()
		{
		}

		/// <summary>
		/// Asks the application to close.
		/// </summary>
		public virtual void RequestClientShutdown()
		{
			Shutdown();
		}

		/// <summary>
		/// Shuts the application down, once.
		/// </summary>
		public void Shutdown()
		{
			if (Interlocked.Exchange(ref m_ShutdownDone, 1) == 0)
			{
				PerformShutdown();
			}
		}

		/// <summary>
		/// The shutdown's work: writes the game options, closes the log file and frees the single-instance lock.
		/// </summary>
		protected virtual void PerformShutdown()
		{
			ServiceLocator.Get<GameOptionsManager>().Default.Flush();
			Log.Info(m_Name + " shut down");
			DisposableBase.SafeDispose(ref m_FileLog);
			if (m_InstanceMutex != null)
			{
				m_InstanceMutex.Dispose();
				m_InstanceMutex = null;
			}
		}
	}
}
