/*
 * Options page for sound effects. On Loaded it takes the sound list from SoundConstants and marks
 * each entry enabled or disabled from the default audio options. It then exposes the list and
 * those options through two dependency properties that only SetValue fills. The per-sound buttons
 * play a sample. The per-sound check boxes write the choice back to the same default audio
 * options, so that object is both the source and the store.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Audio;
using TORRILOR.Game.Common;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
namespace PokerClient.UI.Dialogs.Content.Options
{
    public partial class Audio_Options
    {
        /// <summary>
        /// Read-only from code: the property has no setter, so Audio_Options_Loaded assigns it
        /// through SetValue.
        /// </summary>
        public static readonly DependencyProperty AudioProperty =
            DependencyProperty.Register("Audio", typeof(AudioOptions), typeof(Audio_Options));
        public AudioOptions Audio
        {
            get { return (AudioOptions)GetValue(AudioProperty); }
        }
        /// <summary>
        /// Identify the SoundCollection dependency property.
        /// </summary>
        public static readonly DependencyProperty SoundCollectionProperty =
            DependencyProperty.Register("SoundCollection", typeof(SoundTypeCollection), typeof(Audio_Options));
        public SoundTypeCollection SoundCollection
        {
            get { return (SoundTypeCollection)GetValue(SoundCollectionProperty); }
        }
        public Audio_Options()
        {
            InitializeComponent();
            Loaded += Audio_Options_Loaded;
        }
        private void Audio_Options_Loaded(Object sender, RoutedEventArgs e)
        {
            // Skipped in the designer, since the handler needs ServiceLocator services.
            if (DesignMode.IsDesignMode)
                return;
            GameOptionsManager optionManager = ServiceLocator.Get<GameOptionsManager>();
            var soundCollection = SoundConstants.GetSoundCollection();
            foreach (SoundType type in soundCollection)
            {
                type.IsEnabled = optionManager.Default.Audio.GetEnableSound(type.Key);
            }
            SetValue(SoundCollectionProperty, soundCollection);
            SetValue(AudioProperty, optionManager.Default.Audio);
            AudioManager audioManager = ServiceLocator.Get<AudioManager>();
            DebugUtil.AssertNotNull(audioManager);
            // When the player reports it is unavailable, the enable-all box is forced checked,
            // locked and relabelled with a message naming the player.
            if (!audioManager.Player.IsAvailable)
            {
                chkEnableAll.IsChecked = true;
                chkEnableAll.Content = new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.AudioRecorderNotAvailable, audioManager.Player.Name);
                chkEnableAll.IsEnabled = false;
            }
        }
        #region Events
        private void btnPlaySound_Click(Object sender, RoutedEventArgs e)
        {
            SoundType soundType = (sender as Button).DataContext as SoundType;
            // Selecting the row first keeps the list highlight on the sound being played.
            lstSounds.SelectedItem = soundType;
            DebugUtil.AssertNotNull(soundType);
            if (soundType == null)
                return;
            ServiceLocator.Get<AudioManager>().Play(soundType, SoundLevel.UserInterface);
        }
        private void CheckBox_Click(Object sender, RoutedEventArgs e)
        {
            CheckBox chkBox = sender as CheckBox;
            DebugUtil.AssertNotNull(chkBox);
            if (chkBox == null)
                return;
            SoundType soundType = chkBox.DataContext as SoundType;
            DebugUtil.AssertNotNull(soundType);
            if (soundType == null)
                return;
            // The row is selected only when the sound is one of the list's items; the option is
            // saved either way.
            if (lstSounds.Items.Contains(soundType))
            {
                lstSounds.SelectedItem = soundType;
            }
            // Stores soundType.IsEnabled as it stands when this handler runs, keyed by
            // soundType.Key.
            ServiceLocator.Get<GameOptionsManager>().Default.Audio.SetEnableSound(soundType.Key, soundType.IsEnabled);
        }
        #endregion
    }
}
