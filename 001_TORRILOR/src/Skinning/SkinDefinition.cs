/*
 * Holds one skin's settings and resolves its substitution properties by name, language,
 * environment and platform. FixProperties turns the loaded SkinProperty records into a
 * case-insensitive lookup of SkinPropertyEntry objects. That step must run before any HasProperty,
 * GetValue, SetValue, Merge or resolve call, because the lookup does not exist until then.
 * GetValue reads an entry and, for strings, expands "[$name]" markers through
 * ResolvePropertyValue. That method checks an override table first, then the built-in values, then
 * the lookup. Merge and OverrideProperties fold another skin's entries and assets into this one,
 * either filling gaps or replacing values, and the short overloads fill in the current language,
 * environment and platform.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using System.Collections;

using TORRILOR.Localization;
using TORRILOR.Game.Assets;
using TORRILOR.Util;
using TORRILOR.Service;

#endregion

namespace TORRILOR.Skinning
{
    /// <summary>
    /// Represents meta information (substituion parameter values) about a skin.
    /// </summary>
    [DebuggerDisplay("SkinDefinition {Name}")]
    public class SkinDefinition
    {
        string m_BasedOn;
        string m_Name;
        string m_AppTitle;
        string m_DeploymentAppName;
        string m_SiteID;
        string m_SkinID;
        string m_DefaultThemeName;
        string m_Website;
        string m_userTimeout;
        string m_tournyRegConnectFixed;
        string m_tournyRegConnectRandom;
        string m_isNativeMode;
        AssetRecordCollection m_AssetMap;
        List<SkinProperty> m_Properties;
        /// <summary>
        /// Built only by FixProperties and keyed with OrdinalIgnoreCase, so "SiteName" and
        /// "sitename" reach the same entry; each entry holds values per language, environment and
        /// platform.
        /// </summary>
        Dictionary<string, SkinPropertyEntry> m_KeyedProperties;
        List<DictionaryInclude> m_Dictionaries;
        List<Theme.ThemeHeader> m_FixedThemes;
        List<SkinValidationRule> m_ValidationItems;
        readonly LocalizationManager m_LocalizationManager;
        List<DelayLoadedAssembly> m_DelayLoadedAssemblys;

        List<RedirectIndex> m_RedirectIndexs;

        /// <summary>
        /// Cache behind CurrentLanguage, rebuilt only when the localization manager reports a
        /// different code.
        /// </summary>
        SkinLanguage m_LastLanguage;

        public SkinDefinition()
        {
            m_BasedOn = string.Empty;
            m_Name = string.Empty;
            m_AppTitle = string.Empty;
            m_DeploymentAppName = string.Empty;
            m_SiteID = string.Empty;
            m_SkinID = string.Empty;
            m_Website = string.Empty;
            m_DefaultThemeName = String.Empty;
            // Starting from SkinLanguage.Empty means the first CurrentLanguage read finds a
            // mismatch and builds a language from the manager's code.
            m_LastLanguage = SkinLanguage.Empty;

            m_userTimeout = string.Empty;

            m_tournyRegConnectFixed = string.Empty;
            m_tournyRegConnectRandom = string.Empty;
			
            DefaultLanguage = String.Empty;
            DefaultCurrency = TORRILOR.Game.Common.CurrencyConversionService.FromService.FallbackCurrency;
			
            FontSizeAdjustment = 1.0;

            IsNativeMode = false;
			UseGameConsoleDesign = false;
			m_Properties = new List<SkinProperty>();
            m_AssetMap = new AssetRecordCollection();
            m_Dictionaries = new List<DictionaryInclude>();
            m_FixedThemes = new List<Theme.ThemeHeader>();
            m_ValidationItems = new List<SkinValidationRule>();

            m_DelayLoadedAssemblys = new List<DelayLoadedAssembly>();
            
            m_RedirectIndexs = new List<RedirectIndex>();            

            // Fetched once here, so a LocalizationManager must already be registered with the
            // ServiceLocator when a skin is constructed; CurrentLanguage reads it on every call.
            m_LocalizationManager = ServiceLocator.Get<LocalizationManager>();
        }

        public string BasedOn
        {
            get { return m_BasedOn; }
            set { m_BasedOn = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string ApplicationTitle
        {
            get { return m_AppTitle; }
            set { m_AppTitle = value; }
        }

        public string DeploymentApplicationName
        {
            get { return m_DeploymentAppName; }
            set { m_DeploymentAppName = value; }
        }

        public string Website
        {
            get { return m_Website; }
            set { m_Website = value; }
        }

        public string SiteID
        {
            get { return m_SiteID; }
            set { m_SiteID = value; }
        }

        public string SkinID
        {
            get { return m_SkinID; }
            set { m_SkinID = value; }
        }

        public string UserTimeout
        {
            get { return m_userTimeout; }
            set { m_userTimeout = value; }
        }

        public string TournyRegConnectFixed
        {
            get { return m_tournyRegConnectFixed; }
            set { m_tournyRegConnectFixed = value; }
        }
        public string TournyRegConnectRandom
        {
            get { return m_tournyRegConnectRandom; }
            set { m_tournyRegConnectRandom = value; }
        }

        public String DefaultTheme
        {
            get { return m_DefaultThemeName; }
            set { m_DefaultThemeName = value; }
        }

		/// <summary>
		/// This is the language code to use if no language context is provided
        /// It is the default *selectable* language, not necessarily a built-in property value
		/// </summary>
        public String DefaultLanguage { get; set; }

        /// <summary>
        /// This is the default currency code to be use in this skin.
        /// </summary>
        public TORRILOR.Game.Common.CurrencyCode DefaultCurrency { get; set; }

		/// <summary>
		/// A skin can indicate its desired global font size is something other than 1.0
		/// </summary>
		public double FontSizeAdjustment { get; set; }
        
        /// <summary>
        /// Indicates if this is a native mode skin or a web embedded skin.
        /// </summary>
        public bool IsNativeMode { get; set; }

		/// <summary>
		/// Defines whether we should use a game console (Tivo) style design
		/// </summary>
		public bool UseGameConsoleDesign { get; set; }

        /// <summary>
        /// Gets or sets the default time format to display dates and times.
        /// </summary>
        public TORRILOR.Game.Common.TimeFormat DefaultTimeFormat { get; set; }

        /// <summary>
        /// Asks the localization manager for its code on every read and builds a new SkinLanguage
        /// only when that code differs from the cached one, so repeated lookups in the same
        /// language reuse one instance.
        /// </summary>
        SkinLanguage CurrentLanguage
        {
			get
			{
                string langCode = m_LocalizationManager.Language;

                try
                {
                    if (!m_LastLanguage.Code.MatchTextAndCase(langCode))
                    {
                        if (!string.IsNullOrEmpty(langCode))
                        {
                            m_LastLanguage = new SkinLanguage(langCode);
                        }
                        else
                        {
                            // An empty code keeps whatever language was cached before and only
                            // logs a warning.
                            Log.Warning("Language code [" + langCode + "] is an invalid culture.");
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning("Language code [" + langCode + "] is an invalid culture.");
                    Log.Error(e);
                    // After this fallback the cached code no longer matches the rejected one, so
                    // the next read with the same code tries to build it again.
                    m_LastLanguage = SkinLanguage.Default;
                }

				return m_LastLanguage;
			}
        }

        /// <exception cref="ArgumentNullException">if the assetId is null</exception>
        public bool HasAsset(string assetId)
        {
            return m_AssetMap.ContainsKey(assetId);
        }

        // note: for convenience as many call are in default order
        public bool HasProperty(string propertyName)
        {
            // True if the name has a lookup entry for any language, environment or platform, or if
            // it is a built-in with a non-empty value such as SITEID; Validate uses this form.
            return m_KeyedProperties.ContainsKey(propertyName) ||
                !String.IsNullOrEmpty(GetBuiltInProperty(propertyName));
        }

		/// <summary>
		/// Uses the current language and platform with the given environment.
		/// </summary>
		public bool HasProperty(string propertyName, TORRILOREnvironment env)
		{
			return this.HasProperty(propertyName, CurrentLanguage, env, TORRILORApplication.Current.Platform);
		}
		
		public bool HasProperty(string propertyName, SkinLanguage lang,
                                TORRILOREnvironment env, TORRILORPlatform platform)
        {
            DebugUtil.AssertNotNullOrEmpty(propertyName);
            DebugUtil.AssertNotNull(lang);
			
			// Requires a lookup entry for the name, and the built-in check only applies once an
			// entry exists, so a built-in without an entry returns false here, unlike the
			// one-argument overload. Merge relies on this per-slot answer to find gaps.
			return m_KeyedProperties.ContainsKey(propertyName) &&
					(m_KeyedProperties[propertyName].Get(lang, env, platform) != null ||
                    !String.IsNullOrEmpty(GetBuiltInProperty(propertyName)));
        }

        // note: for convenience as many call are in default order
		public void SetValue(String propertyName, object val)
		{
			this.SetValue(propertyName, TORRILORApplication.Current.Environment, val);
		}
        // note: for convenience as many call are test driving
        public void SetValue(String propertyName, TORRILOREnvironment env, object val)
        {
            SetValue(propertyName, CurrentLanguage, env, TORRILORApplication.Current.Platform, val);
        }

        public void SetValue(String propertyName, SkinLanguage lang,
                             TORRILOREnvironment env, TORRILORPlatform platform, object val)
        {
            DebugUtil.AssertNotNullOrEmpty(propertyName);
            DebugUtil.AssertNotNull(lang);

            // Unknown names get a fresh entry, so SetValue can add properties that never appeared
            // in the loaded list.
            if (!m_KeyedProperties.ContainsKey(propertyName))
            {
                m_KeyedProperties.Add(propertyName, new SkinPropertyEntry());
            }

            m_KeyedProperties[propertyName].Set(lang, env, platform, val);

            // mirror the default language into the default language entry
            // so any calls into this dictionary are covered
            if (DefaultLanguage.MatchText(lang.Code))
            {
                m_KeyedProperties[propertyName].Set(SkinLanguage.Default, env, platform, val);
            }
        }

        // note: for convenience as many call are in default order
        public object GetValue(string propertyName, object explicitDefault)
        {
            return this.GetValue(propertyName, TORRILORApplication.Current.Environment, explicitDefault);
        }
        // note: for convenience as many call are in default order
        public object GetValue(string propertyName, TORRILOREnvironment env, object defVal)
        {
            return GetValue(propertyName, CurrentLanguage, env, TORRILORApplication.Current.Platform, defVal);
        }

        /// <summary>
        /// defVal is used only when the name has no entry at all; if an entry exists, whatever it
        /// returns for this slot is used, even null.
        /// </summary>
        public object GetValue(String propertyName, SkinLanguage lang,
                               TORRILOREnvironment env, TORRILORPlatform platform, object defVal)
        {			
			object retVal = defVal;
			SkinPropertyEntry tmp = null;
			
			if (m_KeyedProperties.TryGetValue(propertyName, out tmp))
			{
				retVal = tmp.Get(lang, env, platform);
            // String values are expanded, so a stored "[$SITEID]/lobby" comes back with the site
            // ID in place. IResolvableSkinValue values are asked to resolve themselves.
            if (retVal is string)
                {
                    retVal = ResolvePropertyValue(retVal as string, lang, env, platform, null);
                }
            else if (retVal is IResolvableSkinValue)
                {
                    retVal = ((IResolvableSkinValue)retVal).Resolve();
				}
			}
            return retVal;
        }

		// note: for convenience as many call are in default order
		public T GetValue<T>(String propertyName, T defaultValue)
		{
            return GetValue<T>(propertyName, CurrentLanguage, TORRILORApplication.Current.Environment, TORRILORApplication.Current.Platform, defaultValue);
		}
		
		// note: for convenience as many call are in default order
		public T GetValue<T>(String propertyName, TORRILOREnvironment env, T defVal)
		{
            return GetValue<T>(propertyName, CurrentLanguage, env, TORRILORApplication.Current.Platform, defVal);			
		}
		
		/// <summary>
		/// Same lookup as the object overload, followed by a conversion to T; any exception,
		/// including a failed conversion, ends in defVal.
		/// </summary>
		public T GetValue<T>(String propertyName, SkinLanguage lang,
		                     TORRILOREnvironment env, TORRILORPlatform platform, T defVal)
		{
			object result = defVal;
			
			try
			{
				SkinPropertyEntry tmp = null;
				
				if (m_KeyedProperties.TryGetValue(propertyName, out tmp))
				{
					result = tmp.Get(lang, env, platform);
					if (result is string)
					{
						result = ResolvePropertyValue(result as string, lang, env, platform, null);
					}
                    else if (result is IResolvableSkinValue)
                    {
                        result = ((IResolvableSkinValue)result).Resolve();
					}					
				}
				
				// mimics ASs's nice casting functionality
				
				if (result is T)
				{
                    return (T)result;
				}
				else
				{
                    // The invariant culture makes the string "1.5" become 1.5 for a double T
                    // whatever the UI culture is. A null result with a value-type T, or "abc"
                    // asked for as int, throws and is caught, returning defVal.
                    result = Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
					if (result is T)
					{
						return (T)result;
					}
					else
					{
						return defVal;
					}
				}
			}
			catch (Exception)
			{
				return defVal;	
			}			
		}

        /// <summary>
        /// Resolves any references to skin substitution properties in
        /// the given string using the given language and environement code.
        /// </summary>
        /// <param name="value">string to use for input</param>
        /// <param name="overrideTable">key/value table to override any values</param>
        /// <returns>string with changed values based on resolved properties</returns>
        /// <summary>
        /// Resolves the "[$name]" references in the string, with no override table.
        /// </summary>
        public string ResolvePropertyValue(string value)
        {
            return ResolvePropertyValue(value, null);
        }

        public string ResolvePropertyValue(string value, IDictionary<string, string> overrideTable)
        {
            return ResolvePropertyValue(value, CurrentLanguage, TORRILORApplication.Current.Environment, TORRILORApplication.Current.Platform, overrideTable);
        }

        string ResolvePropertyValue(string value, TORRILOREnvironment env, IDictionary<string, string> overrideTable)
		{
			return ResolvePropertyValue(value, CurrentLanguage, env, TORRILORApplication.Current.Platform, overrideTable);
		}
        /// <summary>
        /// Repeatedly finds the first "[$name]" marker and replaces it. The value comes from the
        /// override table if it has the name, else from a non-empty built-in, else from the lookup
        /// for the given slot. A name found in none of these becomes "[?name]".
        /// </summary>
        string ResolvePropertyValue(string value, SkinLanguage lang, TORRILOREnvironment env, TORRILORPlatform platform,
                                        IDictionary<string, string> overrideTable)
        {
            string resolvedValue = value.SafeToString();

            int indexOfPropertyOpenMarker = -1;

            // Each pass searches from the start of the string, so if a replacement itself contains
            // "[$x]", that marker is expanded on a later pass.
            while ((indexOfPropertyOpenMarker = resolvedValue.IndexOf("[$")) > -1)
            {
                int indexOfPropertyCloseMarker = resolvedValue.IndexOf("]", indexOfPropertyOpenMarker);

                // An unmatched "[$" ends expansion and returns the string as resolved so far.
                if (indexOfPropertyCloseMarker == -1)
                {
                    Log.Warning("skin property resolve parse error - missing ]");
                    break;
                }

                // In "v[$SITEID]x" the open marker is at 1 and the close at 9, giving length
                // 9-1-2=6 and the name "SITEID".
                string propertyName = resolvedValue.Substring(indexOfPropertyOpenMarker + 2, indexOfPropertyCloseMarker - indexOfPropertyOpenMarker - 2);

                string propertyValue = String.Empty;

                // might be some override logic first - primarily used at app startups
                if (overrideTable != null && overrideTable.ContainsKey(propertyName))
                {
                    propertyValue = overrideTable[propertyName];
                }
                else if ((propertyValue = GetBuiltInProperty(propertyName)) == String.Empty)
                {
					SkinPropertyEntry tmp = null;
				
					if (m_KeyedProperties.TryGetValue(propertyName, out tmp))
					{
						// Because of the "as string" cast, a stored value that is not a string is
						// treated below like a missing one.
						propertyValue = m_KeyedProperties[propertyName].Get(lang, env, platform) as string;

						// For this name a ';'-separated list is cut down to one entry chosen by
						// the current second: with three entries at second 47, 47 % 3 = 2 picks
						// the third.
						if (propertyName.Equals("FENVERO_SERVER_BJ_IP") && propertyValue != null && propertyValue.Contains(";"))
						{
							string[] ips = propertyValue.Split(new Char [] {';'});
                            if (ips.Length == 1)
                            {
                                propertyValue = ips[0];
                            }
                            else
                            {
                                // vary vary scientific port selection on the seconds column
                                propertyValue = ips[(DateTime.Now.Second % ips.Length)];
                            }
						}
					}

                    // A missing name becomes "[?name]", which holds no "[$" marker, so the loop
                    // moves on instead of finding it again.
                    if (tmp == null || propertyValue == null)
                    {
                        Log.Warning("Missing skin property [" + propertyName + "] ");
                        propertyValue = "[?" + propertyName + "]";
                    }
                }

                // Replace swaps every occurrence of this marker at once, so a name used twice is
                // looked up only once.
                resolvedValue = resolvedValue.Replace("[$" + propertyName + "]", propertyValue);
            }

            return resolvedValue;
        }

        /// <summary>
        /// Gets a builtin, i.e. always defined but not settable, property value
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        string GetBuiltInProperty(string name)
        {
            switch (name.ToUpperInvariant())
            {
            case "SITEID":
                return SiteID;
            case "SKINID":
                return SkinID;
            case "APPLICATIONTITLE":
                return ApplicationTitle;
            case "DEPLOYMENTAPPLICATIONNAME":
                return DeploymentApplicationName;

            case "LANGUAGE":
            case "LANG":
                {
                    LocalizationManager localeMgr = ServiceLocator.Get<LocalizationManager>();

                    if (localeMgr == null)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return localeMgr.Language.ToUpperInvariant();
                    }
                }
            case "GAMEMODE":
                {
                    Game.Common.GameModeManager gameModeMgr = ServiceLocator.Get<Game.Common.GameModeManager>();

                    if (gameModeMgr == null)
                    {
                        return String.Empty;
                    }
                    else
                    {
                        return gameModeMgr.CurrentGameMode.ToString().ToLower();
                    }
                }

            case "USERTIMEOUT":
                return UserTimeout;
            case "TOURNYREGCONNECTFIXED":
                return TournyRegConnectFixed;
            case "TOURNYREGCONNECTRANDOM":
                return TournyRegConnectRandom;

            default:
                return String.Empty;
            }
        }

        public AssetRecordCollection Assets
        {
            set { m_AssetMap = value; }
            get { return m_AssetMap; }
        }

        /// <summary>
        /// Raw loaded records read by FixProperties; replacing or editing this list has no effect
        /// on lookups until FixProperties runs again.
        /// </summary>
        public List<SkinProperty> Properties
        {
            set { m_Properties = value; }
            get { return m_Properties; }
        }

        public List<SkinValidationRule> ValidationRules
        {
            set { m_ValidationItems = value; }
            get { return m_ValidationItems; }
        }

        public List<DictionaryInclude> DictionaryIncludes
        {
            set { m_Dictionaries = value; }
            get { return m_Dictionaries; }
        }

        public List<DelayLoadedAssembly> DelayLoadedAssemblys
        {
            set { m_DelayLoadedAssemblys = value; }
            get { return m_DelayLoadedAssemblys; }
        }

        public List<RedirectIndex> RedirectIndexs
        {
            set { m_RedirectIndexs = value; }
            get { return m_RedirectIndexs; }
        }

        public List<Theme.ThemeHeader> Themes
        {
            set { m_FixedThemes = value; }
            get { return m_FixedThemes; }
        }

        /// <summary>
        /// Return the skin based on this skin; null if nothing based on
        /// </summary>
        public SkinDefinition BaseSkin
        {
            get;
            internal set;
        }

        public HashSet<string> ResourceKeys
        {
            get;
            internal set;
        }

        public Assembly Assembly
        {
            get;
            internal set;
        }

        public string DefaultFontFamily { get; set; }

        // make the skin item list more easily searched
        internal void FixProperties()
        {
            m_KeyedProperties = new Dictionary<string, SkinPropertyEntry>(
                StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i < m_Properties.Count; ++i)
            {
				SkinPropertyEntry tmp;
                SkinProperty currProperty = m_Properties[i];

                if (!m_KeyedProperties.ContainsKey(currProperty.Name))
                {
					tmp = new SkinPropertyEntry();
                    m_KeyedProperties.Add(currProperty.Name, tmp);
                }
				else
				{
					tmp = m_KeyedProperties[currProperty.Name];
				}
				
				SkinLanguage lang = SkinLanguage.Default;
				bool matchesDefaultLanguage = false;
                if (!string.IsNullOrEmpty(currProperty.Language))
                {
					lang = new SkinLanguage(currProperty.Language);
                    matchesDefaultLanguage = currProperty.Language.MatchText(DefaultLanguage);
                }
				
                // LINEAR PROGRESSION - this is a loopin of a series
                if (currProperty.Environment == null)
                {
                    // A record with no environment is written for every environment except
                    // Reserved, and a record with no platform for every platform except Reserved.
                    // A record that sets neither fills every non-Reserved combination; one with
                    // only Platform set to Desktop fills one Desktop slot per environment.
                    foreach (int environment in Enum.GetValues(typeof(TORRILOREnvironment)))
                    {
                        if (environment == (int)TORRILOREnvironment.Reserved)
                        {
                            continue;
                        }
                        if (currProperty.Platform == null)
                        {
                            foreach(int pplatform in Enum.GetValues(typeof(TORRILORPlatform)))
                            {
                              if(pplatform == (int)TORRILORPlatform.Reserved)
                              {
                                 continue;
                              }
					            tmp.Set(lang, (TORRILOREnvironment)environment, (TORRILORPlatform)pplatform, currProperty.Value);
                                if(matchesDefaultLanguage)
                                {
                                    tmp.Set(SkinLanguage.Default, (TORRILOREnvironment)environment,(TORRILORPlatform)pplatform, currProperty.Value);
                                }
                            }
                        }
                        else
                        {
                            tmp.Set(lang, (TORRILOREnvironment)environment, currProperty.Platform ?? TORRILORPlatform.Desktop, currProperty.Value);
                            if (matchesDefaultLanguage)
                            {
                                tmp.Set(SkinLanguage.Default, (TORRILOREnvironment)environment, currProperty.Platform ?? TORRILORPlatform.Desktop, currProperty.Value);
                            }
                        }
                    }
                }
                else
                {
                    // With the environment given, the record fans out over platforms only, or
                    // writes a single slot when both are given.
                    if(currProperty.Platform == null)
                    {
                        foreach(int pplatform in Enum.GetValues(typeof(TORRILORPlatform)))
                        {
                           if(pplatform == (int) TORRILORPlatform.Reserved)
                           {
                              continue;
                           }
                           tmp.Set(lang, currProperty.Environment ?? TORRILOREnvironment.Production, (TORRILORPlatform)pplatform, currProperty.Value);
                           if (matchesDefaultLanguage)
                           {
                              tmp.Set(SkinLanguage.Default, currProperty.Environment ?? TORRILOREnvironment.Production, (TORRILORPlatform)pplatform, currProperty.Value);
                           }
                        }
                    }
                    else
                    {
                        tmp.Set(lang, currProperty.Environment ?? TORRILOREnvironment.Production, currProperty.Platform ?? TORRILORPlatform.Desktop, currProperty.Value);
                        if (matchesDefaultLanguage)
                        {
                            tmp.Set(SkinLanguage.Default, currProperty.Environment ?? TORRILOREnvironment.Production, currProperty.Platform ?? TORRILORPlatform.Desktop, currProperty.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks every rule with the one-argument HasProperty, so a name passes if it exists in
        /// any language or as a non-empty built-in. Every missing name is logged before false is
        /// returned.
        /// </summary>
        internal bool Validate()
        {
            bool result = true;

            foreach (SkinValidationRule rule in m_ValidationItems)
            {
                if (!HasProperty(rule.PropertyName))
                {
                    Log.Warning("Missing Expected Skin Property: " + rule.PropertyName + " (" + Name + ")");
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills gaps from other. For each of other's names and languages, and every non-Reserved
        /// environment and platform, a value is copied only where this skin's four-argument
        /// HasProperty reports the slot empty, so existing values are kept. Assets are added only
        /// for IDs not yet present, while themes, rules, includes, delayed assemblies and redirects
        /// are appended without a duplicate check. Both skins need FixProperties first.
        /// </summary>
        internal void Merge(SkinDefinition other)
        {
			foreach (String propertyName in other.m_KeyedProperties.Keys)
			{
                SkinPropertyEntry subProperties = other.m_KeyedProperties[propertyName];

                // walk this thing - like that happens
                foreach (string languageCode in subProperties.Languages)
                {
                    SkinLanguage lang = new SkinLanguage(languageCode);

                    // LINEAR PROGRESSION - this is a loopin of a series 
                    foreach (int environment in Enum.GetValues(typeof(TORRILOREnvironment)))
                    {
                        if (environment == (int)TORRILOREnvironment.Reserved)
                        {
                            continue;
                        }
                        foreach(int pplatform in Enum.GetValues(typeof(TORRILORPlatform)))
                        {
                            if(pplatform == (int)TORRILORPlatform.Reserved)
                            {
                                continue;
                            }
                            if (!HasProperty(propertyName, lang, (TORRILOREnvironment)environment, (TORRILORPlatform)pplatform))
                            {
                                object result = subProperties.Get(lang, (TORRILOREnvironment)environment, (TORRILORPlatform)pplatform);
                                // The copied value may be null when other has nothing in this
                                // slot. SetValue stores it anyway and mirrors it to the default
                                // language when the code matches DefaultLanguage.
                                SetValue(propertyName, lang, (TORRILOREnvironment)environment,(TORRILORPlatform)pplatform, result);
                            }
                        }
                    }
                }
            }
			
            foreach (AssetRecord asset in other.Assets.Values)
            {
                if (!HasAsset(asset.AssetID))
                {
                    this.Assets.Add(asset.AssetID, asset);
                }
            }

            foreach (Theme.ThemeHeader header in other.Themes)
            {
                this.Themes.Add(header);
            }

            foreach (SkinValidationRule rule in other.ValidationRules)
            {
                this.ValidationRules.Add(rule);
            }
			
			foreach (DictionaryInclude include in other.DictionaryIncludes)
			{
				this.DictionaryIncludes.Add(include);
			}

            foreach (DelayLoadedAssembly assembly in other.DelayLoadedAssemblys)
            {
                this.DelayLoadedAssemblys.Add(assembly);
            }

            foreach (RedirectIndex redirectindex in other.RedirectIndexs)
            {
                this.RedirectIndexs.Add(redirectindex);
            }
        }

        //where other is the skin item being loaded - if there are matches
        //lets call 'em upgrades
        internal void OverrideProperties(SkinDefinition other)
        {
			foreach (String propertyName in other.m_KeyedProperties.Keys)
			{
                SkinPropertyEntry subProperties = other.m_KeyedProperties[propertyName];

                // walk this thing - like that happens
                foreach (string languageCode in subProperties.Languages)
                {
                    SkinLanguage lang = new SkinLanguage(languageCode);

                    // LINEAR PROGRESSION - this is a loopin of a series 
                    foreach (int environment in Enum.GetValues(typeof(TORRILOREnvironment)))
                    {
                        if (environment == (int)TORRILOREnvironment.Reserved)
                        {
                            continue;
                        }
                        foreach (int pplatform in Enum.GetValues(typeof(TORRILORPlatform)))
                        {
                          if(pplatform == (int)TORRILORPlatform.Reserved)
                          {
                             continue;
                          }
                          object result = subProperties.Get(lang, (TORRILOREnvironment)environment, (TORRILORPlatform)pplatform);

                          if (result != null)
                          {
                            SetValue(propertyName, lang, (TORRILOREnvironment)environment,(TORRILORPlatform)pplatform, result);
                          }
                        }
                    }
                }
            }

            foreach (AssetRecord asset in other.Assets.Values)
            {
                if (!HasAsset(asset.AssetID))
                {
                    this.Assets.Add(asset.AssetID, asset);
                }
            }
        }

        /// <summary>
        /// Calls Load on every delayed assembly whose name matches, not just the first.
        /// </summary>
        public void LoadDelayedAssembly(string name)
        {
            foreach (DelayLoadedAssembly assembly in this.DelayLoadedAssemblys)
            {
                if (assembly.AssemblyName.MatchText(name))
                {
                    assembly.Load();
                }
            }
        }
    }
}
