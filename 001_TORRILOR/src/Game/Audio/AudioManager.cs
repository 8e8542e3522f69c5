/*
 * Routes sound requests for the game client through a chain of on/off checks before handing a
 * sound asset to a single playback backend. Sound types are resolved to assets through the asset
 * manager. Requests are then filtered by the per-type option, the manager's own switch, the global
 * enable-all option and a per-source mute list, and a high enough SoundLevel skips three of these.
 * Initialize picks the backend from the saved playback option, and one lock covers the mute list,
 * the sound map and playback. SoundType describes a sound by asset ID and key, and
 * AudioPlayer_PlaySound is the standard backend built on System.Media.SoundPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;

using TORRILOR.Game.Common;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Threading;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;
using TORRILOR.View;
using TORRILOR.Localization;
using System.IO;
using TORRILOR.Game.Poker;

namespace TORRILOR.Game.Audio
{
    /// <summary>
    /// Central gateway for playing audio effects in the game client
    /// This class is not thread safe and should not be accessed from anything except the dispatcher thread
    /// </summary>
    public sealed class AudioManager : BaseTORRILORService<AudioManager>
    {
        /// <summary>
        /// Sources muted by EnableForSource, keyed by the object's hash code; the weak reference
        /// does not keep a muted object alive. Any two sources with equal hash codes share one
        /// entry.
        /// </summary>
        private Dictionary<int, WeakReference> m_DisabledSources;
        /// <summary>
        /// Filled by MapSound, which adds or replaces the asset for a type.
        /// </summary>
        private Dictionary<SoundType, SoundAsset> m_SoundMap;
        /// <summary>
        /// Master switch, true from construction; the final Play overload checks it for every
        /// level, so no SoundLevel bypasses it.
        /// </summary>
        private bool m_bEnabled;
        /// <summary>
        /// Guards the mute list, the sound map and the call into the backend.
        /// </summary>
        private SyncLock m_Sync;

        private IAudioPlayer m_Player;

        internal AudioManager()
            : base(false)
        {
            m_bEnabled = true;

            m_Sync = new SyncLock("AudioManager Sync Lock");
            m_DisabledSources = new Dictionary<int, WeakReference>();
            m_SoundMap = new Dictionary<SoundType, SoundAsset>();
        }

        public override void Initialize()
        {
            base.Initialize();

            // DirectSound is the default when no options manager is registered.
            AudioPlaybackSystem playbackSystem = AudioPlaybackSystem.DirectSound;
            GameOptionsManager mgr = ServiceLocator.Get<GameOptionsManager>();
            if (mgr != null)
            {
                playbackSystem = mgr.Default.Audio.PlaybackSystem;
            }

            this.ConfigurePlayer(playbackSystem);

            // ConfigurePlayer may already have fallen back to the standard backend; the message
            // appears only when the chosen backend reports itself unavailable and a dialog service
            // is registered.
            if (!m_Player.IsAvailable)
            {
                IDefaultDialogServices d = ServiceLocator.Get<IDefaultDialogServices>();
                if (d != null)
                {
                    d.ShowMessage(new TranslatedText(TranslationId.Audio_InitializationFailed));
                }
            }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public void Clear()
        {
        }


        public IAudioPlayer Player
        {
            get { return m_Player; }
            set
            {
                // The setter is meant for one assignment; ConfigurePlayer writes the field
                // directly and is not subject to this assertion.
                DebugUtil.Assert(m_Player == null, "Only assign a single player please!");
                m_Player = value;
            }
        }

        public void Play(SoundType sound, SoundLevel level)
        {
            // Enabled check: Eliminate looking up asset if this type's sound is disabled
            if (level < SoundLevel.GlobalOverride && !ServiceLocator.Get<GameOptionsManager>().Default.Audio.GetEnableSound(sound.Key)) return;
            // A null source is passed, so the per-source mute check in the final overload always
            // lets this call through.
            Play(null, GetSoundForType(sound), level);
        }

        public void Play(object source, SoundType sound, SoundLevel level)
        {
            // Enabled check: Eliminate looking up asset if this type's sound is disabled
            if (level < SoundLevel.GlobalOverride && !ServiceLocator.Get<GameOptionsManager>().Default.Audio.GetEnableSound(sound.Key)) return;
            // The source is passed on so that a muted source can silence this sound unless the
            // level reaches SourceOverride.
            Play(source, GetSoundForType(sound), level);
        }

        internal void Play(SoundAsset sound, SoundLevel level)
        {
            Play(null, sound, level);
        }

        /// <summary>
        /// Every overload ends here. The checks run in order: missing asset, master switch, the
        /// enable-all option unless the level is at least AllOverride, then the source mute unless
        /// the level is at least SourceOverride. A failing check returns without sound.
        /// </summary>
        internal void Play(object source, SoundAsset sound, SoundLevel level)
        {
            if (sound == null)
            {
                // No sound for this type
                return;
            }

            if (!Enabled)
            {
                return;
            }

            if (level < SoundLevel.AllOverride && !ServiceLocator.Get<GameOptionsManager>().Default.Audio.EnableAll)
            {
                return;
            }

            if (level < SoundLevel.SourceOverride && !IsEnabledForSource(source))
            {
                return;
            }

            // The backend call runs inside the lock. Any exception it throws is logged with the
            // asset ID and swallowed, so a failed sound never reaches the caller.
            using (m_Sync.SafeEnter())
            {
                try
                {
                    if (Player != null)
                    {
                        Player.Play(sound);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Audio failed - " + sound.ID + " - " + ex.Message);
                    ExceptionUtil.Swallow(ex);
                }
            }
        }

        /// <summary>
        /// A backend is replaced only when the current one is of a different type, so calling again
        /// with the same choice keeps the existing player. Any AudioPlaybackSystem value other than
        /// these two leaves the player unchanged.
        /// </summary>
        public void ConfigurePlayer(AudioPlaybackSystem system)
        {
            if (system == AudioPlaybackSystem.DirectSound)
            {
                if (m_Player == null || !(m_Player is AudioPlayer_DirectSound))
                {
                    // When DirectSound is requested but not usable, the standard backend is
                    // installed and a warning logged. A later DirectSound request tries again,
                    // because the installed player is not a DirectSound player.
                    if (AudioPlayer_DirectSound.IsDirectSoundUsable)
                    {
                        m_Player = new AudioPlayer_DirectSound();
                    }
                    else
                    {
                        Log.Warning("Direct sound could not be initialized, falling back to standard audio.");
                        m_Player = new AudioPlayer_PlaySound();
                    }
                }
            }
            else if (system == AudioPlaybackSystem.Standard)
            {
                if (m_Player == null || !(m_Player is AudioPlayer_PlaySound))
                {
                    m_Player = new AudioPlayer_PlaySound();
                }
            }
        }

        /// <summary>
        /// Null sources are ignored. Disabling an already muted source keeps its first entry;
        /// enabling removes the entry for that hash code, or does nothing if there is none.
        /// </summary>
        public void EnableForSource(object source, bool enable)
        {
            if (source == null)
                return;

            using (m_Sync.SafeEnter())
            {
                if (enable)
                {
                    m_DisabledSources.Remove(source.GetHashCode());
                }
                else
                {
                    if (!m_DisabledSources.ContainsKey(source.GetHashCode()))
                    {
                        m_DisabledSources.Add(source.GetHashCode(), new WeakReference(source));
                    }
                }
            }
        }

        public bool IsEnabledForSource(object source)
        {
            // A null source counts as enabled, which is what lets sourceless plays pass.
            if (source == null)
            {
                return true;
            }

            using (m_Sync.SafeEnter())
            {
                return !m_DisabledSources.ContainsKey(source.GetHashCode());
            }
        }

        public void MapSound(SoundType type, SoundAsset sound)
        {
            using (m_Sync.SafeEnter())
            {
                if (m_SoundMap.ContainsKey(type))
                {
                    m_SoundMap[type] = sound;
                }
                else
                {
                    m_SoundMap.Add(type, sound);
                }
            }
        }

        private SoundAsset GetSoundForType(SoundType type)
        {
            // The asset is fetched with session lifetime. If the lookup returns null or something
            // other than a SoundAsset, the cast yields null and Play returns without sound.
            return ServiceLocator.Get<AssetManager>().GetAsset(type.AssetID, CacheOptions.Unspecified, CacheTimeToLive.Session) as SoundAsset;
        }
    }

    /// <summary>
    /// Describes one sound effect by asset ID, display name, option key and an enabled flag; the
    /// one-argument constructor gives an empty name and key and starts enabled.
    /// </summary>
    public class SoundType : IComparable<SoundType>
    {
        private string m_AssetID;
        private TranslatedText m_Name;
        private bool m_IsEnabled;
        private readonly string m_Key;

        public SoundType(string assetId)
          : this(assetId, TranslatedText.Empty, String.Empty, true) { }

        public SoundType(string assetId, TranslatedText name, string key)
          : this(assetId, name, key, true) { }

        public SoundType(string assetId, TranslatedText name, string key, bool isEnabled)
        {
            m_AssetID = assetId;
            m_Name = name;
            m_IsEnabled = isEnabled;
            m_Key = key;
        }

        public string AssetID
        {
            get { return m_AssetID; }
        }

        public TranslatedText Name
        {
            get { return m_Name; }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { m_IsEnabled = value; }
        }

        public string Key
        {
            get { return m_Key; }
        }

        public int CompareTo(SoundType other)
        {
            // Ordering uses the asset ID only, ordinal and case-insensitive, so types with IDs
            // "Chip" and "CHIP" compare equal even when their names or keys differ.
            return StringComparer.OrdinalIgnoreCase.Compare(this.m_AssetID, other.AssetID);
        }
    }

    public class SoundTypeCollection : BindableList<SoundType>
    {
        public SoundTypeCollection()
            : base(true) { }
    }


    class AudioPlayer_PlaySound : IAudioPlayer, IDisposable
    {
        private readonly SoundPlayer m_SP = new SoundPlayer();

        public bool IsAvailable
        {
            // m_SP is readonly and assigned at construction, so this is true for every constructed
            // instance.
            get { return m_SP != null; }
        }

        public string Name
        {
            get { return "Standard sound"; }
        }



        public void Play(SoundAsset sound)
        {
            DebugUtil.AssertNotNull(sound);
            if (sound == null) return;
            DebugUtil.AssertNotNull(sound.Source);
            // A missing or empty stream returns without playing.
            if (sound.Source == null || sound.Source.Length < 1) return;

            // The stream is rewound because the same SoundAsset can be played repeatedly and would
            // otherwise start where the last play left it.
            sound.Source.Position = 0;
            // Clearing the stream first makes the next assignment a real change, even when the
            // same asset's stream is played twice in a row.
            m_SP.Stream = null;
            m_SP.Stream = sound.Source;
            m_SP.Play();
        }


        public void Dispose()
        {
            // Releases the wrapped SoundPlayer; finalization is suppressed afterwards.
            this.m_SP.Dispose();
            GC.SuppressFinalize(this);
        }
    }

}
