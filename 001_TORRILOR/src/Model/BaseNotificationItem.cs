namespace TORRILOR.Model
{
    using System;
    using System.Linq;

    using TORRILOR.Util;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The server data for a notification message
    /// </summary>
    public abstract class BaseNotificationItem : ORMBase
    {
        protected NotificationType m_NotificationType;
        protected string m_Language;

        /// <summary>
        /// Creates a new notification item with an empty language
        /// </summary>
        public BaseNotificationItem()
            : base()
        {
            // Language starts empty rather than null until UpdateValues fills it from a server
            // row.
            this.m_Language = string.Empty;
        }

        /// <summary>
        /// The Type of Notification that has been set against this notification row
        /// </summary>
        public NotificationType NotificationType
        {
            get { return m_NotificationType; }
            protected set { m_NotificationType = value; }
        }

        /// <summary>
        /// The Language that this Notification should be displayed in
        /// </summary>
        public string Language
        {
            get { return m_Language; }
            protected set { m_Language = value; }
        }

        /// <summary>
        /// Update the instances members from the passed in value table
        /// </summary>
        /// <param name="values">The values with which to update the instance with</param>
        /// <param name="tx">The IORMTransaction Object</param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);
            
            // The base class must run first so the ORM base fields are populated before the
            // derived fields are assigned.
            ORMHelper.AssignValue(this, "Language", values, ref m_Language);
        }
    }
}
