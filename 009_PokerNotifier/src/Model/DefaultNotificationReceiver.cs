/*
 * Shows each received notification as a popup window. The display time is read once from the
 * application settings when the receiver is built.
 */
using System;
using PokerNotifier.Windows;
using TORRILOR.Util;

namespace PokerNotifier.Model
{
    internal class DefaultNotificationReceiver : INotificationReceiver
    {
        #region Constants


        /// <summary>
        /// Fallback used when the PopupDisplayInSeconds setting is zero or negative; for example, a
        /// setting of 0 gives 5 seconds.
        /// </summary>
        private const int DEFAULT_POPUP_DISPLAY_IN_SECONDS = 5;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultNotificationReceiver"/> class.
        /// </summary>
        public DefaultNotificationReceiver()
        {
            // see if there's a timeout set
            m_PopupDisplayInSeconds = ( Properties.Settings.Default.PopupDisplayInSeconds > 0 ? Properties.Settings.Default.PopupDisplayInSeconds : DEFAULT_POPUP_DISPLAY_IN_SECONDS );
        }

        #endregion Constructors

        #region Methods

        public void ReceiveNotification( Notification notification )
        {
            // default action -> show popup
            PopupWindow.ShowPopup( notification, TimeSpan.FromSeconds( m_PopupDisplayInSeconds ) );
        }

        #endregion Methods

        #region Fields (1)

        /// <summary>
        /// Set only in the constructor, so later changes to the setting do not affect an existing
        /// receiver.
        /// </summary>
        private int m_PopupDisplayInSeconds;

        #endregion Fields
    }
}
