/*
 * Shows an avatar chosen by a numeric AvatarID. Each change of that ID asks the AvatarManager from
 * ServiceLocator for the matching asset ID and stores the result in AvatarAssetID.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;
using TORRILOR.Service;

namespace PokerClient.UI.Controls
{
    public class CustomAvatarCtrl : Control
    {
        #region Dependency Properties

        public static readonly DependencyProperty AvatarAssetIDProperty;
        public static readonly DependencyProperty AvatarIDProperty;

        static CustomAvatarCtrl()
        {
            AvatarAssetIDProperty = DependencyProperty.Register(
               "AvatarAssetID",
               typeof(string),
               typeof(CustomAvatarCtrl));

            // The default of -1 raises no callback, so AvatarAssetID stays null until a different
            // ID is set.
            AvatarIDProperty = DependencyProperty.Register(
              "AvatarID",
              typeof(int),
              typeof(CustomAvatarCtrl),
              new FrameworkPropertyMetadata(-1, OnPropertyChanged));

            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CustomAvatarCtrl),
                new FrameworkPropertyMetadata(typeof(CustomAvatarCtrl)));
        }

        #endregion

        #region Ctor

        public CustomAvatarCtrl()
        {
        }

        #endregion

        #region CLR Properties

        public string AvatarAssetID
        {
            get { return (string)GetValue(AvatarAssetIDProperty); }
            // The private setter only hides the CLR setter; OnPropertyChanged is what writes it.
            private set { SetValue(AvatarAssetIDProperty, value); }
        }

        public int AvatarID
        {
            get { return (int)GetValue(AvatarIDProperty); }
            set { SetValue(AvatarIDProperty, value); }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Shared change callback; it acts only when the changed property is AvatarID.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == AvatarIDProperty)
            {
                CustomAvatarCtrl ctrl = d as CustomAvatarCtrl;
                if (ctrl == null) { return; }

                AvatarManager avatarManager = ServiceLocator.Get<AvatarManager>();
                // Without a registered AvatarManager the lookup is skipped, and the previous
                // AvatarAssetID stays.
                if (avatarManager == null) { return; }

                ctrl.AvatarAssetID = avatarManager.Get(ctrl.AvatarID);
            }
        }

        #endregion
    }
}
