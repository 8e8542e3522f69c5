namespace TORRILOR.Model
{
    using System;
    using System.Linq;

    using TORRILOR.Util;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The lobby banner item
    /// </summary>
    public class BannerItem : SecondGenerationNotificationItem
    {        
        private string m_Image2ResourceId;

        /// <summary>
        /// Creates a new campaign banner item
        /// </summary>
        public BannerItem()
            : base()
        {
            // The constructor fixes the type, so the CampaignBanner type does not depend on server
            // data.
            this.NotificationType = Model.NotificationType.CampaignBanner;
            this.m_Image2ResourceId = string.Empty;
        }

        /// <summary>
        /// The resource Id of the content to be downloaded and displayed
        /// </summary>
        public string Image2ResourceId
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Image2ResourceId))
                {
                    return string.Empty;
                }
                // This follows the same empty-string rule as Image1ResourceId.
                return WebViewUtil.GetRepositoryItem(this.m_Image2ResourceId).ResolvedUri.ToString();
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
                        
            ORMHelper.AssignValue(this, "Image2ResourceId", values, ref m_Image2ResourceId);
        }
    }
}
