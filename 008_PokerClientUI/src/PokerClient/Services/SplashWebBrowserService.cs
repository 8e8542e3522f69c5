/*
 * Exposes the internal web browser service, created for a given parent window, under the
 * ISplashWebBrowserService interface without adding behaviour.
 */
namespace PokerClient.Services
{
	#region Using Directives

	using System.Windows;

	using TORRILOR.Service;
	using TORRILOR.Web;

	using PokerClient.UI.Windows;

	#endregion Using Directives

	public class SplashWebBrowserService : InternalWebBrowserService, ISplashWebBrowserService
	{
		#region Construction

		public SplashWebBrowserService(Window parent)
			: base(parent)
		{

		}
		#endregion Construction
	}
}
