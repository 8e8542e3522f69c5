/*
 * A serializable notification that holds a plain text message. It exposes the text through Text
 * and ToString and does nothing when clicked.
 */
using System;

namespace PokerNotifier.Model
{
    [Serializable]
    internal class GenericStringNotification : Notification
    {
        #region Private Fields (1)

        /// <summary>
        /// Assigned only in the constructor and never changed afterward.
        /// </summary>
        private string m_Text;

        #endregion

        #region Constructors (1)

        public GenericStringNotification(string text)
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
