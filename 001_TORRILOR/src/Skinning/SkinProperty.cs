/*
 * Holds a named skin value with a fallback that ResolvedValue looks up through the current skin.
 * Value and the fallback share a single field.
 */
using System;
using System.Diagnostics;

namespace TORRILOR.Skinning
{
    [DebuggerDisplay("SkinProperty {Name} = {Value}")]
    public class SkinProperty
    {
        private string m_Name;
        private object m_Default;
        private TORRILOREnvironment? m_Env;
        private TORRILORPlatform? m_Platform;

        /// <summary>
        /// Chains to the two-argument constructor, so Name and Language start empty and Value
        /// starts null.
        /// </summary>
        public SkinProperty()
            : this(string.Empty, null)
        {
        }

        public SkinProperty(string name, object defaultValue)
        {
            m_Name = name;
            m_Default = defaultValue;
            Language = string.Empty;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Writing Value also changes the fallback that ResolvedValue passes to the skin lookup.
        /// </summary>
        public object Value
        {
            get
            {
                return m_Default;
            }
            set
            {
                m_Default = value;
            }
        }

        public object ResolvedValue
        {
            get
            {
                // With no current skin, this returns Value. Otherwise the skin resolves Name, with
                // m_Default as its fallback. For example, Name "Title" with Value "Lobby" gives
                // the skin's "Title" entry, or "Lobby" by the lookup's own rules.
                return (Skin.Current != null) ? Skin.Current.GetValue(Name, m_Default) : Value;
            }
        }

        /// <summary>
        /// Null means no environment has been set for this property.
        /// </summary>
        public TORRILOREnvironment? Environment
        {
            get
            {
                return m_Env;
            }
            set
            {
                m_Env = value;
            }
        }

        public TORRILORPlatform? Platform
        {
            get
            {
                return m_Platform;
            }
            set
            {
                m_Platform = value;
            }
        }

        public string Language { get; set; }
    }
}
