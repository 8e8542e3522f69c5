/*
 * Process-wide cache holding one RuntimeTranslation per TranslationId, created on first Get so
 * every caller shares one instance and its change notifications. RefreshAll, run by
 * LocalizationManager on a language change, refreshes only entries already created, then
 * Translations.
 */
using System;
using System.Collections.Generic;

namespace TORRILOR.Localization
{
    public static class RuntimeTranslator
    {
        private static Dictionary<TranslationId, RuntimeTranslation> m_Map = new Dictionary<TranslationId, RuntimeTranslation>();

        public static RuntimeTranslation Get(TranslationId id)
        {
            RuntimeTranslation returnValue = null;

            // Check cache first
            if (RuntimeTranslator.m_Map.TryGetValue(id, out returnValue) == false)
            {
                // Construct a new translation
                returnValue = new RuntimeTranslation(id);

                // Cache it
                RuntimeTranslator.m_Map.Add(id, returnValue);
            }

            return returnValue;
        }
        /// <summary>
        /// Walks every enum name, so each id gets a cached entry as a side effect; UnFlagAll does
        /// the same.
        /// </summary>
        public static void FlagAll()
        {
            String[] names = Enum.GetNames(typeof(TranslationId));
            foreach (String name in names)
            {
                TranslationId id = (TranslationId)Enum.Parse(typeof(TranslationId), name);
                RuntimeTranslation rt = Get(id);
                rt.Flagged = true;
            }
        }
        public static void UnFlagAll()
        {
            String[] names = Enum.GetNames(typeof(TranslationId));
            foreach (String name in names)
            {
                TranslationId id = (TranslationId)Enum.Parse(typeof(TranslationId), name);
                RuntimeTranslation rt = Get(id);
                rt.Flagged = false;
            }
        }

        public static void RefreshAll(Boolean resetModifiedFlag)
        {
            // Iterate and update the value
            foreach (var translation in m_Map.Values)
            {
                translation.RefreshValue(resetModifiedFlag);
            }

            // Refresh "global" translateds
            Translations.RefreshAll();
        }

        /// <summary>
        /// Instances handed out earlier stay with their holders but are no longer reached by
        /// RefreshAll; later Get calls create fresh ones.
        /// </summary>
        public static void Clear()
        {
            m_Map.Clear();
        }
    }
}
