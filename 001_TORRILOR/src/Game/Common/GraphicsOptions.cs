/*
 * Wraps graphics and animation preferences as boolean and enum properties over a
 * GameOptionsProfile, under the category CAT. Every getter supplies a fallback: true for each
 * boolean and GraphicsQuality.Unknown for quality. Every setter forwards the current ApplyToAll
 * flag to the profile's Set, as GeneralOptions does.
 */
namespace TORRILOR.Game.Common
{
    /// <summary>
    /// Graphical parameters for Display class
    /// </summary>
    public class GraphicsOptions
    {
        /// <summary>
        /// Unlike in GeneralOptions, the category and keys here are private, so outside code must
        /// go through the properties. Their string values are what the profile persists, so editing
        /// them detaches previously saved settings.
        /// </summary>
        const string CAT = "GraphicsOptions";

        const string OPT_ENABLEBORDERCOLORCHANGE = "EnableBorderColorChange";
        const string OPT_ENABLEBUTTONANIMATIONS = "EnableButtonAnimations";
        const string OPT_ENABLECARDANIMATIONS = "EnableCardAnimations";
        const string OPT_ENABLECHIPANIMATIONS = "EnableChipAnimations";
        const string OPT_ENABLEGOLDCARDANIMATIONS = "EnableGoldCardAnimations";
        const string OPT_ENABLEOTHERANIMATIONS = "EnableOtherAnimations";
        const string OPT_DISPLAYBETAMOUNT = "DisplayBetAmount";
        const string OPT_DISPLAYPOTAMOUNT = "DisplayPotAmount";
        const string OPT_DISPLAYAVATARS = "DisplayAvatars";
        const string OPT_DISPLAY4COLOURCARDSONMINIVIEW = "Display4ColourCards";
        const string OPT_CUSTOMWINDOWFRAMES = "CustomWindowFrames"; // used by lobby - specifies user preference
        const string OPT_ALLOWCUSTOMWINDOWFRAMES = "AllowCustomWindowFrames"; // used by game - override user preference
        const string OPT_USERGRAPHICSQUALITY = "UserGraphicsQuality"; // low, medium, high

        /// <summary>
        /// These public names are separate from the private storage keys above, and their string
        /// values differ from those keys.
        /// </summary>
        public const string ButtonAnimation = "Button";
        public const string CardAnimation = "Card";
        public const string ChipAnimation = "Chip";
        public const string GoldCardAnimation = "GoldCard";
        public const string OtherAnimation = "Other";


        #region Construct/Destruct

        GameOptionsProfile m_Mgr;
        /// <summary>
        /// Same role as the flag in GeneralOptions: it starts true and only affects Set calls made
        /// after it changes.
        /// </summary>
        bool m_ApplyToAll;
        public GraphicsOptions( GameOptionsProfile mgr )
        {
            m_Mgr = mgr;
            m_ApplyToAll = true;
        }

        #endregion

        #region Properties


        public bool ApplyToAll
        {
            get { return m_ApplyToAll; }
            set { m_ApplyToAll = value; }
        }

        /// <summary>
        /// Every boolean option in this class falls back to true, so a fresh profile has all
        /// animations and displays enabled.
        /// </summary>
        public bool EnableBorderColorChange
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLEBORDERCOLORCHANGE, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLEBORDERCOLORCHANGE, value, m_ApplyToAll ); }
        }

        public bool EnableButtonAnimations
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLEBUTTONANIMATIONS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLEBUTTONANIMATIONS, value, m_ApplyToAll ); }
        }

        public bool EnableCardAnimations
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLECARDANIMATIONS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLECARDANIMATIONS, value, m_ApplyToAll ); }
        }

        public bool EnableChipAnimations
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLECHIPANIMATIONS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLECHIPANIMATIONS, value, m_ApplyToAll ); }
        }

        public bool EnableGoldCardAnimations
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLEGOLDCARDANIMATIONS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLEGOLDCARDANIMATIONS, value, m_ApplyToAll ); }
        }

        public bool DisplayBetAmount
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_DISPLAYBETAMOUNT, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_DISPLAYBETAMOUNT, value, m_ApplyToAll ); }
        }

        public bool DisplayPotAmount
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_DISPLAYPOTAMOUNT, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_DISPLAYPOTAMOUNT, value, m_ApplyToAll ); }
        }

        public bool DisplayAvatars
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_DISPLAYAVATARS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_DISPLAYAVATARS, value, m_ApplyToAll ); }
        }

        public bool EnableOtherAnimations
        {
            get { return m_Mgr.Get<bool>( CAT, OPT_ENABLEOTHERANIMATIONS, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_ENABLEOTHERANIMATIONS, value, m_ApplyToAll ); }
        }

        public bool Enable4ColourCardsOnMiniView
        {
            // The property name says Enable but the key string says Display. The key string alone
            // is what the profile stores, so only changing that string affects saved data.
            get { return m_Mgr.Get<bool>( CAT, OPT_DISPLAY4COLOURCARDSONMINIVIEW, true ); }
            set { m_Mgr.Set<bool>( CAT, OPT_DISPLAY4COLOURCARDSONMINIVIEW, value, m_ApplyToAll ); }
        }

        #endregion

        /// <summary>
        /// Specifies the user graphics quality preference.  Default is unknown.
        /// </summary>
        public GraphicsQuality UserGraphicsQuality
        {
            get { return m_Mgr.Get<GraphicsQuality>( CAT, OPT_USERGRAPHICSQUALITY, GraphicsQuality.Unknown ); }
            set { m_Mgr.Set<GraphicsQuality>( CAT, OPT_USERGRAPHICSQUALITY, value, m_ApplyToAll ); }
        }
    }   // end of GraphicsOptions class

}
