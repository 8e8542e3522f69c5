/*
 * In-memory ITranslate for one language, created by LocalizationManager.CreateNewTranslation.
 * Entries sit in a case-insensitive dictionary keyed by string identifier. Translate returns null
 * for any other language or unknown key, letting LocalizationManager fall through to the next
 * translator. Save writes the entries as an XML dictionary document.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.IO;

using TORRILOR.Util;

namespace TORRILOR.Localization
{
    public class SimpleTranslator : ITranslate
    {
        private string[] m_SupportedLanguages;
        private Dictionary<string, ResourceValue> m_Dictionary;

        /// <summary>
        /// Keys are ResourceIdentifier.ToString(); keys differing only in case collapse, the later
        /// winning. ResourceValue objects are shared with the caller's dictionary.
        /// </summary>
        public SimpleTranslator(string language, Dictionary<ResourceIdentifier, ResourceValue> entries)
        {
            this.m_Dictionary = new Dictionary<string, ResourceValue>(StringComparer.OrdinalIgnoreCase);
            foreach(ResourceIdentifier id in entries.Keys)
            {
                this.m_Dictionary[id.ToString()] = entries[id];
            }
            this.m_SupportedLanguages = new string[] { language };
        }

        /// <summary>
        /// Fixed at LocalizationManager.DEFAULT_PRIORITY.
        /// </summary>
        int ITranslate.Priority
        {
            get
            {
                return LocalizationManager.DEFAULT_PRIORITY;
            }
        }
        string[] ITranslate.SupportedLanguages
        {
            get
            {
                return this.m_SupportedLanguages;
            }
        }

        /// <summary>
        /// Matches via StringUtil.MatchText against the single supported language; an entry with a
        /// null Value also yields null.
        /// </summary>
        public string Translate(string language, ResourceIdentifier identifier, params object[] optionals)
        {      
            if (StringUtil.MatchText(this.m_SupportedLanguages[0], language) == false)
            {
                return null;
            }
            if (m_Dictionary.ContainsKey(identifier.Identifier))
            {
                ResourceValue returnValue = m_Dictionary[identifier.Identifier];
                if (returnValue != null)
                {
                    return returnValue.Value;
                }
            }

            return null;
        }

        public void Reload()
        {
        }

        /// <summary>
        /// Each key is parsed as a TranslationId name to fetch the OriginalText; original and
        /// translation are XML-escaped. The writer is flushed but not disposed, so the stream stays
        /// open for the caller to close.
        /// </summary>
        public void Save(Stream stream, string language)
        {
            var sw = new StreamWriter(stream);
            sw.WriteLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            sw.WriteLine(@"<en:PokerClientDictionary  xsi:schemaLocation=""http://client.example/dictionary/2008/05/EN PokerClientDictionary.xsd"" xmlns:en=""http://client.example/dictionary/2008/05/EN"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">");
            sw.WriteLine(@"	<en:Client>");
            sw.WriteLine(@"		<en:Global>");
            sw.WriteLine(@"			<en:FreeText>");

            foreach(string idKey in m_Dictionary.Keys)
            {
                var resourceValue = m_Dictionary[idKey];
                sw.WriteLine(string.Format(@"			<en:DEntry ResourceID=""{0}"" OriginalText=""{1}"">", resourceValue.Identifier, RuntimeTranslator.Get((TranslationId)Enum.Parse(typeof(TranslationId), idKey)).Original.EscapeXml()));
                sw.WriteLine(string.Format(@"			  <en:Translation>{0}</en:Translation>", resourceValue.Value.EscapeXml()));
                sw.WriteLine(string.Format(@"			</en:DEntry>"));
            }

            sw.WriteLine(@"			</en:FreeText>");
            sw.WriteLine(@"		</en:Global>");
            sw.WriteLine(@"	</en:Client>");
            sw.WriteLine(@"</en:PokerClientDictionary>");
            sw.Flush();
        }

    }
}
