using System.Collections.Generic;

using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Finds themes (the skin's own and those of the added locators) and loads their definitions.
    /// </summary>
    public static class ThemeManager
    {
        static readonly object s_Sync = new object();
        static readonly List<IThemeLocator> s_Locators = new List<IThemeLocator>();
        static readonly Dictionary<string, ThemeDefinition> s_Loaded = new Dictionary<string, ThemeDefinition>(System.StringComparer.OrdinalIgnoreCase);
        static readonly ThemeContext s_DefaultContext = new ThemeContext("Default");

        /// <summary>
        /// Adds a source of theme headers; AllThemes asks it on every call.
        /// </summary>
        public static void AddLocator(IThemeLocator locator)
        {
            DebugUtil.AssertNotNull(locator);
            lock (s_Sync)
            {
                if (locator != null && !s_Locators.Contains(locator))
                {
                    s_Locators.Add(locator);
                }
            }
        }

        /// <summary>
        /// The skin's themes followed by those of each locator, in the order the locators were added.
        /// </summary>
        public static List<ThemeHeader> AllThemes
        {
            get
            {
                List<ThemeHeader> result = new List<ThemeHeader>();
                if (Skin.Current != null && Skin.Current.Themes != null)
                {
                    result.AddRange(Skin.Current.Themes);
                }

                IThemeLocator[] locators;
                lock (s_Sync)
                {
                    locators = s_Locators.ToArray();
                }
                foreach (IThemeLocator locator in locators)
                {
                    List<ThemeHeader> found = locator.GetAll();
                    if (found != null)
                    {
                        result.AddRange(found);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The first theme whose identifier matches (ignoring case), or null.
        /// </summary>
        public static ThemeHeader FindByIdentifier(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                return null;
            }
            return AllThemes.Find(h => h != null && identifier.MatchText(h.Identifier));
        }

        /// <summary>
        /// The first theme whose name matches (ignoring case), or null.
        /// </summary>
        public static ThemeHeader FindByName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            return AllThemes.Find(h => h != null && name.MatchText(h.Name));
        }

        /// <summary>
        /// The context used where a view has none of its own; it shows the skin's default theme.
        /// </summary>
        public static ThemeContext DefaultThemeContext
        {
            get
            {
                if (s_DefaultContext.Theme == null && Skin.Current != null)
                {
                    s_DefaultContext.Theme = Load(FindByName(Skin.Current.DefaultTheme));
                }
                return s_DefaultContext;
            }
        }

        /// <summary>
        /// Loads the theme the header describes: its own definition asset (the identifier), or for a
        /// custom theme the skin's default theme, with the header's overrides applied. Each call
        /// returns a new copy; null when no definition is found.
        /// </summary>
        public static ThemeDefinition Load(ThemeHeader header)
        {
            if (header == null)
            {
                return null;
            }

            ThemeDefinition source = LoadDefinition(header.Identifier);
            if (source == null && Skin.Current != null)
            {
                ThemeHeader fallback = FindByName(Skin.Current.DefaultTheme);
                if (fallback != null && !ReferenceEquals(fallback, header))
                {
                    source = LoadDefinition(fallback.Identifier);
                }
            }
            if (source == null)
            {
                Log.Warning("No theme definition for [" + header.Identifier + "] " + header.Name);
                return null;
            }

            ThemeDefinition theme = (ThemeDefinition)source.Clone();
            theme.Header = header;
            if (string.IsNullOrEmpty(theme.Name))
            {
                theme.Name = header.Name;
            }
            if (header.PropertyOverrides != null)
            {
                foreach (ThemePropertySetter setter in header.PropertyOverrides)
                {
                    if (setter != null && !string.IsNullOrEmpty(setter.Name))
                    {
                        theme.SetValue(setter.Name, setter.Value);
                    }
                }
            }
            theme.FixPropertyOwners();
            theme.DirtyFlag = false;
            return theme;
        }

        /// <summary>
        /// The definition read from the XAML asset of that id, read once and kept.
        /// </summary>
        static ThemeDefinition LoadDefinition(string assetId)
        {
            if (string.IsNullOrEmpty(assetId))
            {
                return null;
            }

            lock (s_Sync)
            {
                ThemeDefinition theme;
                if (s_Loaded.TryGetValue(assetId, out theme))
                {
                    return theme;
                }

                AssetManager assets = ServiceLocator.Get<AssetManager>();
                XamlAsset asset = assets == null ? null : assets.GetAsset(assetId, CacheOptions.Always, CacheTimeToLive.Forever) as XamlAsset;
                theme = asset == null ? null : asset.GetInstance<ThemeDefinition>(false);
                if (theme != null)
                {
                    theme.FixPropertyOwners();
                    s_Loaded[assetId] = theme;
                }
                return theme;
            }
        }
    }
}
