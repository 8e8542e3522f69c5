/*
 * Stores one layout slot: a window identifier, a slot number and a rectangle. The base Layout
 * stores screen coordinates in the rectangle, while RelativeToParentLayout stores an offset from
 * the owner window. LayoutRect is not serialized, so after deserialization it holds the default
 * empty rectangle, and HasMovedSinceLayoutPass reports true until a layout pass sets it, unless
 * Rect is empty as well. Empty clears only the identifier and keeps the position and rectangle,
 * which lets Layout reuse the slot.
 */
using System;

namespace CommonUI.Layouts
{
    [Serializable]
    public class LayoutRecord
    {
        #region Fields (3)
        
        private int m_Position;
        private WindowLayoutIdentifier m_Id;
        private System.Drawing.Rectangle m_Rect; // A rectangle relative to my parent.
        [NonSerialized]
        private System.Drawing.Rectangle m_LayoutRect;
        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// This constructor gives Position -1, which Layout never treats as a reusable slot.
        /// </summary>
        public LayoutRecord(WindowLayoutIdentifier id, System.Drawing.Rectangle rect) : this(id, -1, rect)
        {
        }

        public LayoutRecord(WindowLayoutIdentifier id, int position, System.Drawing.Rectangle rect)
        {
            m_Id = id;
            m_Position = position;
            m_Rect = rect;
        }
        #endregion Constructors

        #region Properties (6)
        
        public WindowLayoutIdentifier Id
        {
            get { return m_Id; }
            set { m_Id = value;}
        }
        
        public int Position
        {
            get { return m_Position; }
        }

        
        public System.Drawing.Rectangle Rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }
        // The position that this window was last laid out to, not counting movement afterwards.
        public System.Drawing.Rectangle LayoutRect
        {
            get { return m_LayoutRect; }
            set { m_LayoutRect = value; }
        }
        // Returns whether or not this window has been moved since layout.
        public bool HasMovedSinceLayoutPass
        {
            get { return this.Rect.Equals(this.LayoutRect) == false; }
        }
        #endregion Properties

        #region Methods (2)
        /// <summary>
        /// Position and rectangle are set together. Layout passes the record's current position
        /// when only the rectangle changes.
        /// </summary>
        public void SetPosition(int position, System.Drawing.Rectangle rect)
        {
            m_Position = position;
            m_Rect = rect;
        }
        public void Empty()
        {
            m_Id = WindowLayoutIdentifier.Empty;
        }
        #endregion Methods
    }
}
