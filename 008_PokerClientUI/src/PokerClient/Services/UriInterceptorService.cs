/*
 * Turns browser URIs into application actions and returns a UriInterceptorCommand that tells the
 * caller what was done. ProcessUri resolves skin properties in the text and handles blank pages,
 * window.close() and URL_ named links. It then accepts only four fixed http prefixes, strips the
 * prefix, splits the rest into a name/value map and dispatches on its Method (or MethodName)
 * value. Most branches execute a PokerApplicationCommands routed command against the calling
 * control or the window above it. WatchTable and LoginWithToken block on lobby requests for up to
 * 30 seconds per request, and WatchTable reuses one filter stored in watchTableFilter across
 * calls.
 */
namespace PokerClient.Services
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Text;
	using System.Timers;
	using System.Windows;

	using TORRILOR.Game.Common;
	using TORRILOR.Game.Poker;
	using TORRILOR.Game.Poker.Headers;
	using TORRILOR.Localization;
	using TORRILOR.Lobby;
	using TORRILOR.Lobby.Filters;
	using TORRILOR.Model;
	using TORRILOR.Service;
	using TORRILOR.Skinning;
	using TORRILOR.Threading;
	using TORRILOR.Util;
	using TORRILOR.Util.Collections;
	using TORRILOR.View;
	using TORRILOR.Web;

	using CommonUI.Util;
	using CommonUI.Windows;

	using PokerClient.UI;
	using PokerClient.UI.Filters;

	using System.Windows.Input;

	#endregion Using Directives

	public class UriInterceptorService : BaseTORRILORService<UriInterceptorService>, IUriInterceptor
	{
		#region Vars and Properties

		/// <summary>
		/// These are the only accepted prefixes. They are compared case-insensitively with the
		/// invariant culture, and any other URI that gets past the URL_ handling returns None.
		/// </summary>
		const string WEBCLIENT_PREFIX = "http://cakepokerclient/";
		const string PARTNERINTEGRATION_PREFIX = "http://cakepartnerintegration/";
		const string LEAGUEINTEGRATION_PREFIX = "http://playdataclient/";
		const string REVOLUTIONINTEGRATION_PREFIX = "http://gamesnetworkclient/";

		private TORRILOR.Util.LogChannel m_LogChannel;

		#endregion Vars and Properties

		#region Constructor

		public UriInterceptorService()
			: base(false)
		{
			m_LogChannel = TORRILOR.Util.Log.FindOrCreate("Browser");
		}

		#endregion Constructor

		#region IUriInterceptor Members

		/// <summary>
		/// uiControl may be null or any object. It is used only as a routed-command target, through
		/// as IInputElement, and as the starting point for finding the enclosing Window.
		/// </summary>
		public UriInterceptorCommand ProcessUri(System.Uri uri, object uiControl)
		{
			// Whitespace is trimmed before skin property references are resolved, so every check
			// below sees the resolved text.
			string sUri = uri.ToString().Trim();
			sUri = TORRILOR.Skinning.Skin.Current.ResolvePropertyValue(sUri);

			if(sUri.Equals("about:blank"))
			{
				return UriInterceptorCommand.None;
			}

			// This tests Contains, not equality, so the text window.close() anywhere in the URI
			// closes the browser.
			if (sUri.Contains("window.close()"))
			{
				return UriInterceptorCommand.Close;
			}

			//process URL_ tokens
			if (sUri.StartsWith("URL_"))
			{
				WebLink link;
				try
				{
					// Example: URL_Foo parses Foo case-insensitively as a SkinUrlPropertyNames
					// member. A name that is not a member throws, and the catch then looks the
					// whole string up as an inline skin value instead.
					var prop = (SkinUrlPropertyNames)Enum.Parse(typeof(SkinUrlPropertyNames), StringUtil.RightOf(sUri, "URL_"), true);
					link = TORRILOR.Util.WebViewUtil.GetUrl(prop);
				}
				catch (Exception)
				{
					//not a property on named urls... maybe the value is a WebLink as an inline property:
					link = Skin.Current.GetValue(sUri, null) as WebLink;
				}
				// If no link is found, control falls through to the prefix check below, which a
				// URL_ string does not pass, so None is returned.
				if (link != null)
				{
					// Only a NewWindow parameter whose value is exactly "true" (case-sensitive)
					// opens a separate window. A missing parameter or any other value uses the
					// normal display command.
					WebLinkParameter newWindowParam = link.Parameters.Find(delegate(WebLinkParameter p) { return p.Name == "NewWindow"; });
					if (newWindowParam != null && newWindowParam.Value == "true")
					{
						PokerApplicationCommands.DisplayWebLinkNewWindow.Execute(link, uiControl as IInputElement);
					}
					else
					{
						PokerApplicationCommands.DisplayWebLink.Execute(link, uiControl as IInputElement);
					}
					return UriInterceptorCommand.OpenNamedUrl;
				}
			}

			//if we have something in the URl that isn't http:// see if it is a registered protocol
			if (!sUri.StartsWith(WEBCLIENT_PREFIX, true, CultureInfo.InvariantCulture) &&
				!sUri.StartsWith(PARTNERINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture) &&
				!sUri.StartsWith(LEAGUEINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture) &&
				!sUri.StartsWith(REVOLUTIONINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture))
			{
				return UriInterceptorCommand.None;
			}

			// strCmd becomes the text after whichever prefix matched. The prefixes are distinct,
			// so at most one branch applies.
			string strCmd = string.Empty;
			if (sUri.StartsWith(WEBCLIENT_PREFIX, true, CultureInfo.InvariantCulture))
			{
				strCmd = sUri.Substring(WEBCLIENT_PREFIX.Length);
			}
			else if (sUri.StartsWith(PARTNERINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture))
			{
				strCmd = sUri.Substring(PARTNERINTEGRATION_PREFIX.Length);
			}
			else if (sUri.StartsWith(LEAGUEINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture))
			{
				strCmd = sUri.Substring(LEAGUEINTEGRATION_PREFIX.Length);
			}
			else if (sUri.StartsWith(REVOLUTIONINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture))
			{
				strCmd = sUri.Substring(REVOLUTIONINTEGRATION_PREFIX.Length);
			}


			//Parse URL param
			string urlParamValue = string.Empty;
			if (sUri.StartsWith(PARTNERINTEGRATION_PREFIX, true, CultureInfo.InvariantCulture))
			{
				int i = strCmd.IndexOf("&url=");
				if (i >= 0)
				{
					strCmd = strCmd.Substring(0, i + 6);
					urlParamValue = sUri.Substring(PARTNERINTEGRATION_PREFIX.Length).Substring(i + 5);
				}
			}

            NamedArgumentList map = new NamedArgumentList();
			
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// The whole command is unescaped before it is split, so an escaped & or = becomes a
			// separator. Any exception is swallowed and leaves the dictionary empty.
			try
			{
				strCmd = Uri.UnescapeDataString(strCmd);
				dictionary = StringUtil.BuildKeyValuePairDictionary(
					strCmd.Split('&'),
					'=',
					false);
			}
			catch (Exception)
			{ }

			// Entries with an empty value are dropped, so a key given as name= never reaches map,
			// and Get returns its default for it.
			foreach (var key in dictionary.Keys)
			{
				var value = dictionary[key];
				if (!string.IsNullOrEmpty(value))
				{
                    if (StringUtil.MatchText(key, UrlParameter.Url.ToString()))
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (var k in dictionary.Keys)
                        {
                            UrlCommand command = EnumValueConverter<UrlCommand>.Instance.Convert(k);
                            UrlParameter parameter = EnumValueConverter<UrlParameter>.Instance.Convert(k);
                            if (command == UrlCommand.None && parameter == UrlParameter.None)
                            {
                                if (!StringUtil.ContainsText(value, "?") && sb.Length == 0)
                                {
                                    sb.Append(string.Format("?{0}={1}", Uri.UnescapeDataString(k), Uri.UnescapeDataString(dictionary[k])));
                                }
                                else
                                {
                                    sb.Append(string.Format("&{0}={1}", Uri.UnescapeDataString(k), Uri.UnescapeDataString(dictionary[k])));
                                }
                            }
                        }
                        if (sb.Length > 0)
                        {
                            value += sb.ToString();
                        }
                    }


					// Keys and values are unescaped again here, on top of the unescape applied to
					// strCmd above.
					map.Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
				}
			}

			// From here on, strCmd is used only in the unhandled-command warning at the end.
			strCmd = Uri.UnescapeDataString(strCmd);

			// Method takes precedence; MethodName is read only when Method is missing or empty.
			string methodName = (string)map.Get("Method", string.Empty);
			if (string.IsNullOrEmpty(methodName))
			{
				methodName = (string)map.Get("MethodName", string.Empty);
			}

			// window is the nearest Window ancestor of uiControl in the visual tree. It stays null
			// when uiControl is null or not a DependencyObject, and the commands below are then
			// executed with a null target.
			Window window = null;
			if (uiControl != null && uiControl is DependencyObject)
			{
				window = (Window)VisualTreeSearch.FindByParentType((DependencyObject)uiControl, typeof(Window));
			}

			#region Interceptor statements

			// Names are compared through StringUtil.MatchText, and the first matching branch
			// returns, so the order of these checks decides which handler runs.
			if (StringUtil.MatchText(methodName, "closeWindow"))
			{
				return UriInterceptorCommand.Close;
			}
            if (StringUtil.MatchText(methodName, "OpenCasinoGame"))
            {

                var ProviderCode = (string)map.Get("ProviderCode", "");
                var ExternalGameCode = (string)map.Get("ExternalGameCode", "");
                // Both codes are required. If either is missing, nothing is launched and None is
                // returned, so the browser stays open.
                if (string.IsNullOrEmpty(ProviderCode) || string.IsNullOrEmpty(ExternalGameCode))
                {
                    return UriInterceptorCommand.None;
                }

                PokerApplicationCommands.OpenCasinoGame.Execute(
                        new[] { ProviderCode,ExternalGameCode },
                        window);
                return UriInterceptorCommand.Close;
            }

			if (StringUtil.MatchText(methodName, "showMessage"))
			{
				// The text parameter, or "(empty)" when it is missing, is shown through the
				// window's own ShowMessage when the window is a BaseWindow, and in a plain
				// MessageBox otherwise.
				string messageText = (string)map.Get("text", "(empty)");
				if (window is BaseWindow)
				{
					((BaseWindow)window).ShowMessage(new TranslatedText(
					   TranslationId.Cake_ServerMessage, messageText));
				}
				else
				{
					MessageBox.Show(messageText);
				}
				return UriInterceptorCommand.ShowMessage;
			}

			// Builds a WebLink from a named skin URL (the partner url split off earlier, or
			// NamedUrl) or from a literal url parameter. It then displays the link directly, or
			// hands it to the license command when a known eula is given. width and height, with
			// 800 and 600 as the fallback values, are applied only to the literal-url link.
			if (StringUtil.MatchText(methodName, "newWindow"))
			{
				int width = ConvertUtil.ToIntInvariant((string)map.Get("width", "800"), 800);
				int height = ConvertUtil.ToIntInvariant((string)map.Get("height", "600"), 600);
				string title = (string)map.Get("title", "");

				string windowType = (string)map.Get("WindowType", "");
				string namedUrl = !string.IsNullOrEmpty(urlParamValue) ? urlParamValue : (string)map.Get("NamedUrl", "");
				bool bstatusbar = ConvertUtil.ToBool((string)map.Get("statusbar", "true"), true);
				bool allowResize = ConvertUtil.ToBool((string)map.Get("AllowResize", "true"), true);
				bool reUseWindow = ConvertUtil.ToBool((string)map.Get("ReUse", "true"), true);
				bool showCloseButton = ConvertUtil.ToBool((string)map.Get("ShowCloseButton", "true"), true);
				string eula = (string)map.Get("eula", string.Empty);
				string eulaContent = string.Empty;
				if (!string.IsNullOrEmpty(eula))
				{
					// Example: eula=Casino becomes RTF_Casino. It is kept only if LicenseManager
					// returns a license URI for it; otherwise eulaContent stays empty and the link
					// is displayed with no license step.
					eulaContent = eula.StartsWith("RTF_") ? eula : "RTF_" + eula;
					eulaContent = TORRILOR.Game.Common.LicenseManager.GetLicenseUri(eulaContent) != null ? eulaContent : string.Empty;
				}

				var windowName = (string)map.Get("WindowName", "");

				WebLink webLink;
				if (!string.IsNullOrEmpty(namedUrl))
				{
					try
					{
						// The split-off partner url wins over NamedUrl and is looked up by string,
						// with internal navigation turned off.
						if (!string.IsNullOrEmpty(urlParamValue))
						{
							webLink = TORRILOR.Util.WebViewUtil.GetUrl(urlParamValue);
							DebugUtil.AssertNotNull(webLink);
							webLink.ShowInternalNavigation = false;
						}
						else
						{
							// Enum.Parse here is case-sensitive, unlike the URL_ lookup above. An
							// unknown name throws and is caught below.
							var prop = (SkinUrlPropertyNames)Enum.Parse(typeof(SkinUrlPropertyNames), namedUrl);
							webLink = TORRILOR.Util.WebViewUtil.GetUrl(prop);
							DebugUtil.AssertNotNull(webLink);
						}
						webLink.AllowResize = allowResize;
						webLink.ShowStatusBar = bstatusbar;
						webLink.Height = webLink.Height; //taking the height from the namedUrl
						webLink.Width = webLink.Width;
					}
					catch (Exception caughtException)
					{
						Log.Error(caughtException);
						ExceptionUtil.Swallow(caughtException);
						return UriInterceptorCommand.NewWindow;
					}
				}
				else
				{
					Uri webUri;
					try
					{

						string url = (string)map.Get("url", "");
						// The nickname placeholder is replaced with the logged-in user's nickname,
						// or with an empty string when no one is logged in. new Uri then throws on
						// a relative or malformed url, and that exception is logged and swallowed
						// below.
						if(url.Contains("[CAKE_NICK_NAME]"))
						{
							url = url.Replace("[CAKE_NICK_NAME]", ServiceLocator.Get<GameLobby>().IsLoggedIn ? ServiceLocator.Get<GameLobby>().User.NickName : string.Empty);
						}
						
						webUri = new Uri(url);
					}
					catch (Exception caughtException)
					{
						Log.Error(caughtException);
                        ExceptionUtil.Swallow(caughtException);
						return UriInterceptorCommand.NewWindow;
					}
					// Literal urls get the requested size, no default parameters and no internal
					// navigation, and keep WindowName for the display command.
					webLink = new WebLink(webUri, width, height, false);
					webLink.AddDefaultParameters = false;
					webLink.ShowInternalNavigation = false;
					webLink.ShowStatusBar = bstatusbar;
					webLink.AllowResize = allowResize;
					webLink.WindowName = windowName;
					webLink.ShowCloseButton = showCloseButton;
				}

                // WindowType=external, compared with MatchText, sends the link to an external
                // browser in both branches above.
                webLink.ExternalBrowser = StringUtil.MatchText(windowType, "external");

				RoutedCommand routedCommand;
                // ReUse defaults to true, so a separate new window is used only when ReUse
                // converts to false and no WindowName is given.
                if (reUseWindow || !string.IsNullOrEmpty(windowName))
				{
					routedCommand = PokerApplicationCommands.DisplayWebLink;
				}
				else
				{
					routedCommand = PokerApplicationCommands.DisplayWebLinkNewWindow;
				}

				if (string.IsNullOrEmpty(eulaContent))
				{
					routedCommand.Execute(webLink, uiControl as IInputElement);
				}
				else
				{
					// With a valid eula, the license info, the chosen display command, the link
					// and the target are bundled into one array for ProcessLicense. The display
					// command is not executed here in that case.
					SkinLicense eulaWindowInfo = new SkinLicense()
					{
						Name = eula,
						Content = eulaContent,
						AllowAcceptAndNeverShowAgain = true,
						Title = "Dialog_License_TitleCasino",
					};

					object[] eulaParams = new object[] { eulaWindowInfo, routedCommand, webLink, uiControl as IInputElement };

					PokerApplicationCommands.ProcessLicense.Execute(
						eulaParams,
						uiControl as IInputElement);
				}
				return UriInterceptorCommand.NewWindow;
			}

			// This and the lobby-selection branches below execute their display command with no
			// parameter against the found window, and return the matching command.
			if (StringUtil.MatchText(methodName, "SelectTournaments"))
			{
				PokerApplicationCommands.DisplayTournamentsLobby.Execute(null, window);
				return UriInterceptorCommand.SelectTournaments;
			}

			if (StringUtil.MatchText(methodName, "RedeemTournament"))
			{
				var tournamentID = (string)map.Get("TournamentID", "-1");
				MessageBox.Show("TODO: implement RedeemTournament");
				return UriInterceptorCommand.RedeemTournament;
			}

			if (StringUtil.MatchText(methodName, "OpenTournament"))
			{
				// -1 marks an absent id. TournamentID is tried first, then TSID, which opens a TS
				// lobby instead. OpenTournament is returned even when neither id is given.
				string tournamentID = (string)map.Get("TournamentID", "-1");
                if(!tournamentID.Equals("-1"))
                {
					PokerApplicationCommands.OpenTournamentLobby.Execute(tournamentID, window);
                }
                else
                {
                    tournamentID = (string)map.Get("TSID", "-1");
                    if (!tournamentID.Equals("-1"))
                    {
                        PokerApplicationCommands.OpenTSLobby.Execute(tournamentID, window);
                    }
                }
				return UriInterceptorCommand.OpenTournament;
			}

			if (StringUtil.MatchText(methodName, "SelectWelcome"))
			{
				PokerApplicationCommands.DisplayIntroPage.Execute(null, window);
				return UriInterceptorCommand.SelectWelcome;
			}

			if (StringUtil.MatchText(methodName, "SelectRingGames"))
			{
				PokerApplicationCommands.DisplayRinggamesLobby.Execute(null, window);
				return UriInterceptorCommand.SelectRingGames;
			}

			if (StringUtil.MatchText(methodName, "SelectSitNGos"))
			{
				PokerApplicationCommands.DisplaySitnGoLobby.Execute(null, window);
				return UriInterceptorCommand.SelectSitNGos;
			}

			if (StringUtil.MatchText(methodName, "SelectCeeloLobby"))
			{
				PokerApplicationCommands.DisplayCeeloLobby.Execute(null, window);
				return UriInterceptorCommand.SelectCeeloLobby;
			}

			if (StringUtil.MatchText(methodName, "SelectBlackJack"))
			{
				PokerApplicationCommands.DisplayBlackJackLobby.Execute(null, window);
				return UriInterceptorCommand.SelectBlackJackLobby;
			}

            if (StringUtil.MatchText(methodName, "SelectJackPot"))
            {
                PokerApplicationCommands.DisplayJackPotLobby.Execute(null, window);
                return UriInterceptorCommand.SelectJackPotLobby;
            }

            if (StringUtil.MatchText(methodName, "WatchTable"))
            {
				// For a BaseWindow, a modal progress dialog that cannot be cancelled stays up
				// while WatchTable blocks, and is closed afterwards. WatchTable's result is
				// ignored, so WatchTable is returned even when no table was opened.
				if(window is BaseWindow)
				{
					IProgress progress = new SimpleProgress {CanCancel = false, IsComplete = false};
					IDialogContent dialog = ((BaseWindow)window).GetService<TORRILOR.View.IDialogServices>().ShowProgress(progress,
						PDialogModalMode.Modal, false);
					WatchTable(window);
					dialog.Close(PDialogResult.OK);
				}
				else
				{
					WatchTable(window);
				}
                return UriInterceptorCommand.WatchTable;
            }

            if (StringUtil.MatchText(methodName, "LoginWithToken"))
            {
                // The ST value becomes the token, -1 when it is missing. Close is returned only
                // when the login reports success and the lobby is still logged in when checked
                // again.
                var token = (string)map.Get("ST", "-1");
                IProgress progress = new SimpleProgress { CanCancel = false, IsComplete = false };
                IDialogContent dialog = window is BaseWindow ? ((BaseWindow)window).GetService<TORRILOR.View.IDialogServices>().ShowProgress(progress,
                    PDialogModalMode.Modal, false) : null;
                bool result = LoginWithToken(window, token);
                if (dialog != null)
                {
                    dialog.Close(PDialogResult.OK);
                }
                if (result && ServiceLocator.Get<GameLobby>().IsLoggedIn == true)
                {
                    return UriInterceptorCommand.Close;
                }
                else
                {
                    return UriInterceptorCommand.LoginWithTokenFail;
                }
            }

			#endregion Interceptor statements

			Log.Warning("Unhandled uri command: " + strCmd);

			return UriInterceptorCommand.None;

		}

		#endregion IUriInterceptor Members

        #region Support methods

        /// <summary>
        /// Runs synchronously: it starts a lobby login with an ST:-prefixed credential and waits up
        /// to 30000 ms. On timeout it returns false and shows nothing. On a completed error, the
        /// error is shown only when the window supplies dialog services. The result is the lobby's
        /// logged-in state.
        /// </summary>
        bool LoginWithToken(Window parentWindow, string token)
        {
            IDialogServices dialogs = parentWindow is BaseWindow ? ((BaseWindow)parentWindow).GetService<IDialogServices>() : null;
			var lobby = ServiceLocator.Get<GameLobby>();

            LoginCredential credentials = new LoginCredential("ST:" + token);

            LobbyRequestHandle handle = lobby.Login(credentials);

            // abort if timeout
            if (!SyncUtil.WaitOne(handle.Completed, 30000, false))
            {
                return false;
            }

            if (handle.IsError && dialogs != null)
            {
                dialogs.ShowError(ErrorFormatUtil.FormatMessage(handle), false);
            }

            return lobby.IsLoggedIn;
        }

        /// <summary>
        /// Blocks while it searches the lobby for a ring table. Each step refreshes the lobby
        /// through watchTableFilter, waiting up to 30000 ms per step, and the first non-empty list
        /// has a random game opened with OpenZone. The method returns false on any refresh timeout
        /// or when no step finds a table.
        /// </summary>
        bool WatchTable(Window parentWindow)
		{
			var lobby = ServiceLocator.Get<GameLobby>();

			// Look at Ring games at super short stakes.
			if (watchTableFilter == null)
			{
				watchTableFilter = new WatchTableRingGameFilter(0.1m, 1, 9);
			} else
			{
				watchTableFilter.UpdateVariables(0.1m, 1, 9);
			}

            // abort if timeout
			if (!SyncUtil.WaitOne(lobby.RefreshGames(watchTableFilter).Completed, 30000, false))
			{
				return false;
			}

            GameList list = lobby.Games(watchTableFilter);
			if (list.Count > 0)
            {
                GameHeader header = RandomUtil.RandomItem(list);
                PokerApplicationCommands.OpenZone.Execute(header, parentWindow);
				return true;
			}
			else
			{
				// First find the lowest available SNG stakes.
				var LowSNGStakes = new StakesTable();
				foreach (StakeRecord stake in AdvancedRingGameFilter.AvailableStakes.Items)
				{
					if (stake.Currency != CurrencyCode.XXX)
					{
						if (stake.High > 0.5m)
						{
							break;
						}
						if (stake.High <= 0 && stake.Low <= 0 && stake.Ante > 0.5m)
						{
							break;
						}
						LowSNGStakes.Items.Add(stake);
					}
				}

				// The loop walks the collected stakes from the last index down to 0 and wraps, and
				// each wrap raises the free-seat limit by one. On 9-seat tables the limit runs
				// 1..7, then on 6-seat tables 1..4; both rounds then repeat starting at 0. Example
				// with stakes A (index 0) and B (index 1): B/1, A/1, B/2, … A/7 on 9 seats, then
				// B/1 on 6 seats.
				bool useHighstake = true;
				int lowstakeindex = LowSNGStakes.Items.Count - 1;
				int iStakelevel = lowstakeindex;
				int iSeatsavail = 1;
				int iMaxSeats = 9;
				do
				{
					decimal iStakelvlViewed;
					// For an ante-only stake the ante becomes the filter's LowStake; otherwise the
					// stake's High value does.
					if (LowSNGStakes.Items[iStakelevel].High <= 0 && LowSNGStakes.Items[iStakelevel].Low <= 0 && LowSNGStakes.Items[iStakelevel].Ante > 0)
					{
						iStakelvlViewed = LowSNGStakes.Items[iStakelevel].Ante;
					}
					else
					{
						iStakelvlViewed = LowSNGStakes.Items[iStakelevel].High;
					}
					watchTableFilter.UpdateVariables(iStakelvlViewed, iSeatsavail, iMaxSeats);
                    // abort if timeout
					if (!SyncUtil.WaitOne(lobby.RefreshGames(watchTableFilter).Completed, 30000, false))
					{
						return false;
					}
                    list = lobby.Games(watchTableFilter);

					// Steps to the next lower index and wraps from 0 back to the last index. Only
					// a wrap raises the free-seat limit.
					iStakelevel = iStakelevel == 0 ? lowstakeindex : iStakelevel - 1;
					iSeatsavail = iStakelevel == lowstakeindex ? iSeatsavail + 1 : iSeatsavail;
					if (iStakelevel == lowstakeindex && iSeatsavail > (iMaxSeats - 2))
					{
						iSeatsavail = useHighstake ? 1 : 0; // do NOT look for 8 max tables because Heads Up isn't all that exciting.
						iMaxSeats = iMaxSeats == 9 ? 6 : 0;
						// After the first pass over both table sizes, seat limits restart at 0,
						// which admits only full tables at that step. After the second pass over
						// both sizes, the loop breaks.
						if (useHighstake && iMaxSeats == 0)
						{
							useHighstake = false; // we need to start checking Lowstake Tables if HighStakes are not found with Seats of 1 and 2.
							iSeatsavail = 0;
							iMaxSeats = 9;
						}
						else if (iMaxSeats == 0)
						{
							break;
						}
					}
				} while (list.Count == 0);	// While we have not yet found a table

				if (list.Count > 0)					// If a table was found yet, we broke out of it - so open the sucker.
				{
                    GameHeader header = RandomUtil.RandomItem(list);
                    PokerApplicationCommands.OpenZone.Execute(header, parentWindow);
					return true;
				}
				else							// No tables at all was found, so fill find the lowest table and make one at the lowest stake
				{
					// As a last resort it searches 9-seat tables at the last collected stake with
					// 1 to 9 free seats, that is, any 9-seat table that is not full.
					if (LowSNGStakes.Items[lowstakeindex].High <= 0 && LowSNGStakes.Items[lowstakeindex].Low <= 0 && LowSNGStakes.Items[lowstakeindex].Ante > 0)
					{
						watchTableFilter.UpdateVariables(LowSNGStakes.Items[lowstakeindex].Ante, 9, 9);
					}
					else
					{
						watchTableFilter.UpdateVariables(LowSNGStakes.Items[lowstakeindex].High, 9, 9);
					}
                    // abort if timeout
					if (!SyncUtil.WaitOne(lobby.RefreshGames(watchTableFilter).Completed, 30000, false))
					{
						return false;
					}
                    list = lobby.Games(watchTableFilter);
					if (list.Count > 0)	// If a table was found at the index, we broke out of it - so open the sucker.
					{
                        GameHeader header = RandomUtil.RandomItem(list);
                        PokerApplicationCommands.OpenZone.Execute(header, parentWindow);
						return true;
					}

					return false;
				}
			}
		}
		#region WatchTableRingGameFilter

        /// <summary>
        /// Used only by WatchTable. On top of what the base RingGameFilter requires, it keeps
        /// real-money no-limit ring tables with a given stake, seat count and free-seat range.
        /// </summary>
        class WatchTableRingGameFilter : RingGameFilter
        {
            public WatchTableRingGameFilter(decimal lowStake, int seatsAvailable, int maxSeats)
                : base("WatchTableRingGameFilter", TranslatedText.Empty, null)
            {
                LowStake = lowStake;
                SeatsAvailable = seatsAvailable;
                MaxSeats = maxSeats;
            }

            public decimal LowStake
            {
                get;
                private set;
            }

            public int SeatsAvailable
            {
                get;
                private set;
            }

            public int MaxSeats
            {
                get;
                private set;
            }

            /// <summary>
            /// All three criteria are set before the change notification is raised, so the
            /// notification never sees a partly updated filter.
            /// </summary>
            public void UpdateVariables(decimal lowStake, int seatsAvailable, int maxSeats)
            {
                LowStake = lowStake;
                SeatsAvailable = seatsAvailable;
                MaxSeats = maxSeats;

                NotifyFilterChanged(false);
            }

            public override bool Include(GameHeader header)
            {
                if (!base.Include(header))
                {
                    return false;
                }

                var h = header as RingGameHeader;

                if (h == null)
                {
                    return false;
                }

                if (!h.Currency.IsRealMoney())
                {
                    return false;
                }

                if (h.Limit != PokerLimitType.NoLimit)
                {
                    return false;
                }

                // Ante-only tables (no blinds) are matched on their ante, and all others on their
                // Low blind; either must equal LowStake exactly.
                if (h.Stakes.Low <= 0 && h.Stakes.High <= 0 && h.Stakes.Ante > 0)
                {
                    if (h.Stakes.Ante != LowStake)
                    {
                        return false;
                    }
                }
                else if (h.Stakes.Low != LowStake)
                {
                    return false;
                }

                if (h.MaxSeats != MaxSeats)
                {
                    return false;
                }

                // free = MaxSeats - PlayersPlaying. With SeatsAvailable 0, only full tables pass;
                // with n > 0, tables with 1..n free seats pass. Example: 9 seats with 7 playing
                // gives 2 free, which passes for n = 2 or 3 but not for 0 or 1.
                int availableSeats = h.MaxSeats - h.PlayersPlaying;
                if ((SeatsAvailable != 0 && availableSeats == 0) || availableSeats > SeatsAvailable)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Queries only the Texas Hold'em ring-game branch with no clause, and Include then
            /// does the detailed filtering.
            /// </summary>
            public override void GetLobbyQuery(out string query, out string clause)
            {
                clause = "";
                query = "/RG/TexasHoldem/*";
            }
        }
		#endregion WatchTableFilteration

		#endregion Support methods

		#region Members

		/// <summary>
		/// Shared by successive WatchTable calls and created on first use.
		/// </summary>
		private WatchTableRingGameFilter watchTableFilter;

		#endregion Members
	}
}
