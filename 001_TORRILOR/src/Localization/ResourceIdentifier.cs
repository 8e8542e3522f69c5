/*
 * Key handed to translators: Identifier is the string SimpleTranslator looks up, and TranslationId
 * is the typed id, which is Invalid when built from a string. When built from an id, the key is
 * that id's enum name.
 */
namespace TORRILOR.Localization
{
    /// <summary>
    /// Equals is not overridden, so dictionaries keyed by ResourceIdentifier compare by reference.
    /// </summary>
    public class ResourceIdentifier
    {
        // Constructor
        public ResourceIdentifier(string identifier)
        {
            this.m_Identifier = identifier;
            this.m_ID = TranslationId.Invalid;
        }
        public ResourceIdentifier(TranslationId identifier)
        {
            this.m_ID = identifier;
            this.m_Identifier = TranslationIdStrings.ToString(m_ID);
        }

        // Properties
        public string Identifier
        {
            get
            {
                return this.m_Identifier;
            }
        }
        public TranslationId TranslationId
        {
            get
            {
                return m_ID;
            }
        }

        // Other methods
        public override string ToString()
        {
            return this.m_Identifier;
        }

        // Members
        private string m_Identifier;
        private TranslationId m_ID;
    }
}
