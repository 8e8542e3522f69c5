/*
 * Parameter names for URL handling, with None as the zero default.
 */
namespace PokerClient.Services {
	public enum UrlParameter {
		None,
		Method,
		MethodName,
		Text,
		Height,
		Width,
		Title,
		WindowType,
		NamedUrl,
		StatusBar,
		AllowResize,
		Eula,
		Url,
		WindowName,
		TournamentId
	}
}
