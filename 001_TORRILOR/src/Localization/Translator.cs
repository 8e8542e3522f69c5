using System;
using System.Text.RegularExpressions;
using TORRILOR.Service;
using TORRILOR.Util;

namespace TORRILOR.Localization
{
    /// <summary>
    /// The public entry-point for translation...
    /// </summary>
    public static class Translator
    {
        public static String Translate(TranslationId identifier, params Object[] optionals)
        {
            if (DesignMode.IsDesignMode)
            {
                // Keeps designers away from the service, which is not available at design time.
                return "??DesignTimeTranslation";
            }

            var manager = LocalizationManager.FromService;
            if (manager != null)
            {
                var returnValue = manager.Translate(new ResourceIdentifier(identifier), optionals);
                if (returnValue != null)
                {
                    return returnValue;
                }
            }

            // Return original
            return LocalizationManager.GetOriginal(identifier);
        }
        public static string Translate(string identifier)
        {
            TranslationId id;
            // Enum.TryParse also accepts numeric strings, and matching is case-sensitive.
            if (Enum.TryParse(identifier, out id))
            {
                return Translate(id);
            }

            // An unknown name is returned as it is; TranslateEnum relies on this to detect a miss.
            return identifier;
        }

        public static string TranslateIndexedString(string identifier)
        {
            //assume the id is the name concatentated with a number
            var reg = new Regex(@"\A(?<nameToken>.+?)(?<index>[\d]*)\Z", RegexOptions.Compiled);
            var m = reg.Match(identifier);

            if (m.Success)
            {
                var name = m.Groups["nameToken"].Value;
                var index = m.Groups["index"].Value;
                return Translate(name) + index;
            }

            return Translate(identifier);
        }

        /// <summary>
        /// You can pass an enumeration member name and it will attempt to find the translation
        /// for EnumName_EnumMemberValue. If it cannot find it will try to convert it to string.
        /// </summary>
        public static string TranslateEnum<TEnum>(TEnum enumValue) where TEnum : struct
        {
            string id = typeof(TEnum).Name + "_" + enumValue;
            string val = Translator.Translate(id);
            if (val == id)
            {
                return enumValue.ToString();
            }
            return val;
        }
    }

    /// <summary>
    /// Translator helper methods for no reason other than convenience
    /// </summary>
    public static class TranslationIdStrings
    {
        public static String ToString(TranslationId id)
        {
            // Indexes by numeric value, which is correct only while the enum values run 0, 1, 2 in
            // declaration order with no gaps.
            return _names[(int)id];
        }

        static TranslationIdStrings()
        {
            _names = Enum.GetNames(typeof(TranslationId));
        }

        // Data
        private static String[] _names;
    }
}
