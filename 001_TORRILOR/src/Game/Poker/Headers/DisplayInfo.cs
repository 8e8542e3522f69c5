namespace TORRILOR.Game.Poker.Headers
{
    /// <summary>
    /// How the lobby shows a game's row: the font weight name and the text colour the server
    /// gives. A value type, copied, changed and stored back by the headers.
    /// </summary>
    public struct DisplayInfo
    {
        /// <summary>
        /// The font weight name, such as "Normal" or "Bold".
        /// </summary>
        public string Weight { get; set; }

        /// <summary>
        /// The text colour as 0xRRGGBB, or -1 for the default colour.
        /// </summary>
        public int RawColorRGB { get; set; }
    }
}
