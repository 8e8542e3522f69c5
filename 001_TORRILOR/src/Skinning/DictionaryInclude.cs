namespace TORRILOR.Skinning
{
    /// <summary>
    /// Class contian ids for sounds and templates to be included in the flash animation 
    /// </summary>
    public class DictionaryInclude
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DictionaryInclude()
        {
            AssetID = string.Empty;
            IsFont = false;
            Tag = null;
        }

        /// <summary>
        /// asset id of the respective element included in flash like template, sprite or sound id
        /// </summary>
        public string AssetID
        {
            get;
            set;
        }

        /// <summary>
        /// bool value to determine whether to include the font used in the flash animation or not
        /// </summary>
        public bool IsFont
        {
            get;
            set;
        }

        /// <summary>
        /// special data storage usage by the skin builded DictionaryBuilder class.
        /// </summary>
        public object Tag
        {
            get;
            set;
        }
    }
}
