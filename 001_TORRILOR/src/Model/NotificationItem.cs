namespace TORRILOR.Model
{
    using System;

    using TORRILOR.Util;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The server data for a notification message.  NOTE - DOES NOT NEED TO IMPLEMENT Dataversioned
    /// AS IT IS ONLY CREATED FROM THE SERVER!
    /// </summary>
    public class NotificationItem : BaseNotificationItem
    {
        /// <summary>
        /// Set when the object is created, in local time, not taken from the server; DurationString
        /// measures age from this moment.
        /// </summary>
        private readonly DateTime m_DateReceived = DateTime.Now;       
        /// <summary>
        /// Defaults to "never expires" and keeps that value if the row has no ExpiryDate; it is
        /// filled by reference in UpdateValues, not through the property.
        /// </summary>
        private DateTime m_ExpiryDate = DateTime.MaxValue; // IMPORTANT!!!! Please remember it isn't getting set by a Property on this object
        /// <summary>
        /// -1 marks an item whose NotifyID has not yet been loaded; it is filled by reference in
        /// UpdateValues.
        /// </summary>
        private int m_ID = -1;                            // IMPORTANT!!!! Please remember it isn't getting set by a Property on this object
        private bool m_ChatWindow;
        private string m_CreatedByPartnerID;
        private DateTime m_DateCreated;
        private int m_Duration;
        private DateTime m_EffectiveDate;
        private string m_EmailTemplate;
        private string m_Image;
        private string m_LinkUrl;
        private string m_LinkUrl2;
        private string m_LinkUrl3;
        private string m_LinkUrl4;
        private bool m_NewsWindow;
        private int m_NotifyCategoryID;
        private bool m_PopupWindow;
        private string m_Promo1;
        private string m_Promo2;
        private string m_Promo3;
        private string m_Promo4;
        private int m_RepeatCount;
        private int m_RepeatPeriodInMinutes;
        private string m_RotationWeight;
        private int m_ServerID;
        private string m_SystemWindow;
        private string m_Text;
        private int m_TournamentID;
        private bool m_TournamentLink;
        private string m_UserGUID;
        private string m_Web;    

        /// <summary>
        /// Is this notification to be rendered in the Chat window?
        /// </summary>
        public bool ChatWindow
        {
            get { return m_ChatWindow; }
            protected set { m_ChatWindow = value; }
        }

        public string CreatedByPartnerID
        {
            get { return m_CreatedByPartnerID; }
            protected set { m_CreatedByPartnerID = value; }
        }

                /// <summary>
        /// The date the notification message was created
        /// </summary>
        public DateTime DateCreated
        {
            get { return m_DateCreated; }
            protected set { m_DateCreated = value; }
        }

        /// <summary>
        /// The exact date this notification item was received
        /// </summary>
        public DateTime DateReceived
        {
            get { return m_DateReceived; }
        }

        /// <summary>
        /// How long on screen as a time span
        /// </summary>
        public int Duration
        {
            get { return m_Duration; }
            set { m_Duration = value;}
        }

        /// <summary>
        /// Gets a 'friendly' presentation of the period of time the message has been active, this ISNT' the duration above!!
        /// </summary>
        public string DurationString
        {
            // Both ends use local time, matching how DateReceived is captured.
            get { return FormatUtil.FormatLooseDurationString(this.DateReceived, DateTime.Now); }
        }

        /// <summary>
        /// The date which the message takes effect
        /// </summary>
        public DateTime EffectiveDate
        {
            get { return m_EffectiveDate; }
            protected set { m_EffectiveDate = value; }
        }

        /// <summary>
        /// The email template to use if ever this notification is to be extended
        /// </summary>
        public string EmailTemplate
        {
            get { return m_EmailTemplate; }
            protected set { m_EmailTemplate = value; }
        }

        /// <summary>
        /// The date the notification no longer has signifance
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return m_ExpiryDate; }
            protected set { m_ExpiryDate = value; }
        }

        /// <summary>
        /// The unique ID of the notification
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// An Image object that can have any content type, whether that be a remote or static storage repo item
        /// </summary>
        public string Image
        {
            get { return m_Image; }
            protected set { m_Image = value; }
        }

        /// <summary>
        /// Link url 1
        /// </summary>
        public string LinkUrl
        {
            get { return m_LinkUrl; }
            protected set { m_LinkUrl = value; }
        }

        /// <summary>
        /// Link url 2
        /// </summary>
        public string LinkUrl2
        {
            get { return m_LinkUrl2; }
            protected set { m_LinkUrl2 = value; }
        }

        /// <summary>
        /// Link url 3
        /// </summary>
        public string LinkUrl3
        {
            get { return m_LinkUrl3; }
            protected set { m_LinkUrl3 = value; }
        }

        /// <summary>
        /// Link url 4
        /// </summary>
        public string LinkUrl4
        {
            get { return m_LinkUrl4; }
            protected set { m_LinkUrl4 = value; }
        }

        /// <summary>
        /// Render a news item in the popup window?
        /// </summary>
        public bool NewsWindow
        {
            get { return m_NewsWindow; }
            protected set { m_NewsWindow = value; }
        }

        /// <summary>
        /// Used to categorise the type of notification
        /// </summary>
        public int NotifyCategoryID
        {
            get { return m_NotifyCategoryID; }
            set { m_NotifyCategoryID = value; }
        }

        /// <summary>
        /// Is the notification to be rendered in a popup?
        /// </summary>
        public bool PopupWindow
        {
            get { return m_PopupWindow; }
            protected set { m_PopupWindow = value; }
        }

        /// <summary>
        /// A Promo Code to be associated with the notification if ever needed
        /// </summary>
        public string Promo1
        {
            get { return m_Promo1; }
            protected set { m_Promo1 = value; }
        }

        /// <summary>
        /// A Promo Code to be associated with the notification if ever needed
        /// </summary>
        public string Promo2
        {
            get { return m_Promo2; }
            protected set { m_Promo2 = value; }
        }

        /// <summary>
        /// A Promo Code to be associated with the notification if ever needed
        /// </summary>
        public string Promo3
        {
            get { return m_Promo3; }
            protected set { m_Promo3 = value; }
        }

        /// <summary>
        /// A Promo Code to be associated with the notification if ever needed
        /// </summary>
        public string Promo4
        {
            get { return m_Promo4; }
            protected set { m_Promo4 = value; }
        }

        /// <summary>
        /// How many times are you to repeat this to the user?
        /// </summary>
        public int RepeatCount
        {
            get { return m_RepeatCount; }
            protected set { m_RepeatCount = value; }
        }

        /// <summary>
        /// How long to wait between each time the notification is displayed
        /// </summary>
        public int RepeatPeriodInMinutes
        {
            get { return m_RepeatPeriodInMinutes; }
            protected set { m_RepeatPeriodInMinutes = value; }
        }

        /// <summary>
        /// Is this notification part of a rotation, if so what's it's 'weighting'
        /// </summary>
        public string RotationWeight
        {
            get { return m_RotationWeight; }
            protected set { m_RotationWeight = value; }
        }

        public int ServerID
        {
            get { return m_ServerID; }
            protected set { m_ServerID = value; }
        }

        /// <summary>
        /// Render the notification as an OS-mimicking system dialog (IE look like it's been rendered by Windows)?
        /// </summary>
        public string SystemWindow
        {
            get { return m_SystemWindow; }
            protected set { m_SystemWindow = value; }
        }

        /// <summary>
        /// The main content that the notification will display
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public int TournamentID
        {
            get { return m_TournamentID; }
            protected set { m_TournamentID = value; }
        }

        /// <summary>
        /// Is this a web link to a tournament??
        /// </summary>
        public bool TournamentLink
        {
            get { return m_TournamentLink; }
            protected set { m_TournamentLink = value; }
        }

        public string UserGUID
        {
            get { return m_UserGUID; }
            protected set { m_UserGUID = value; }
        }

        public string Web
        {
            get { return m_Web; }
            protected set { m_Web = value; }
        }

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "ChatWindow", values, ref m_ChatWindow);
            ORMHelper.AssignValue(this, "CreatedByPartnerID", values, ref m_CreatedByPartnerID);
            ORMHelper.AssignValue(this, "DateCreated", values, ref m_DateCreated);
            ORMHelper.AssignValue(this, "Duration", values, ref m_Duration);
            ORMHelper.AssignValue(this, "EffectiveDate", values, ref m_EffectiveDate);
            ORMHelper.AssignValue(this, "EmailTemplate", values, ref m_EmailTemplate);
            ORMHelper.AssignValue(this, "ExpiryDate", values, ref m_ExpiryDate);
            // The server column is NotifyID, but it maps to ID.
            ORMHelper.AssignValue(this, "NotifyID", values, ref m_ID);
            ORMHelper.AssignValue(this, "Image", values, ref m_Image);
            ORMHelper.AssignValue(this, "LinkURL", values, ref m_LinkUrl);
            ORMHelper.AssignValue(this, "LinkURL2", values, ref m_LinkUrl2);
            ORMHelper.AssignValue(this, "LinkURL3", values, ref m_LinkUrl3);
            ORMHelper.AssignValue(this, "LinkURL4", values, ref m_LinkUrl4);
            ORMHelper.AssignValue(this, "NewsWindow", values, ref m_NewsWindow);
            ORMHelper.AssignValue(this, "NotifyCategoryID", values, ref m_NotifyCategoryID);
            // The same NotifyCategoryID column is read a second time and converted through the
            // flag-enum converter to fill the base class NotificationType field.
            ORMHelper.AssignValue(this, "NotifyCategoryID", values, ref m_NotificationType, "NotificationType", false, true, new FlagEnumValueConverter<NotificationType>());
            ORMHelper.AssignValue(this, "PopupWindow", values, ref m_PopupWindow);
            ORMHelper.AssignValue(this, "Promo1", values, ref m_Promo1);
            ORMHelper.AssignValue(this, "Promo2", values, ref m_Promo2);
            ORMHelper.AssignValue(this, "Promo3", values, ref m_Promo3);
            ORMHelper.AssignValue(this, "Promo4", values, ref m_Promo4);
            ORMHelper.AssignValue(this, "RepeatCount", values, ref m_RepeatCount);
            // The column name is RepeatPeriodMins, and it holds the value in minutes.
            ORMHelper.AssignValue(this, "RepeatPeriodMins", values, ref m_RepeatPeriodInMinutes);
            ORMHelper.AssignValue(this, "RotationWeight", values, ref m_RotationWeight);
            ORMHelper.AssignValue(this, "ServerID", values, ref m_ServerID);
            ORMHelper.AssignValue(this, "SystemWindow", values, ref m_SystemWindow);
            ORMHelper.AssignValue(this, "Text", values, ref m_Text);
            ORMHelper.AssignValue(this, "TournamentID", values, ref m_TournamentID);
            // The server column is TournLink.
            ORMHelper.AssignValue(this, "TournLink", values, ref m_TournamentLink);
            ORMHelper.AssignValue(this, "UserGUID", values, ref m_UserGUID);
            ORMHelper.AssignValue(this, "Web", values, ref m_Web);
        }

        public override string ToString()
        {
            // Returns null when no Text has been loaded.
            return this.Text;
        }
    }
}
