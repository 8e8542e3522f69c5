namespace TORRILOR.Model
{
    using System;
    using System.Linq;

    using TORRILOR.Util;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The lobby banner item
    /// </summary>
    public abstract class SecondGenerationNotificationItem : BaseNotificationItem
    {                
        protected int m_SecondsOnScreen;
        protected string m_PrimaryLink;
        protected string m_Image1ResourceId;
        protected int m_Priority;        
        protected DateTime m_StartDate;
        protected DateTime m_EndDate;

        /// <summary>
        ///  Creates a new item with default values
        /// </summary>
        public SecondGenerationNotificationItem()
            : base()
        {
            // StartDate defaults to MinValue and EndDate to MaxValue, so an item whose row leaves
            // the dates out is treated as having no time limit.
            this.m_SecondsOnScreen = 0;
            this.m_PrimaryLink = string.Empty;
            this.m_Image1ResourceId = string.Empty;
            this.m_PrimaryLink = string.Empty;
            this.m_StartDate = DateTime.MinValue;
            this.m_EndDate = DateTime.MaxValue;
        }

        /// <summary>
        /// How many seconds on screen for a given banner item
        /// </summary>
        public int SecondsOnScreen
        {
            get { return this.m_SecondsOnScreen; }
        }

        /// <summary>
        /// Click-through link URL
        /// </summary>
        public string PrimaryLink
        {
            get { return this.m_PrimaryLink; }
        }

        /// <summary>
        /// The priority of the banner item
        /// </summary>
        public int Priority
        {
            get { return this.m_Priority; }
        }

        /// <summary>
        /// The start date of the banner item
        /// </summary>
        public DateTime StartDate
        {
            get { return this.m_StartDate; }
        }

        /// <summary>
        /// The end date of the banner item
        /// </summary>
        public DateTime EndDate
        {
            get { return this.m_EndDate; }
        }

        /// <summary>
        /// The resource Id of the content to be downloaded and displayed
        /// </summary>
        public string Image1ResourceId
        {
            get
            {
                // An unset resource id gives an empty string instead of going to the repository
                // lookup.
                if (string.IsNullOrEmpty(this.m_Image1ResourceId))
                {
                    return string.Empty;
                }
                // Converts the resource id into a resolved URI string each time the getter runs.
                return WebViewUtil.GetRepositoryItem(this.m_Image1ResourceId).ResolvedUri.ToString();
            }
        }

    /// <summary>
        /// Update the instances members from the passed in value table
        /// </summary>
        /// <param name="values">The values with which to update the instance with</param>
        /// <param name="tx">The IORMTransaction Object</param>
        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            base.UpdateValues(values, tx);

            ORMHelper.AssignValue(this, "Priority", values, ref m_Priority);
            ORMHelper.AssignValue(this, "StartDate", values, ref m_StartDate);
            ORMHelper.AssignValue(this, "EndDate", values, ref m_EndDate);
            // Language is already read by the base UpdateValues; here it is assigned again from
            // the same column.
            ORMHelper.AssignValue(this, "Language", values, ref m_Language);

            ORMHelper.AssignValue(this, "SecondsOnScreen", values, ref m_SecondsOnScreen);
            ORMHelper.AssignValue(this, "PrimaryLink", values, ref m_PrimaryLink);
            ORMHelper.AssignValue(this, "Image1ResourceId", values, ref m_Image1ResourceId);
        }
    }
}
