/*
 * Reads the metadata attributes on TranslationId members by reflection, finding the enum field by
 * the value's name on every call; nothing is cached. Without a TranslationInfoAttribute, the group
 * falls back to "Global" and description and original text to an empty string.
 */
using System;
using System.Reflection;

namespace TORRILOR.Localization
{
    public static class TranslationIdHelper
    {
        public static String GetGroup(TranslationId id)
        {
            return GetInfo(id) == null ? "Global" : GetInfo(id).Group;
        }
        public static String GetDescription(TranslationId id)
        {
            return GetInfo(id) == null ? String.Empty : GetInfo(id).Description;
        }
        public static String GetOriginal(TranslationId id)
        {
            return GetInfo(id) == null ? String.Empty : GetInfo(id).Original;
        }

        public static TranslationInfoAttribute GetInfo(TranslationId id)
        {
            Type t = typeof(TranslationId);
            FieldInfo fi = t.GetField(id.ToString());
            Object[] objs = fi.GetCustomAttributes(typeof(TranslationInfoAttribute), /* inherit = */ false);
            if (objs != null && objs.Length > 0)
            {
                return (TranslationInfoAttribute)objs[0];
            }

            return null;
        }

        /// <summary>
        /// Every TranslationParameterAttribute on the member, in reflection order rather than
        /// sorted by Index; an empty array when there are none.
        /// </summary>
        public static TranslationParameterAttribute[] GetParameters(TranslationId id)
        {
            Type t = typeof(TranslationId);
            FieldInfo fi = t.GetField(id.ToString());

            // Get those beefy parameters
            Object[] objs = fi.GetCustomAttributes(typeof(TranslationParameterAttribute), /* inherit = */ false);

            var translationParameters = new TranslationParameterAttribute[objs.Length];
            Array.Copy(objs, translationParameters, objs.Length);

            return translationParameters;
        }
    }
}
