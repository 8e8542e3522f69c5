namespace TORRILOR.Net
{
    /// <summary>
    /// Constants of the message format shared by both ends.
    /// </summary>
    public static class IMsgConstants
    {
        /// <summary>
        /// Separates key and value when a key/value parameter travels as text ("key=value"); the
        /// first separator splits, so a value may itself contain it.
        /// </summary>
        public const char KEYVAL_SEP = '=';
    }
}
