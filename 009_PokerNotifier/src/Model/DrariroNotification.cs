/*
 * A serializable notification that carries only a text message. It returns that text from both
 * Text and ToString, and clicking it does nothing.
 */
using System;

using TORRILOR;
using TORRILOR.Util;
using PokerNotifier.Windows;
using System.Windows;
using TORRILOR.Api;
using System.Windows.Threading;
using System.Windows.Controls;

namespace PokerNotifier.Model
{
    [Serializable]
    internal class DrariRoNotification : Notification
    {
        #region Private Fields (1)

        /// <summary>
        /// Set once by the constructor. A null text is kept as is, so ToString then returns null.
        /// </summary>
        private string m_Text;

        #endregion

        #region Constructors (1)

        public DrariRoNotification(string text)
        {
            m_Text = text;
        }

        #endregion

        #region Properties (1)

        public string Text
        {
            get
            {
                return m_Text;
            }
        }

        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override void OnUserClickedNotification(object sender, EventArgs e)
        {
        }
        
        public override string ToString()
        {
            return m_Text;
        }

        #endregion
    }
}
