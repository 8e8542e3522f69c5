using TORRILOR.Localization;

namespace TORRILOR.Util
{
    /// <summary>
    /// Names for miscellaneous texts that callers outside the localization namespace pass to the
    /// dialog services. Each constant is a TranslationId, so it goes wherever a TranslationId is
    /// taken.
    /// </summary>
    public static class MiscTextId
    {
        /// <summary>
        /// Caption of an attention message.
        /// </summary>
        public const TranslationId ATTENTIONTAG = TranslationId.ATTENTIONTAG;

        /// <summary>
        /// Message shown once the Adobe installer downloaded by the web browser has been started.
        /// </summary>
        public const TranslationId ADOBE_INSTALL_FINAL = TranslationId.ADOBE_INSTALL_FINAL;
    }
}
