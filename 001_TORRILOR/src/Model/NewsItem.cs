namespace TORRILOR.Model
{
    using System;
    using System.Linq;

    using TORRILOR.Util;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The lobby news item
    /// </summary>
    public class NewsItem : SecondGenerationNotificationItem
    {
        private string m_Title;
        private string m_Content;        

        /// <summary>
        /// Creates a new campaign news item
        /// </summary>
        public NewsItem()
            : base()
        {
            // The constructor fixes the type, so the CampaignNews type does not depend on server
            // data.
            this.NotificationType = Model.NotificationType.CampaignNews;
            this.m_Title = string.Empty;
            this.m_Content = string.Empty;
        }

        /// <summary>
        /// The title of the news item unit
        /// </summary>
        public string Title
        {
            get { return this.m_Title; }
        }

        /// <summary>
        /// The actual content to be displayed
        /// </summary>
        public string Content
        {
            get { return this.m_Content; }
        }

        /// <summary>
        /// Update the instances members from the passed in value table
        /// </summary>
        /// <param name="values">The values with which to update the instance with</param>
        /// <param name="tx">The IORMTransaction Object</param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);
                        
            // The TitleXml and ContentXml columns map to Title and Content, and the extra flags
            // are passed through to ORMHelper.
            ORMHelper.AssignValue(this, "TitleXml", values, ref m_Title, "Title", true, true);
            ORMHelper.AssignValue(this, "ContentXml", values, ref m_Content, "Content", true, true);
        }
    }
}
