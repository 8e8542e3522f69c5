namespace TORRILOR.Web
{
    /// <summary>
    /// The browser service that opens links outside the client, for links that ask for an
    /// external browser.
    /// </summary>
    public interface IExternalWebBrowserService : IWebBrowserService
    {
    }
}
