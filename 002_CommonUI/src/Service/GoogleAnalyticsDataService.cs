namespace CommonUI.Service
{
    /// <summary>
    /// Sends the start's analytics hit: loads the skin's analytics page ("URL_GoogleAnalytics") in
    /// the hidden browser, which reports the visit itself.
    /// </summary>
    public class GoogleAnalyticsDataService : HiddenBrowserPageService<GoogleAnalyticsDataService>
    {
        /// <summary>The skin value holding the page's address.</summary>
        public const string SkinValueName = "URL_GoogleAnalytics";

        /// <summary>
        /// Loads the page; OnCompleted follows.
        /// </summary>
        public void SendData()
        {
            LoadPage(SkinValueName);
        }
    }
}
