/*
 * Adapts the engine's application base to a WPF Application by mapping the WPF startup, exit and
 * unhandled-exception events onto Init, Shutdown and logging or crash reporting. During
 * initialisation it reads the render tier to tune default animation options and frame rates,
 * registers the WPF XAML and image loaders, builds the skin from the asset named by the subclass's
 * OnGetSkinAssetID, and creates the main window from MainWindowType. Skin change notifications run
 * OnSkinChanged, which merges the skin's resource dictionaries into the application resources.
 * Subclasses plug in services, asset providers and theme locators through the virtual hooks that
 * InitSkin calls in a fixed order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using TORRILOR;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Common;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Threading;
using TORRILOR.Util;
using CommonUI.AssetExtensions;
using CommonUI.Util;
using System.Windows.Media;
using TORRILOR.Lobby;
using System.IO;
using CommonUI.Debug;
using System.Windows.Media.Animation;
using CommonUI.AssetProviders;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace CommonUI
{
	/// <summary>
	/// TORRILORApplication base class for all WPF apps.
	/// </summary>
	public abstract class WPFApplication : TORRILORApplication, ICheckAccessHelper
	{
		//
		// Private data members.
		//
		private readonly Application m_WPFApp;
        private DebugWindow m_DbgWnd;
        /// <summary>
        /// Null unless crash reports were enabled in the constructor; ShowUnhandledException checks
        /// it before reporting.
        /// </summary>
        private readonly CrashReport m_CrashReport;
        
        /// <summary>
        /// Set by LoadApplicationIcon only when the icon asset is not an ImageAsset; for an
        /// ImageAsset only m_AppIconImageSource is filled.
        /// </summary>
        private Icon m_AppIcon;
        private ImageSource m_AppIconImageSource;

		/// <summary>
		/// Supplies the asset id InitSkin loads the skin from, after asset providers have been
		/// added.
		/// </summary>
		protected abstract string OnGetSkinAssetID();

		protected WPFApplication(string name, Type mainWindowType, Application wpfApp, bool enableCrashReports) : base(name)
		{
			m_WPFApp = wpfApp;
			MainWindowType = mainWindowType;

			// Subscribing in the constructor, before startup, lets skin changes raised during Init
			// reach OnSkinChanged.
			Skin.OnSkinChanged += new TORRILOR.Util.Action(OnSkinChanged);
			// Startup drives Init and Exit drives Shutdown, so construction itself starts no
			// engine initialisation.
			wpfApp.Startup += wpfApp_Startup;
			wpfApp.Exit += wpfApp_Exit;
			wpfApp.DispatcherUnhandledException += wpfApp_DispatcherUnhandledException;

            if (enableCrashReports)
            {
                m_CrashReport = new CrashReport();
            }
		}

        /// <summary>
        /// Looks up the Icons/Application asset: an ImageAsset becomes only an image source, any
        /// other asset is read as icon data, kept whole in m_AppIcon and reduced to a 32 by 32
        /// image source. A missing asset or any failure leaves the fields unchanged, and the
        /// failure is logged, so callers fall back to the packaged icon.
        /// </summary>
        private void LoadApplicationIcon()
        {
            try
            {
                AssetManager am = ServiceLocator.Get<AssetManager>();
                if (am != null)
                {
                    Asset iconAsset = am.GetAsset("Icons/Application");
                    if (iconAsset == null)
                    {
                        return;
                    }

                    Log.Info("Icon loaded: " + iconAsset.Record.ResolvedPath);

                    if (iconAsset is ImageAsset)
                    {
                        m_AppIconImageSource = AssetHelpers.ImageAssetToImageSource((ImageAsset)iconAsset);
                    }
                    else
                    {
                        m_AppIcon = new Icon(StreamUtil.Copy(iconAsset.Source));
                        // This Icon constructor picks the image in the icon data whose size is
                        // closest to 32 by 32 pixels.
                        Icon smallIcon = new Icon(m_AppIcon, 32, 32);
                        m_AppIconImageSource = IconUtilities.ToImageSource(smallIcon);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "failed to load icon");
            }
        }

        /// <summary>
        /// Reloads the asset on every read and falls back to the packaged app_icon.ico whenever
        /// m_AppIcon is unset, including when the icon asset was an ImageAsset.
        /// </summary>
        public virtual System.Drawing.Icon ApplicationIcon
        {
            get
            {
                LoadApplicationIcon();
                
                if (m_AppIcon != null)
                    return m_AppIcon;
                return new System.Drawing.Icon(Application.GetResourceStream(new Uri("pack://application:,,,/Resources/Icons/app_icon.ico", UriKind.RelativeOrAbsolute)).Stream);
            }
        }

        /// <summary>
        /// Same reload and fallback as ApplicationIcon, but usable for WPF window icons; the
        /// fallback is decoded immediately because of OnLoad caching.
        /// </summary>
        public ImageSource ApplicationIconImageSource
        {
            get
            {
                LoadApplicationIcon();

                if (m_AppIconImageSource != null)
                    return m_AppIconImageSource;

                return BitmapFrame.Create(new Uri("pack://application:,,,/Resources/Icons/app_icon.ico", UriKind.RelativeOrAbsolute), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);  
            }
        }

		/// <summary>
		/// Marks known cases as handled so the dispatcher keeps running: the ItemsControl and items
		/// source mismatch is logged, and lobby connection and login-required exceptions pass
		/// silently. The first check compares the exact type, so subclasses of
		/// InvalidOperationException fall through. Anything else is logged and reported but left
		/// unhandled, so WPF's default handling follows.
		/// </summary>
		void wpfApp_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
            if (e.Exception.GetType() == typeof(InvalidOperationException) && e.Exception.Message.Contains("An ItemsControl is inconsistent with its items source"))
            {
                Log.Error(e.Exception, "An ItemsControl is inconsistent with its items source", "ItemsControl");
                e.Handled = true;
                return;
            }
            else if (e.Exception is LobbyConnectionException)
            {
                e.Handled = true;
                return;
            }
            else if (e.Exception is LobbyLoginRequiredException)
            {
                e.Handled = true;
                return;
            }
			else
			{
				ShowUnhandledException(e.Exception);
			}
		}

		/// <summary>
		/// Puts a banner and the formatted exception into one log entry, then hands the log path
		/// and file log to the crash reporter when one exists.
		/// </summary>
		private void ShowUnhandledException(Exception e)
		{
			string msg = "\r\n===================================================================================================\r\n" +
						 "             An unhandled exception has occured, the program will now terminate.\r\n" +
						 "===================================================================================================\r\n\r\n";
			msg += ErrorFormatUtil.GetExceptionInfoString(e);
			msg += "\r\n\r\n\r\n";

			Log.Error(e, msg);

            if (m_CrashReport != null)
            {
                m_CrashReport.ReportUnhandledException(m_LogFilePath, e, m_FileLog);
            }            
		}

		void wpfApp_Startup(object sender, StartupEventArgs e)
		{
			// A second instance shuts itself down without calling Init.
			if (IsTORRILORApplicationAlreadyRunning)
			{
				Application.Current.Shutdown();
				return;
			}

			// Arguments are split on '=', so SkinId=Dark later lets InitSkin switch to that skin.
			NamedArgumentList commandLine = ParseCommandLine(e.Args);
			Init(commandLine);
		}

		void wpfApp_Exit(object sender, ExitEventArgs e)
		{
			Shutdown();
		}

		public override IntPtr MainWindowHandle
		{
			// WindowInteropHelper reports IntPtr.Zero until the main window's native window has
			// been created.
			get { return new WindowInteropHelper(m_WPFApp.MainWindow).Handle; }
		}

		/// <summary>
		/// Shuts down.
		/// </summary>
		public override void RequestClientShutdown()
		{	
			Log.Info("Shutting down...");

			// WPF shutdown is requested first; its Exit event later runs Shutdown through
			// wpfApp_Exit.
			m_WPFApp.Shutdown();
			base.RequestClientShutdown();
		}


		protected virtual void OnRegisterServices()
		{
		}

		protected virtual void OnAddAssetProviders(TORRILOR.Game.Assets.AssetManager assetMgr)
		{
			assetMgr.AddProvider(new EmbeddedResourceProvider(assetMgr));
		}

		protected virtual void OnAddThemeLocators()
		{
		}

		protected override void InitUISynchronizationContext()
		{
			ExtendedDispatcherSynchronizationContext synchronizationContext = new ExtendedDispatcherSynchronizationContext();
			UISynchronizationContext.Init(this, synchronizationContext);
        }

        protected override void InitGraphics()
        {
            DetectRenderCapability();
            base.InitGraphics();
        }

        protected override void InitWPFApp()
        {
            base.InitWPFApp();

            AssetFactory.Register(new WPFXamlLoader());
            AssetFactory.Register(new WPFImageLoader());
        }

		/// <summary>
		/// WPF keeps the rendering tier in the high word of RenderCapability.Tier, so 0x00020000
		/// shifted by 16 gives tier 2. The two OverrideMetadata calls may run only once per type in
		/// a process, because WPF rejects a second override for the same type.
		/// </summary>
		protected virtual void DetectRenderCapability()
		{
			int tier = RenderCapability.Tier >> 16;
			int desiredFrameRate = 15;

			Log.Info("RenderCapability: Tier = " + tier);

            GameOptionsManager opts = ServiceLocator.Get<GameOptionsManager>();

			GraphicsTier = tier;
			// Tiers 0 and 1 switch off all five animation defaults and drop animations to 10
			// frames per second; tier 2 and above keep the options and 15 frames per second.
			switch (tier)
			{
				case 0:
				case 1:
                    opts.Default.Graphics.EnableButtonAnimations = false;
                    opts.Default.Graphics.EnableCardAnimations = false;
                    opts.Default.Graphics.EnableChipAnimations = false;
                    opts.Default.Graphics.EnableGoldCardAnimations = false;
                    opts.Default.Graphics.EnableOtherAnimations = false;
					desiredFrameRate = 10;
					break;
				case 2:
					break;
                default:
                    break;
			}

			// tell animations to run at that tier's requested frame rate
			Timeline.DesiredFrameRateProperty.OverrideMetadata(
				typeof(Timeline),
				new FrameworkPropertyMetadata { DefaultValue = desiredFrameRate }
			);
			Timeline.DesiredFrameRateProperty.OverrideMetadata(
				typeof(Storyboard),
				new FrameworkPropertyMetadata { DefaultValue = desiredFrameRate }
			);
		}

        /// <summary>
        /// The window is created, shown, then minimised and moved to the top-left corner of the
        /// screen.
        /// </summary>
        protected virtual void ShowDebugWindow()
        {
            m_DbgWnd = new DebugWindow();
            m_DbgWnd.Show();
            m_DbgWnd.WindowState = WindowState.Minimized;
            m_DbgWnd.Left = 0;
            m_DbgWnd.Top = 0;
        }

        /// <summary>
        /// Order matters: the SkinId argument may switch the skin before services are registered,
        /// and asset providers must be added before the skin asset is fetched by the subclass's id.
        /// The loaded skin's asset list then becomes the asset id table, and the translator is
        /// registered last.
        /// </summary>
        protected override void InitSkin(bool bCreateMainWindow)
        {
			// If we are using a skinned TORRILOR app, load the desired skin at app startup
			SkinnedWPFApplication skinnedTorrilorApp = Current as SkinnedWPFApplication;
			// The empty default means that without the argument the skin chosen in the
			// SkinnedWPFApplication constructor stays.
			string skinId = (string)Current.Arguments.Get("SkinId", string.Empty);
			if ((skinnedTorrilorApp != null) && !string.IsNullOrEmpty(skinId))
			{
				skinnedTorrilorApp.LoadSkin(skinId);
			}

			// Register any new services
			OnRegisterServices();

			AssetManager assetMgr = ServiceLocator.Get<AssetManager>();
			OnAddAssetProviders(assetMgr);
			OnAddThemeLocators();

			string skinAssetUri = OnGetSkinAssetID();
			// Cached for good, so later lookups of the same id reuse this asset.
			BinaryAsset skinAsset = assetMgr.GetAsset(skinAssetUri, CacheOptions.Always, CacheTimeToLive.Forever) as BinaryAsset;
			if (skinAsset == null)
			{
				MessageBox.Show("Failed to locate skin file: " + skinAssetUri);
			}
            Skin.Current = Skin.Load(skinAsset);
            // The skin's asset list (the translations among them) is the table asset ids resolve in.
            assetMgr.AssignAssetIDTable(Skin.Current.Assets);

			// Register the language translator
            LocalizationManager translationManager = ServiceLocator.Get<LocalizationManager>();
            translationManager.Register(new DefaultTranslator("TranslationsXML"));
            Log.Info("Supported Langs: " + StringUtil.PrintArray(translationManager.SupportedLanguages));
		}

		protected override void CreateMainWindow()
		{
			base.CreateMainWindow();

			// MainWindowType must be a Window type with a public parameterless constructor for
			// this cast and Show to succeed.
			Application.Current.MainWindow = Activator.CreateInstance(TORRILORApplication.Current.MainWindowType) as Window;
			Application.Current.MainWindow.Show();
		}

		/// <summary>
		/// BeginInit and EndInit batch all merges into one update of the application resources.
		/// Includes that are missing or not XAML are skipped, and a failing include is logged
		/// without stopping the rest.
		/// </summary>
		protected virtual void OnSkinChanged()
		{
			AssetManager assetMgr = ServiceLocator.Get<AssetManager>();

			Application.Current.Resources.BeginInit();
            foreach (DictionaryInclude di in Skin.Current.DictionaryIncludes)
			{
				try
				{
					XamlAsset xamlDictAsset = assetMgr.GetAsset(di.AssetID, CacheOptions.Always, CacheTimeToLive.Forever) as XamlAsset;
					if (xamlDictAsset == null)
						continue;

					ResourceDictionary rd = xamlDictAsset.GetInstance<ResourceDictionary>(false);
					Application.Current.Resources.MergedDictionaries.Add(rd);
				}
				catch (Exception ex)
				{
					Log.Error(ex, null);
				}
			}
			Application.Current.Resources.EndInit();
		}

        /// <summary>
        /// Rebuilds each include's dictionary: the instance recorded in di.Tag is removed when
        /// found past position 0, the new instance is appended and stored in Tag for the next
        /// reload, and the text settings are applied again at the end.
        /// </summary>
        public void ReloadFontDictionaries()
        {
			AssetManager assetMgr = ServiceLocator.Get<AssetManager>();

            foreach (DictionaryInclude di in Skin.Current.DictionaryIncludes)
            {
                XamlAsset xamlDictAsset = assetMgr.GetAsset(di.AssetID, CacheOptions.Always, CacheTimeToLive.Forever) as XamlAsset;
                if (xamlDictAsset == null)
                    continue;
                ResourceDictionary rd = xamlDictAsset.GetInstance<ResourceDictionary>(false);
                int index = Application.Current.Resources.MergedDictionaries.IndexOf(di.Tag as ResourceDictionary);
                if(index > 0)
                    Application.Current.Resources.MergedDictionaries.RemoveAt(index);
                Application.Current.Resources.MergedDictionaries.Add(rd);
                di.Tag = rd;
            }

            SkinHelper.ApplyAllTextSettings();
        }

		public static void InitDesignTime()
		{
		}

		public static NamedArgumentList ParseCommandLine(string[] args)
		{
			NamedArgumentList list = new NamedArgumentList(StringUtil.BuildKeyValuePairDictionary(args, '='));
			return list;
		}

		#region ICheckAccessHelper Members

		/// <summary>
		/// Objects that are not DispatcherObjects have no owning thread and count as accessible;
		/// the rest ask their own dispatcher whether the calling thread owns it.
		/// </summary>
		public bool CheckAccess(object target)
		{
			System.Windows.Threading.DispatcherObject uiobj = target as System.Windows.Threading.DispatcherObject;
			return (uiobj == null ? true : uiobj.Dispatcher.CheckAccess());
		}

		#endregion
	}
}
