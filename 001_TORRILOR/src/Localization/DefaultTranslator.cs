using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;

namespace TORRILOR.Localization
{
    /// <summary>
    /// Implements a XML based Client Dictionary that can be used for TORRILOR translations
    /// </summary>
    public sealed class DefaultTranslator : ITranslate
    {
        /// <summary>
        /// The assetid of the clientdictionary
        /// </summary>        
        public const string POKER_CLIENT_DICTIONARY = "TranslationsXML";

        /// <summary>
        /// The supported languages
        /// </summary>
        private string[] m_SupportedLanguages;

        /// <summary>
        /// Holds the assetid of the translation provider
        /// </summary>
        private string m_AssetId;

        /// <summary>
        /// Holds a reference to each language specific dictionary
        /// </summary>
        private Dictionary<string, Dictionary<string, ResourceValue>> m_Dictionaries = new Dictionary<string, Dictionary<string, ResourceValue>>(StringComparer.OrdinalIgnoreCase);
        
        /// <summary>
        /// Ctor a the translator
        /// </summary>
        /// <param name="assetId">the assetid of the dictionary</param>
        public DefaultTranslator(string assetId)
        {
            DebugUtil.AssertNotNullOrEmpty(assetId);
            this.m_AssetId = assetId;
            this.Reload();
        }

        private bool m_bEnablePopulate = true;

        #region ITranslationProvider members
        /// <summary>
        /// Returns the default priority
        /// </summary>
        int ITranslate.Priority
        {
            get { return LocalizationManager.DEFAULT_PRIORITY; }
        }

        /// <summary>
        /// Return the supported languages
        /// </summary>
        string[] ITranslate.SupportedLanguages
        {
            get { return this.m_SupportedLanguages; }
        }

        /// <summary>
        /// Returns the actual localized string
        /// </summary>
        /// <param name="language">the language to return</param>
        /// <param name="identifier">the identifier to format</param>
        /// <param name="optionals">arguments</param>
        /// <returns>the translation or null if not translated</returns>
        public string Translate(string language, ResourceIdentifier identifier, params object[] optionals)
        {
            Dictionary<string, ResourceValue> dict = null;
            if (m_Dictionaries.TryGetValue(language, out dict))
            {
                ResourceValue res = null;
                if (dict.TryGetValue(identifier.Identifier, out res))
                {
                    DebugUtil.AssertNotNull(res);
                    return res.Value;
                }
            }
            return null;
        }
        #endregion
        #region IDictionaryBuilder Members

        /// <summary>
        /// Rereads the dictionary from the asset
        /// </summary>
        public void Reload()
        {
            try
            {
                // State is cleared first, so a failed load leaves no languages and no entries
                // instead of stale data.
                this.m_SupportedLanguages = new string[0];
                this.m_Dictionaries.Clear();

                XmlDocument doc = this.ReadTranslationDictionary();
                
                if (doc.DocumentElement != null)
                {
                    XmlNode langsNode = doc.DocumentElement.Attributes.GetNamedItem("supportedLanguages");
                    string langs = langsNode != null ? langsNode.Value : null;
                    // A missing or empty supportedLanguages attribute falls back to "en".
                    if (string.IsNullOrEmpty(langs)) langs = "en";
                    this.m_SupportedLanguages = langs.Split(new char[] { ',' });
                    ProcessNodes(doc, "//resource");
                }
            }
            catch (Exception ex)
            {
                // Load errors are swallowed, so construction never throws because of a bad
                // dictionary.
                ExceptionUtil.Swallow(ex);
            }
        }

        /// <summary>
        /// Save the dictionary to a file
        /// </summary>
        /// <param name="file">the file</param>
        /// <param name="language">the language</param>
        public void Save(Stream stream, string language)
        {
            StreamWriter sw = new StreamWriter(stream);
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sw.WriteLine("<en:PokerClientDictionary  xsi:schemaLocation=\"http://client.example/clientdictionary/2008/05/EN PokerClientDictionary.xsd\" xmlns:en=\"http://client.example/clientdictionary/2008/05/EN\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            sw.WriteLine("\t<en:Client>");
            sw.WriteLine("\t\t<en:Global>");
            sw.WriteLine("\t\t\t<en:FreeText>");
            // Throws when the language was never loaded; each key must also parse as a
            // TranslationId, or Enum.Parse throws.
            foreach (string identifier in this.m_Dictionaries[language].Keys)
            {
                ResourceValue rv = this.m_Dictionaries[language][identifier];
                sw.WriteLine(string.Format("\t\t\t<en:DEntry ResourceID=\"{0}\" OriginalText=\"{1}\">", rv.Identifier, StringUtil.EscapeXml(RuntimeTranslator.Get((TranslationId)Enum.Parse(typeof(TranslationId),identifier)).Original)));
                sw.WriteLine(string.Format("\t\t\t  <en:Translation>{0}</en:Translation>", StringUtil.EscapeXml(rv.Value)));
                sw.WriteLine(string.Format("\t\t\t</en:DEntry>"));

            }
            sw.WriteLine("\t\t\t</en:FreeText>");
            sw.WriteLine("\t\t</en:Global>");
            sw.WriteLine("\t</en:Client>");
            sw.WriteLine("</en:PokerClientDictionary>");
            sw.Flush();
        }
        #endregion

        /// <summary>
        /// This will load the xml document, and return it to the caller
        /// </summary>
        /// <returns>the translation dictionary</returns>
        private XmlDocument ReadTranslationDictionary()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                AssetManager manager = ServiceLocator.Get<AssetManager>();
                BinaryAsset asset = manager.GetAsset(m_AssetId, CacheOptions.Never, CacheTimeToLive.Zero) as BinaryAsset;
                DebugUtil.Assert(asset != null, "Missing translations dictionary!");
                using (asset)
                {
                    Stream stm = asset.Source;
                    doc.Load(stm);
                }                
            }
            catch (Exception ex)
            {
                Log.Error(ex, null, null);
            }
            // On failure the empty document is returned, which Reload treats as having no
            // DocumentElement.
            return doc;
        }

        /// <summary>
        /// Processes the nodes in the doc
        /// </summary>
        /// <param name="document">the document</param>
        /// <param name="xpath">the xpath query</param>
        private void ProcessNodes(XmlDocument document, string xpath)
        {
            XmlNodeList list = document.SelectNodes(xpath);
            foreach (XmlNode node in list)
            {
                ResourceValue value = new ResourceValue();
                // Each resource node must carry id, value and culture attributes; a missing one
                // throws and ends the load at that node.
                value.Identifier = node.Attributes["id"].InnerText;
                value.Value = StringUtil.UnescapeXml(node.Attributes["value"].InnerText);
                string culture = node.Attributes["culture"].InnerText;

                // add to the main language map
                if (m_Dictionaries.ContainsKey(culture) == false)
                {
                    m_Dictionaries[culture] = new Dictionary<string, ResourceValue>(StringComparer.OrdinalIgnoreCase);
                }
                // A later entry with the same id and culture replaces an earlier one, with ids
                // compared ignoring case.
                m_Dictionaries[culture][value.Identifier] = value;                
            }
        }
    }
}
