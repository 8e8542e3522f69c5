/*
 * Wraps a GameOptionsProfile to read and write audio settings stored under the "AudioOptions"
 * category. Every write hands the current ApplyToAll flag to the profile. Every read supplies a
 * default, so a setting never written reads as enabled, and the playback system reads as
 * DirectSound.
 */
namespace TORRILOR.Game.Common
{
    using TORRILOR.Util;

    public class AudioOptions
    {
        public const string CAT = "AudioOptions";
        /// <summary>
        /// Key names within the CAT category. The per-sound keys are the values to pass as the
        /// sound argument of SetEnableSound and GetEnableSound.
        /// </summary>
        public const string OPT_GLOBALENABLE = "Enable";
        public const string OPT_PLAYBACKSYSTEM = "PlaybackSystem";
        public const string OPT_ENABLEBETSOUND = "EnableBetSound";
        public const string OPT_ENABLECHECKSOUND = "EnableCheckSound";
        public const string OPT_ENABLECLICKSOUND = "EnableClickSound";
        public const string OPT_ENABLEDEALSOUND = "EnableDealSound";
        public const string OPT_ENABLEFOLDSOUND = "EnableFoldSound";
        public const string OPT_ENABLELARGESOUND = "EnableLargeSound";
        public const string OPT_ENABLESMALLSOUND = "EnableSmallSound";
        public const string OPT_ENABLETURNSOUND = "EnableTurnSound";
        public const string OPT_ENABLERAISESOUND = "EnableRaiseSound";
        public const string OPT_ENABLETIMEWARNINGSOUND = "EnableTimeWarningSound";
        public const string OPT_ENABLEWINSOUND = "EnableWinSound";

        GameOptionsProfile m_Mgr;
        bool m_bApplyToAll = false;

        public AudioOptions(GameOptionsProfile mgr)
        {
            m_Mgr = mgr;
            // This replaces the field initializer's false, so every new instance starts with
            // ApplyToAll true.
            m_bApplyToAll = true;
        }

        public bool ApplyToAll
        {
            get { return m_bApplyToAll; }
            set { m_bApplyToAll = value; }
        }

        public bool EnableAll
        {
            get { return m_Mgr.Get<bool>(CAT, OPT_GLOBALENABLE, true); }
            set { m_Mgr.Set(CAT, OPT_GLOBALENABLE, value, m_bApplyToAll); }
        }

        public AudioPlaybackSystem PlaybackSystem
        {
            get
            {
                return m_Mgr.Get(CAT, OPT_PLAYBACKSYSTEM,
                    AudioPlaybackSystem.DirectSound);
            }
            set { m_Mgr.Set(CAT, OPT_PLAYBACKSYSTEM, value, m_bApplyToAll); }
        }

        /// <summary>
        /// Any string is accepted as the key under CAT, not only the OPT_ENABLE* names.
        /// GetEnableSound reads back whatever key is written here.
        /// </summary>
        public void SetEnableSound(string sound, bool isEnabled)
        {
            m_Mgr.Set(CAT, sound, isEnabled, m_bApplyToAll);
        }

        public bool GetEnableSound(string sound)
        {
            // A key that was never set reads as true, so each sound is on until it is explicitly
            // disabled.
            return m_Mgr.Get<bool>(CAT, sound, true);
        }
    }
}
