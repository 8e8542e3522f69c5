/*
 * Lobby tab that shows a web page. WebViewUtil.GetUrl resolves the stored link string into a
 * WebLink, whose RequiresLogin flag is copied to the base view and whose ResolvedUri is exposed as
 * Uri.
 */
using TORRILOR.Localization;
using TORRILOR.Util;
using TORRILOR.Web;
using System;
using System.Runtime.Serialization;

namespace PokerClient.UI.LobbyViews
{
    [Serializable]
    public class WebLobbyView : BaseLobbyView
    {
        public WebLobbyView(string link, string parentGame)
        {
            base.Type = LobbyViewType.Web;
            this.ParentGame = parentGame;
            this.m_Link = link;
            this.m_WebLink = WebViewUtil.GetUrl(this.m_Link);
            base.RequiresLogin = this.m_WebLink.RequiresLogin;
        }

        /// <summary>
        /// Only m_Link is serialized, so after deserialization the WebLink and RequiresLogin are
        /// resolved again from it.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            this.m_WebLink = WebViewUtil.GetUrl(this.m_Link);
            base.RequiresLogin = this.m_WebLink.RequiresLogin;
        }

        public string Link
        {
            get
            {
                return this.m_Link;
            }
            set
            {
                this.m_Link = value;
            }
        }

        /// <summary>
        /// Returns the link as it was resolved at construction or deserialization.
        /// </summary>
        public Uri Uri
        {
            get
            {
                return this.m_WebLink.ResolvedUri;
            }
        }

        [NonSerialized]
        private WebLink m_WebLink;

        private string m_Link;
    }
}
