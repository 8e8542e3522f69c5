/*
 * Defines one SoundType for each game sound, pairing a path-like key, translated display text and
 * a third name string. All eleven are gathered into a single shared SoundTypeCollection that
 * GetSoundCollection hands out. The static constructor fills that collection from the public
 * fields, so the fields and the collection must be kept in step.
 */
using TORRILOR.Localization;
using TORRILOR.Game.Assets.Types;
using TORRILOR.Game.Assets;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Game.Audio {
    /// <summary>
    /// Factory class for generating SoundTypeCollections
    /// </summary>
    public static class SoundConstants {
        /// <summary>
        /// The arguments are a key under Sounds/, the translated label and a name string. Each
        /// field is static readonly, so every caller sees the same SoundType instance for the life
        /// of the program.
        /// </summary>
        public static readonly SoundType betSound = new SoundType("Sounds/Action_Bet", new TranslatedText( TranslationId.AudioOptions_SoundBet ), "EnableBetSound");
        public static readonly SoundType checkSound = new SoundType("Sounds/Action_Check", new TranslatedText(TranslationId.AudioOptions_SoundCheck), "EnableCheckSound");
        public static readonly SoundType clickSound = new SoundType("Sounds/Button_Click", new TranslatedText(TranslationId.AudioOptions_SoundClick), "EnableClickSound");
        public static readonly SoundType dealSound = new SoundType("Sounds/Effect_Deal", new TranslatedText(TranslationId.AudioOptions_SoundDeal), "EnableDealSound");
        public static readonly SoundType foldSound = new SoundType("Sounds/Action_Fold", new TranslatedText(TranslationId.AudioOptions_SoundFold), "EnableFoldSound");
        public static readonly SoundType largeSound = new SoundType("Sounds/Effect_LargeStack", new TranslatedText(TranslationId.AudioOptions_SoundLargeStack), "EnableLargeSound");
        public static readonly SoundType smallSound = new SoundType("Sounds/Effect_SmallStack", new TranslatedText(TranslationId.AudioOptions_SoundSmallStack), "EnableSmallSound");
        public static readonly SoundType turnSound = new SoundType("Sounds/Alert_PlayerTurn", new TranslatedText(TranslationId.AudioOptions_SoundPlayerTurn), "EnableTurnSound");
        public static readonly SoundType raiseSound = new SoundType("Sounds/Action_Raise", new TranslatedText(TranslationId.AudioOptions_SoundRaise), "EnableRaiseSound");
        public static readonly SoundType timeWarningSound = new SoundType("Sounds/Alert_TimeOut", new TranslatedText(TranslationId.AudioOptions_SoundTimeOut), "EnableTimeWarningSound");
        public static readonly SoundType winSound = new SoundType("Sounds/Alert_Winner", new TranslatedText(TranslationId.AudioOptions_SoundWinner), "EnableWinSound");

        /// <summary>
        /// This collection is filled in the static constructor, which runs after the field
        /// initializers above. Every sound field is therefore already non-null when it is added.
        /// </summary>
        private static readonly SoundTypeCollection m_SoundCollection;

        static SoundConstants() {

            m_SoundCollection = new SoundTypeCollection();
            // Each field above is added exactly once. A new SoundType field must also be added
            // here, or GetSoundCollection will not include it.
            m_SoundCollection.Add(betSound);
            m_SoundCollection.Add(checkSound);
            m_SoundCollection.Add(clickSound);
            m_SoundCollection.Add(dealSound);
            m_SoundCollection.Add(foldSound);
            m_SoundCollection.Add(largeSound);
            m_SoundCollection.Add(smallSound);
            m_SoundCollection.Add(turnSound);
            m_SoundCollection.Add(raiseSound);
            m_SoundCollection.Add(timeWarningSound);
            m_SoundCollection.Add(winSound);
        }

        /// <summary>
        /// Returns the shared collection with all the defined constants in this class
        /// </summary>        
        public static SoundTypeCollection GetSoundCollection() {
            // Every call returns this same instance rather than a new collection, so any change
            // one caller makes through Add is visible to all others.
            return m_SoundCollection;
        }
    }
}
