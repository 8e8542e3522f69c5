namespace TORRILOR.Skinning
{
    /// <summary>
    /// Switches of the current skin that windows read directly.
    /// </summary>
    public static class SkinSettings
    {
        /// <summary>
        /// Whether the lobby and table windows show the user's balance (skin property
        /// "ShowBalanceInLobbies"; shown when the skin says nothing).
        /// </summary>
        public static bool ShowBalanceInLobbies
        {
            get { return Skin.Current == null || Skin.Current.GetValue("ShowBalanceInLobbies", true); }
        }
    }
}
