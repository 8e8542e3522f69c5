/*
 * Keeps a site's extended ORM record at "/{siteId}/Extended" and the campaign ids it refers to.
 * Each ORM update parses the comma-separated CampaignRefs value into a new id list and deletes the
 * campaign entries whose ids dropped out. RefreshCampaignContent re-reads the current two-letter
 * language and sends Banner and News queries for every stored id.
 */
using System;
using System.Collections.Generic;
using TORRILOR.Localization;
using TORRILOR.Model.ORM;
using TORRILOR.Service;

namespace TORRILOR.Lobby.Controllers
{
    internal class SiteInformation : ORMBase
    {
        private readonly DefaultLobbyController _lobbyController;

        public SiteInformation(DefaultLobbyController lobbyController, string siteId)
        {
            if (lobbyController == null)
                throw new ArgumentNullException("lobbyController");

            _lobbyController = lobbyController;
            _campaignIds = new List<int>();
            _campaignLanguageCode = ServiceLocator.Get<LocalizationManager>().TwoLetterLanguageCode;

            // The transaction is disposed as soon as InitORM returns, because the using statement
            // covers only that one call.
            using (IORMTransaction tx = ServiceLocator.Get<ORMManager>().Begin())
                InitORM("/" + siteId + "/Extended", null, tx);
        }

        private List<int> _campaignIds;
        private string _campaignLanguageCode;

        /// <summary>
        /// The language code is re-read first, so the query paths use the language that is current
        /// now rather than the one captured at construction.
        /// </summary>
        public void RefreshCampaignContent()
        {
            _campaignLanguageCode = ServiceLocator.Get<LocalizationManager>().TwoLetterLanguageCode;

            foreach (int campaignId in _campaignIds)
            {
                _lobbyController.SendQuery("/Campaigns/" + _campaignLanguageCode + "/" + campaignId + "/Banner", string.Empty, true);
                _lobbyController.SendQuery("/Campaigns/" + _campaignLanguageCode + "/" + campaignId + "/News", string.Empty, true);
            }
        }

        public override void UpdateValues(ORMValueTable values, IORMTransaction tx)
        {
            try
            {
                base.UpdateValues(values, tx);

                string campaignRefs = string.Empty;
                // The campaign list is rebuilt only when CampaignRefs is present in this update;
                // otherwise the previous ids are kept.
                if (ORMHelper.AssignValue(this, "CampaignRefs", values, ref campaignRefs))
                {
                    List<int> newCampaignIds = new List<int>();

                    // Parts that don't parse, or that are zero or negative, are dropped. For
                    // example, "3,abc,-1,7" yields [3, 7].
                    string[] campaigns = campaignRefs.Split(',');
                    foreach (string val in campaigns)
                    {
                        int id;
                        if (int.TryParse(val, out id) && id > 0)
                        {
                            newCampaignIds.Add(id);
                        }
                    }

                    foreach (int oldRefId in _campaignIds)
                    {
                        if (!newCampaignIds.Contains(oldRefId))
                        {
                            // Ids dropped from the list have their campaign entry deleted within
                            // the same transaction, under the language code held at that moment.
                            tx.Delete("/Campaigns/" + _campaignLanguageCode + "/" + oldRefId);
                        }
                    }

                    _campaignIds = new List<int>(newCampaignIds);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller's update still fails.
                TORRILOR.Util.Log.Error("Error loading the campaigns: " + ex.Message, null);
                throw;
            }
        }
    }
}
