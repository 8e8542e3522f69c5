/*
 * Extends the WPF application base with skin assemblies found on disk. The constructor scans the
 * assembly directory for Skin.*.dll files, loads the preview, generic, quick-launch and base ones
 * at once, and keeps the rest as selectable skins. LoadSkin loads the first stored skin whose name
 * part matches the requested id, or the default id "Cake" when none is given, falls back to the
 * first stored skin if nothing matched, and records the chosen id in SkinId. GetSkinUri turns that
 * id into the pack URI the base class fetches the skin asset from.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using TORRILOR;
using TORRILOR.Util;
using CommonUI.Util;
using CommonUI.Service;
using TORRILOR.Service;

namespace CommonUI
{
	public class SkinnedWPFApplication : WPFApplication
	{
		private readonly bool m_UseCapitalFileNames;
		private readonly List<string> m_SkinAssemblies = new List<string>();

        public SkinnedWPFApplication(string name, Type mainWindowType, System.Windows.Application wpfApp, bool enableCrashReports)
            : base(name, mainWindowType, wpfApp, enableCrashReports)
		{
            string[] filesToLoad = System.IO.Directory.GetFiles(FileFolderUtil.AssemblyDirectory, "Skin.*.dll");
            // The casing of the first file found decides whether names are handled as upper case
            // (SKIN.X.DLL) or mixed case (Skin.X.dll) for this object's lifetime.
            if (filesToLoad[0].Contains("SKIN."))
            {
                m_UseCapitalFileNames = true;
            }
            foreach (string file in filesToLoad)
            {
                // A support assembly matches one of the four listed middle parts, either in upper
                // case when the flag is set or in mixed case whatever the flag; those load now,
                // everything else waits for LoadSkin.
                if ((m_UseCapitalFileNames && (file.Contains(".PREVIEW.") || file.Contains(".GENERIC.") || file.Contains(".QUICKLAUNCH.") || file.Contains(".BASE.")))
                    || (file.Contains(".Preview.") || file.Contains(".Generic.") || file.Contains(".QuickLaunch.") || file.Contains(".Base."))
                    )
                {
					if (!AssemblyLoader.Load(file, true, true))
                    {
                        Log.Error(("Error loading assembly: " + file));
                    }
                }
                else
                {
					m_SkinAssemblies.Add(file);
				}
            }

			// Null selects the default skin id, so a skin is already loaded before InitSkin
			// applies any SkinId argument.
			LoadSkin(null);
		}

		public IEnumerable<string> AvailableSkinAssemblies
		{
			get { return m_SkinAssemblies; }
		}

		public bool LoadSkin(string skinId)
		{
			if (string.IsNullOrEmpty(skinId))
			{
				LoadSkinAssemblyMatching("Cake");
			}
			else
			{
				LoadSkinAssemblyMatching(skinId);
			}

			// When SkinId is still null, a null id makes LoadSkinAssemblyMatching take the first
			// stored assembly; with no stored assemblies SkinId stays null and false is returned.
			if (SkinId == null) LoadSkinAssemblyMatching(null);

			return SkinId != null;
		}

		private void LoadSkinAssemblyMatching(string skinId)
		{
			foreach (string skinAssembly in m_SkinAssemblies)
			{
                string skinPart = GetSkinPartOf(skinAssembly);
				if (string.IsNullOrEmpty(skinId) || string.Equals(skinPart, skinId, StringComparison.InvariantCultureIgnoreCase))
				{
					AssemblyLoader.Load(skinAssembly, true, true);
                    SkinId = skinPart;
                    return;
				}
			}
		}

        /// <summary>
        /// Example: C:\app\Skin.Dark.dll gives Dark. A path containing SKIN. switches to the
        /// upper-case markers, so SKIN.DARK.DLL gives DARK.
        /// </summary>
        public static string GetSkinPartOf(string path)
        {
            string fileName = System.IO.Path.GetFileName(path);

            if (path.Contains("SKIN."))
            {
                return TORRILOR.Util.StringUtil.LeftOf(TORRILOR.Util.StringUtil.RightOf(fileName, "SKIN.", false), ".DLL", true);
            }
            else
            {
                return TORRILOR.Util.StringUtil.LeftOf(TORRILOR.Util.StringUtil.RightOf(fileName, "Skin.", false), ".dll", true);
            }

        }

		protected override string OnGetSkinAssetID()
		{
			return GetSkinUri();
		}

        protected virtual string GetSkinUri()
        {
            if (m_UseCapitalFileNames)
            {
                if (!string.IsNullOrEmpty(SkinId) && SkinId.Contains("GENERIC"))
                {
                    return string.Format("pack://application:,,,/SKIN.{0};component/Skin.Generic.xaml", SkinId);
                }
                return string.Format("pack://application:,,,/SKIN.{0};component/skin.xaml", SkinId);
            }
            return string.Format("pack://application:,,,/Skin.{0};component/skin.xaml", SkinId);
        }

		protected override void OnRegisterServices()
		{
			base.OnRegisterServices();

			// Register additional services specific for this game type.
			ServiceLocator.Register(new WindowLayoutService());
            ServiceLocator.Register(new DataGridViewColumnService());
            ServiceLocator.Register(new SilverlightStorageMachineIdService());
            ServiceLocator.Register(new GoogleAnalyticsDataService());
		}
	}
}
