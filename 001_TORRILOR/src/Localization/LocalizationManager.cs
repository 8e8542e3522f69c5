/*
 * Resolves display text for translation ids by asking an ordered list of ITranslate
 * implementations and tracks the active language. The first translator to return non-null wins.
 * Legacy %-escapes are then turned into numbered placeholders, nested TranslationId arguments are
 * translated, and the text is formatted and passed through the current skin. If no translator
 * answers, the id's original text is used. Setting Language picks the closest supported language,
 * raises LanguageChanged, refreshes every cached RuntimeTranslation and then switches the thread
 * culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;

using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Skinning;

namespace TORRILOR.Localization
{
    /// <summary>
    /// Built without requiring initialization; the starting language is the two-letter ISO name of
    /// the thread's UI culture at construction, e.g. "en" for en-GB, and is not checked against the
    /// supported languages.
    /// </summary>
    public class LocalizationManager : BaseTORRILORService<LocalizationManager>
    {
        // Constructor
        public LocalizationManager() : 
            base(/* requireInitialization */ false)
        {
            // Allocate internal data
            this.m_Translators = new List<ITranslate>();

            // Default translation is to the current system's culture
            this.m_Culture = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
        }

        // Public Methods
        public override void Initialize()
        {
            base.Initialize ();
        }

        /// <summary>
        /// Inserts at the front, so the most recently registered translator is asked first by
        /// Translate and FindTranslatorForLang and lists its languages first in SupportedLanguages;
        /// order depends on registration alone.
        /// </summary>
        public void Register(ITranslate translator)
        {
            DebugUtil.AssertNotNull(translator);
            DebugUtil.Assert(this.m_Translators.Contains(translator) == false, 
                "Translator already exists in collection.");

            // Register this guy
            this.m_Translators.Insert(0, translator);
        }

        /// <summary>
        /// Handlers are held in a WeakEvent and raised from OnLanguageChanged.
        /// </summary>
        public event EventHandler LanguageChanged
        {
            add
            {
                this.m_LanguageChanged.Add(value);
            }
            remove
            {
                this.m_LanguageChanged.Remove(value);
            }
        }


        public string Language
        {
            get
            {
                return this.m_Culture;
            }
            // Null or empty input is ignored with a warning, and a value equal to the current
            // language (case-sensitive) does nothing. A value found among the supported languages,
            // ignoring case, is taken as given. Otherwise a closest match is searched; if none is
            // found the language stays unchanged, but the notification, refresh and culture switch
            // still run.
            set
            {            
                DebugUtil.AssertNotNullOrEmpty(value);
                if (string.IsNullOrEmpty(value))
                {
                    Log.Warning("Setting language to (null) is bad! ");
                    return;
                }

                if (this.m_Culture != value)
                {
                    string matchedLanguage = string.Empty;
                    string[] supported = this.SupportedLanguages;
                    if (ArrayHelper.Contains(supported, value, StringComparer.OrdinalIgnoreCase) == false)
                    {
                        Log.Warning("Selected language is not supported! - " + value);

                        // E.g. "pt-BR" with supported {"en", "pt-PT"}: the neutral part "pt" is
                        // not supported, so the first supported name starting with "pt" is taken,
                        // giving "pt-PT".
                        if (StringUtil.ContainsText(value, "-"))
                        {
                            // Try the neutral part of the culture name
                            matchedLanguage = StringUtil.LeftOf(value, "-", false);
                            if (ArrayHelper.Contains(supported, matchedLanguage, StringComparer.OrdinalIgnoreCase) == false)
                            {
                                string neutralLanguage = matchedLanguage;
                                matchedLanguage = string.Empty;
                                foreach (var lang in supported)
                                {
                                    if (lang.StartsWith(neutralLanguage, StringComparison.OrdinalIgnoreCase))
                                    {
                                        matchedLanguage = lang;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a dash the first supported name starting with the value
                            // wins, so "de" with {"en", "de-DE"} becomes "de-DE"; search order
                            // follows translator registration, newest first.
                            foreach (var lang in supported)
                            {
                                if (lang.StartsWith(value, StringComparison.OrdinalIgnoreCase))
                                {
                                    matchedLanguage = lang;
                                    break;
                                }
                            }
                        }

                        this.m_Culture = string.IsNullOrEmpty(matchedLanguage) ? this.m_Culture : matchedLanguage;
                    }
                    else
                    {
                        this.m_Culture = value;
                    }

                    Log.Info("Setting language to - " + this.m_Culture, null);

                    // Listeners run first and see the new Language while the thread culture is
                    // still the old one.
                    OnLanguageChanged();
                    SetCulture();
                }
            }
        }

        /// <summary>
        /// Sets CurrentCulture and CurrentUICulture of the calling thread only; if CultureInfo
        /// rejects the name, both fall back to en-US.
        /// </summary>
        private void SetCulture()
        {
            try
            {
                var cultureInfo = new System.Globalization.CultureInfo(Language);
                System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
            catch (Exception)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
        }

        /// <summary>
        /// The listed Chinese variants map to "ch" or "zh", and other names longer than two
        /// characters are cut to their first two, so "pt-BR" gives "pt".
        /// </summary>
        public string TwoLetterLanguageCode
        {
            get
            {
                if (this.m_Culture.Length != 2)
                {
                    switch (this.m_Culture)
                    {
                        case "zh_cn":
                        case "zh_CN":
                        case "zh-chs":
                        case "zh-CHS":
                            return "ch";
                        case "zh_tw":
                        case "zh_TW":
                        case "zh-cht":
                        case "zh-CHT":
                            return "zh";
                        default:
                            return this.m_Culture.Substring(0, 2);
                    }
                }
                else
                {
                    return this.m_Culture;
                }
            }
        }

        public IEnumerable<ITranslate> Translators
        {
            get
            {
                return this.m_Translators;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match in registration order, newest first, unlike the Language
        /// setter which ignores case; null when no translator lists the code.
        /// </summary>
        public ITranslate FindTranslatorForLang(string lang)
        {
            foreach (var t in Translators)
            {
                foreach (var l in t.SupportedLanguages)
                {
                    if (l == lang)
                    {
                        return t;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rebuilt on every read, in first-seen order with exact duplicates dropped; empty when no
        /// translator is registered.
        /// </summary>
        public string[] SupportedLanguages
        {
            get
            {
                // Build a list if supported languages
                var languages = new List<string>();
                foreach (var l in this.Translators)
                {
                    foreach(var lang in l.SupportedLanguages)
                    {
                        // Add supported language to list if 
                        // we have not yet encountered it through another translator
                        if (languages.Contains(lang) == false)
                        {
                            languages.Add(lang);
                        }
                    }
                }

                return languages.ToArray();
            }
        }

        /// <summary>
        /// Original text from the id's TranslationInfoAttribute (empty if absent), formatted with
        /// the arguments; a format error is swallowed and the unformatted text returned.
        /// </summary>
        public static string GetOriginal(TranslationId identifier, params object[] optionals)
        {
            string returnValue = TranslationIdHelper.GetOriginal(identifier);
            try
            {
                if (optionals != null && optionals.Length > 0)
                {
                    returnValue = string.Format(returnValue, optionals);
                }
            }
            catch
            {
            }

            return returnValue;
        }

        /// <summary>
        /// The number becomes a string key, so the ResourceIdentifier carries
        /// TranslationId.Invalid.
        /// </summary>
        public string Translate(int identifier)
        {
            return Translate(new ResourceIdentifier(identifier.ToString()));
        }

        public string Translate(ResourceIdentifier identifier, params object[] optionals)
        {
            return Translate(Language, true, identifier, optionals);
        }

        public string Translate(string lang, bool resolveSkinProperties, 
            ResourceIdentifier identifier, params object[] optionals)
        {
            // Replaced so the Length checks below never see null.
            if (optionals == null)
            {
                optionals = new object[] { };
            }

            // Loop through translators
            string returnValue = null;
            if (this.Translators != null)
            {
                // An empty string counts as an answer and stops the search.
                foreach (ITranslate t in this.Translators)
                {
                    returnValue = t.Translate(lang, identifier, optionals);
                    if (returnValue != null)
                    {
                        // Translation found - quit all checks - don't forget about legacy conversion...
                        break;
                    }
                }
            }
            
            returnValue = ConvertEscapes(returnValue);

            if (returnValue == null)
            {
                // Translation not found
                Log.Warning(string.Format("Missing Translation: [{0}] {1} {2}", lang, identifier.TranslationId, identifier.Identifier));
                // Fallback formats the original with the raw arguments; nested TranslationId
                // arguments and skin properties are not resolved on this path.
                return GetOriginal(identifier.TranslationId, optionals);
            }
            else
            {
                // An empty translation is returned as is, skipping formatting and skin resolution.
                if (!string.IsNullOrEmpty(returnValue))
                {
                    // Format if needed
                    if (optionals.Length > 0)
                    {
                        // Translate subTranslation IDs if passed in
                        for (Int32 i = 0; i < optionals.Length; ++i)
                        {
                            // Each translated argument is written back into the optionals array,
                            // so an array passed by the caller holds the translated strings
                            // afterwards.
                            if (optionals[i] is TranslationId)
                            {
                                optionals[i] = Translate(lang, resolveSkinProperties, new ResourceIdentifier((TranslationId) optionals[i]));
                            }
                        }

                        // Attempt to format string
                        try
                        {
                            // E.g. "Hello %s, you have %d chips" became "Hello {0}, you have {1}
                            // chips" and with ("guest", 5) yields "Hello guest, you have 5 chips";
                            // a FormatException is swallowed, leaving the unformatted text.
                            returnValue = String.Format(returnValue, optionals);
                        }
                        catch (FormatException fe)
                        {
                            ExceptionUtil.Swallow(fe);
                        }
                    }

                    // Resolve skin properties
                    if (resolveSkinProperties && Skin.Current != null)
                    {
                        returnValue = Skin.Current.ResolvePropertyValue(returnValue);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Each %d, %s or %f becomes the next numbered placeholder regardless of which escape it
        /// was: "a %s b %d c" splits into ["a ", " b ", " c"] and is rebuilt as "a {0} b {1} c".
        /// Text without escapes is one piece and comes back unchanged.
        /// </summary>
        private string ConvertEscapes(string returnValue)
        {
            // Convert formatting if not already
            if (string.IsNullOrEmpty(returnValue))
            {
                return returnValue;
            }

            var vals = returnValue.Split(m_LegacyEscapes, StringSplitOptions.None);
            var sVal = new StringBuilder();
            for (int i = 0; i < vals.Length - 1; i++)
            {
                sVal.Append(vals[i]);
                sVal.Append("{" + i + "}");
            }
            sVal.Append(vals[vals.Length - 1]);
            return sVal.ToString();
        }

        // Protected methods
        protected virtual void OnLanguageChanged()
        {
            // Post the message
            this.m_LanguageChanged.Raise(this, EventArgs.Empty);

            // Something changed - so refresh big giant dictionary
            RuntimeTranslator.RefreshAll(/* resetModifiedFlag */ true);
        }

        /// <summary>
        /// Covers every TranslationId except Invalid, seeded from the translator listing
        /// basedOnLangCode. If that code is empty or unlisted, each id's original text is used
        /// instead, and a seeded value may be null. The new SimpleTranslator goes first and shares
        /// these ResourceValue objects, so editing a returned Value changes its answers, while
        /// adding keys does not.
        /// </summary>
        public IDictionary<ResourceIdentifier, ResourceValue> CreateNewTranslation(string langCode, string basedOnLangCode)
        {
            // determine whether or not we need to base it off of a language or just original strings
            ITranslate basedOnTranslate = null;
            if (!string.IsNullOrEmpty(basedOnLangCode))
            {
                basedOnTranslate = FindTranslatorForLang(basedOnLangCode);
            }

            var newLangDictionary = new Dictionary<ResourceIdentifier, ResourceValue>();
            foreach (var item in Enum.GetNames(typeof(TranslationId)))
            {
                var id = (TranslationId)Enum.Parse(typeof(TranslationId), item);

                // no need to put invalid in our dictionary
                if (id == TranslationId.Invalid)
                {
                    continue;
                }

                var newValue = new ResourceValue();
                var r = new ResourceIdentifier(id);

                newValue.Identifier = r.Identifier;
                if (basedOnTranslate == null)
                {
                    newValue.Value = RuntimeTranslator.Get(id).Original;
                }
                else
                {
                    newValue.Value = basedOnTranslate.Translate(basedOnLangCode, r);
                }

                newLangDictionary.Add(r, newValue);
            }

            //finally put our new entry in
            m_Translators.Insert(0, new SimpleTranslator(langCode, newLangDictionary));

            return newLangDictionary;
        }

        /// <summary>
        /// Runs every id, Invalid included, through the full Translate path; an id counts as
        /// missing when the text contains MISSING_ID_PREFIX anywhere.
        /// </summary>
        public List<string> FindMissingTranslations(string language)
        {
            Array ids = Enum.GetValues(typeof(TranslationId));
            List<string> missing = new List<string>();
            foreach (TranslationId id in ids)
            {
                if (StringUtil.ContainsText(Translate(language, true, new ResourceIdentifier(id)), LocalizationManager.MISSING_ID_PREFIX))
                {
                    string idName = Enum.GetName(typeof(TranslationId), id);
                    Log.Warning("Missing translation: " + idName, "Localization");
                    missing.Add(idName);
                }
            }
            return missing;
        }

        // Data
        private string m_Culture;
        private readonly WeakEvent m_LanguageChanged = new WeakEvent();
        /// <summary>
        /// Front is the most recently registered or created translator.
        /// </summary>
        private readonly List<ITranslate> m_Translators;
        public const int DEFAULT_PRIORITY = 100;
        public const String MISSING_ID_PREFIX = "[??] ";

        private static readonly String[] m_LegacyEscapes = { "%d", "%s", "%f" };
    }
}
