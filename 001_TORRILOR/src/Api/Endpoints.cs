/*
 * Four named-pipe addresses on localhost, one per endpoint, held as compile-time constants for WCF
 * services on both ends of a connection.
 */
using System.IO.Pipes;
using System.ServiceModel;

namespace TORRILOR.Api
{
	public static class Endpoints
	{
		public const string POKER_NOTIFIER = "net.pipe://localhost/PokerNotifier";
		public const string POKER_CLIENT = "net.pipe://localhost/PokerClient";
		public const string PLUGIN_CONTAINER = "net.pipe://localhost/PluginContainer";
		public const string PLUGIN_HOST = "net.pipe://localhost/PluginHost";
	}
}
