namespace TORRILOR.Web
{
    /// <summary>
    /// The browser service of the splash window, used while no other browser service is registered.
    /// </summary>
    public interface ISplashWebBrowserService : IWebBrowserService
    {
    }
}
