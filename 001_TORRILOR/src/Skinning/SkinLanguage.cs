using System;
using TORRILOR.Util;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// language element with in the skin context. Rearms the language codes which can be used with in skin
    /// </summary>
    public class SkinLanguage : IEquatable<SkinLanguage>
    {
        private string m_Code;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="code"></param>
        public SkinLanguage(string code)
        {
            // The code is stored in lower case; a null code throws here.
            m_Code = code.ToLower();
        }

        /// <summary>
        /// returns the language code for the current instance
        /// </summary>
        public string Code
        {
            get
            {
                return m_Code;
            }
            private set { m_Code = value.ToLower(); }
        }

        /// <summary>
        /// default langauge; applies to all languages
        /// </summary>
        public static readonly SkinLanguage Default = new SkinLanguage("*");
        /// <summary>
        /// empty language; used for new design languages not null or for lookups
        /// </summary>
        public static readonly SkinLanguage Empty = new SkinLanguage("");

        /// <summary>
        /// Returns if this skin element is equal to another
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(SkinLanguage other)
        {
            // A null other throws. Equals(object) and GetHashCode are overridden to match, so hashed
            // collections compare by code.
            return StringUtil.MatchText(m_Code, other.m_Code);
        }

        /// <summary>
        /// Returns if this skin element is equal to another object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            SkinLanguage other = obj as SkinLanguage;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a hash code based on the language code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return m_Code.GetHashCode();
        }
    }
}
