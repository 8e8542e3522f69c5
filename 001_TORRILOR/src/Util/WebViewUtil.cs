/*
 * Builds WebLink objects from skin configuration and hands URLs to the shell to open. A lookup
 * reads the skin value stored under "URL_" plus the enum name for an environment, accepts either a
 * WebLink or a plain string, and falls back to about:blank when the value is missing or unusable.
 * The hand-history, repository, avatar and gold-exchange builders start from such a link and
 * append query parameters. GetValue resolves named values from the skin, located services and the
 * logged-in lobby user, returning an empty string for user values when nobody is logged in.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using TORRILOR.Lobby;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Web;
using TORRILOR.Game.Common;

namespace TORRILOR.Util
{
    public static class WebViewUtil
    {
        /// <summary>
        /// Resolves the enum through GetUrl, which never returns null, then uses the WebLink
        /// overload.
        /// </summary>
        public static bool OpenExternalBrowser(SkinUrlPropertyNames link)
        {
            return OpenExternalBrowser(GetUrl(link));
        }

        public static bool OpenExternalBrowser(WebLink link)
        {
            // The assertion only logs, so a null link still reaches ResolvedUri; the exception is
            // caught and the method returns false.
            DebugUtil.AssertNotNull(link);
            try
            {
                return OpenExternalBrowser(link.ResolvedUri);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to launch process");
            }
            
            return false;
        }

        public static bool OpenExternalBrowser(string uri)
        {
            DebugUtil.AssertNotNullOrEmpty(uri);
            // After the assertion logs a warning, null or empty input returns false without
            // starting anything.
            if (string.IsNullOrEmpty(uri))
            {
                return false;
            }

            try
            {
                // new Uri throws for relative or malformed strings; the catch below turns that
                // into false.
                Uri target = new Uri(uri);
                Log.Info("Attempt to open external browser: " + target.GetLeftPart(UriPartial.Path));
                // true means only that Process.Start did not throw.
                Process.Start(target.AbsoluteUri);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to launch process");
            }

            return false;
        }

        public static bool OpenExternalBrowser(Uri uri)
        {
            // A null uri gets past this assertion but fails on the first property access inside
            // the try, so the method returns false.
            DebugUtil.AssertNotNull(uri);

            try
            {
                // AbsolutePath throws for a relative Uri; that exception is also caught and gives
                // false.
                Log.Info("Attempt to open external browser: " + uri.AbsolutePath);
                Process.Start(uri.AbsoluteUri);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to launch process");
            }

            return false;
        }

        /// <summary>
        /// GetUrl ORs this result into the link's own flag, so the list can add a login requirement
        /// but never clear one set in the skin; any value not listed returns false.
        /// </summary>
        public static bool RequiresLogin(SkinUrlPropertyNames url)
        {
            switch (url)
            {
                case SkinUrlPropertyNames.RewardsStore:
                case SkinUrlPropertyNames.RewardsDrariRos:
                case SkinUrlPropertyNames.RewardsGoldChips:
                case SkinUrlPropertyNames.RewardsGoldCardRace:
                case SkinUrlPropertyNames.RewardsGoldCards:
                case SkinUrlPropertyNames.RewardsDailyLottery:
                case SkinUrlPropertyNames.RewardsSummary:
                case SkinUrlPropertyNames.RewardsExchangeLogin:
                case SkinUrlPropertyNames.CashierResponsibleGaming:
                case SkinUrlPropertyNames.CashierDepositLimits:
                case SkinUrlPropertyNames.CashierTransfer:
                case SkinUrlPropertyNames.CashierHistory:
                case SkinUrlPropertyNames.CashierCashOut:
                case SkinUrlPropertyNames.CashierDeposit:
                case SkinUrlPropertyNames.CashierSummary:
                case SkinUrlPropertyNames.ReferAFriend:
                case SkinUrlPropertyNames.AccountSummary:
                case SkinUrlPropertyNames.AccountChangePassword:
                case SkinUrlPropertyNames.AccountChangePersonalDetails:
                case SkinUrlPropertyNames.AccountChangeEmail:
                case SkinUrlPropertyNames.AccountChangeNickname:
                case SkinUrlPropertyNames.AccountVIPStatus:
                case SkinUrlPropertyNames.AccountChangeAvatar:
                case SkinUrlPropertyNames.AccountValidateEmail:
                case SkinUrlPropertyNames.Casino:
                case SkinUrlPropertyNames.CasinoCardGames:
                case SkinUrlPropertyNames.CasinoSlotGames:
                case SkinUrlPropertyNames.Casino3DSlotGames:
                case SkinUrlPropertyNames.CasinoMiniGames:
                case SkinUrlPropertyNames.CasinoTableGames:
                case SkinUrlPropertyNames.CasinoVideoPoker:
                case SkinUrlPropertyNames.CasinoArcadeGames:
					return true;
				default:
					return false;
			}
        }

        /// <summary>
        /// Always false, so the OR in GetUrl leaves the skin's RequiresSiteId as it is.
        /// </summary>
        public static bool RequiresSiteId(SkinUrlPropertyNames url)
        {
            return false;
        }

        /// <summary>
        /// An explicit parameter name wins. Otherwise the token category picks the name, and
        /// unknown categories get "ST"; for example, category "GCEX" with no explicit name gives
        /// "SessionId".
        /// </summary>
        public static string GetSecurityTokenParameterName(WebLink link)
        {
            if (!string.IsNullOrEmpty(link.UserSecurityTokenParameter))
                return link.UserSecurityTokenParameter;

            switch (link.UserSecurityTokenCategory)
            {
                case "INSTADEAL": return "Session";
                case "GCEX": return "SessionId";
                default: return "ST";
            }
        }

        public static WebLink GetUrl(string tab)
        {
            WebLink link = null;
            object urlName = null;

            try
            {
                // Enum.Parse is case-sensitive and also accepts numeric strings. Any failure is
                // swallowed and leaves urlName null, so the string is then treated as a literal
                // URL.
                urlName = Enum.Parse(typeof(SkinUrlPropertyNames), tab);
            }
            catch (ArgumentException)
            {

            }
            catch (Exception)
            {

            }

            // Literal URLs get no default parameters, login or site-id handling; new Uri throws
            // here for a string that is not an absolute URI, and that exception reaches the
            // caller.
            if (urlName != null && urlName is SkinUrlPropertyNames)
            {
                link = GetUrl((SkinUrlPropertyNames)urlName);
            }
            else
            {
                link = new WebLink(new Uri(tab));
                link.AddDefaultParameters = false;
                link.RequiresLogin = false;
                link.RequiresSiteId = false;
            }

            return link;
        }

        public static WebLink GetUrl(SkinUrlPropertyNames tab)
        {
            // Uses the application's current environment; GetUrl(tab, env) does the lookup.
            return GetUrl(tab, TORRILORApplication.Current.Environment);
        }

        public static bool DoesUrlExist(SkinUrlPropertyNames urlName)
        {
            string key = "URL_" + urlName.ToString();
            // Uses the same key and lookup as GetUrl.
            object urlObject = TORRILOR.Skinning.Skin.Current.GetValue(key, TORRILORApplication.Current.Environment, null);

            //Allow for String or WebLink to be returned
            if (urlObject is string)
            {
                // An empty string counts as missing, although GetUrl would fail to parse it and
                // return about:blank.
                return !String.IsNullOrEmpty((string)urlObject);
            }
            else
            {
                // Any other non-null value, such as a WebLink, counts as present.
                return (urlObject != null);
            }
        }

        public static WebLink GetUrl(SkinUrlPropertyNames tab, TORRILOREnvironment env)
        {
            object urlObject = null;
            string key = string.Empty;

            //Get the WebLink representing a URL
            key = "URL_" + tab.ToString();
            urlObject = TORRILOR.Skinning.Skin.Current.GetValue(key, env, null);

            // A missing key is logged and answered with about:blank, so callers always receive a
            // non-null link.
            if (urlObject == null)
            {
                Log.Warning("Warning. Missing Url " + key);
                return new WebLink(new Uri("about:blank"));
            }

            try
            {
                //Allow for String or WebLink to be returned
                WebLink link = urlObject as WebLink;

                if (link == null)
                {
                    // A plain string is wrapped using the fixed constructor values 800, 600 and
                    // true. A string that is not an absolute URI, or a value of any other type,
                    // throws here and lands in the catch.
                    link = new WebLink(new Uri((string)urlObject), 800, 600, true);
                }

                // The OR can only add a requirement to what the skin value already carries.
                link.RequiresLogin |= RequiresLogin(tab);
                link.RequiresSiteId |= RequiresSiteId(tab);
                return link.Clone();//Make a copy so the page has its own settings.
            }
            catch (Exception ex)
            {
                // Build failures are logged and fall through to the about:blank result below.
                Log.Error(ex, "Error while building skin url " + key);
            }

            return new WebLink(new Uri("about:blank"));
        }

        public static WebLink GetHandHistroyUrl(string firstHandId, IList<string> handHistory, bool isFourColorDeck, CurrencyCode baseCurrency)
        {
            // Every id is followed by ";", including the last, so ["a","b"] gives "a;b;" and an
            // empty list gives an empty string.
            string handsContent = string.Empty;
            foreach (string hand in handHistory)
            {
                handsContent += hand + ";";
            }

            WebLink historyLink = GetUrl(SkinUrlPropertyNames.HandHistory);
            // With more than one entry, HandId is the last id, so ["h1","h2","h3"] gives "h3";
            // otherwise it is firstHandId.
            historyLink.AddParameter("HandId", (handHistory.Count > 1) ? handHistory[handHistory.Count -1]:firstHandId);
            historyLink.AddParameter("StartHandId", firstHandId);
            historyLink.AddParameter("LastHands", handsContent);
            historyLink.AddParameter("FourColorDeck", isFourColorDeck ? "True" : "False");
            historyLink.AddParameter("BaseCurrency", baseCurrency.ToString());

            CurrencyConversionService exchange = ServiceLocator.Get<CurrencyConversionService>();

            // The display currency is used unless it is Unknown, in which case the caller's
            // baseCurrency is sent.
            if (exchange.DisplayCurrency == CurrencyCode.Unknown)
            {
                historyLink.AddParameter("Currency", baseCurrency.ToString());
            }
            else
            {
                historyLink.AddParameter("Currency", exchange.DisplayCurrency.ToString());
            }
            
            // The rate is sent only when a display currency is set and it differs from the
            // service's BaseCurrency, not the baseCurrency argument; it converts from that base to
            // the display currency.
            if (exchange.DisplayCurrency != CurrencyCode.Unknown && exchange.DisplayCurrency != exchange.BaseCurrency)
            {
                historyLink.AddParameter("ExchangeRate", exchange.GetRate(exchange.BaseCurrency, exchange.DisplayCurrency).ToString());
            }

            return historyLink;
        }

        public static WebLink GetRepositoryItem(string repositoryId)
        {
            // Repository links carry the item id and a fixed Method=Get.
            WebLink link = GetUrl(SkinUrlPropertyNames.Repository);
            link.AddParameter("ID", repositoryId.ToString());
            link.AddParameter("Method", "Get");
            return link;
        }

        public static WebLink GetPlayerAvatarUrl(int avatarID)
        {
            // The avatar id is sent as the ID query parameter of the RequestAvatar link.
            WebLink link = GetUrl(SkinUrlPropertyNames.RequestAvatar);
            link.AddParameter("ID", avatarID.ToString());
            return link;
        }

        public static WebLink GetGoldExchangeUrl(bool isLoggedIn, object goldObject)
        {
            // Defaults to the buy path for gold cards and to the home page for anything else.
            return GetGoldExchangeUrl(isLoggedIn, goldObject, false, false);
        }
        public static WebLink GetGoldExchangeUrl(bool isLoggedIn, object goldObject, bool isSell, bool isCollection)
        {
            WebLink exchange = GetUrl(SkinUrlPropertyNames.RewardsExchangeLogin);

            // For a GoldCard, the return path carries the rank and suit enum names and the deck,
            // under /Sell/Index when isSell is set and /Buy/Instant otherwise. Enum.GetName gives
            // null for undefined values, which leaves an empty path segment.
            if(goldObject != null && goldObject is TORRILOR.Model.GoldCard)
            {
                TORRILOR.Model.GoldCard gold = (TORRILOR.Model.GoldCard)goldObject;
                string rank = Enum.GetName(typeof(Rank), gold.Card.Rank);
                string suit = Enum.GetName(typeof(Suit), gold.Card.Suit);

                if (isSell)
                    exchange.AddParameter("ReturnUrl",
                        string.Format("/Sell/Index/{0}/{1}/{2}", rank, suit, gold.Deck));
                else
                    exchange.AddParameter("ReturnUrl", 
                        string.Format("/Buy/Instant/{0}/{1}/{2}", rank, suit, gold.Deck));
            }
            else
            {
                // Null and non-card objects return to the inventory when isCollection is set,
                // otherwise to the home page.
                exchange.AddParameter("ReturnUrl", 
                    isCollection ? "/myexchange/inventory" : "/home/index");
            }
            return exchange;
        }

        public static string GetValue(WebLinkValueNames name)
        {
            switch(name)
            {
                // SkinID and SiteID both return the skin's SiteID.
                case WebLinkValueNames.SkinID : return TORRILOR.Skinning.Skin.Current.SiteID;
                case WebLinkValueNames.SiteID: return TORRILOR.Skinning.Skin.Current.SiteID;
                case WebLinkValueNames.Language: return ServiceLocator.Get<TORRILOR.Localization.LocalizationManager>().Language;
                case WebLinkValueNames.Currency: return ServiceLocator.Get<CurrencyConversionService>().DisplayCurrency.ToString();
                case WebLinkValueNames.GameMode: return ServiceLocator.Get<GameModeManager>().LobbyGameMode.ToString();
                case WebLinkValueNames.DeploymentApplicationName: return TORRILOR.Skinning.Skin.Current.DeploymentApplicationName;
                case WebLinkValueNames.MachineID: return SecurityUtil.GetMachineID();
                // Percent signs are escaped so they survive URL decoding; for example, "fe80::1%3"
                // becomes "fe80::1%253".
                case WebLinkValueNames.RemoteIP: return NetUtil.GetLocalIPString().Replace("%","%25");

                case WebLinkValueNames.UserSessionID:
                    {
                        // Each user-specific case checks IsLoggedIn first and returns an empty
                        // string otherwise, so its user fields are read only after login.
                        GameLobby lobby = ServiceLocator.Get<GameLobby>();
                        return (lobby.IsLoggedIn) ? lobby.SessionID.ToString() : string.Empty;
                    }
                case WebLinkValueNames.LoginName:
                {
                    GameLobby lobby = ServiceLocator.Get<GameLobby>();
                    return (lobby.IsLoggedIn) ? lobby.User.LoginID : string.Empty;
                }
                case WebLinkValueNames.UserGuid:
                {
                    GameLobby lobby = ServiceLocator.Get<GameLobby>();
                    return (lobby.IsLoggedIn) ? lobby.User.UserGuid : string.Empty;
                }

                case WebLinkValueNames.LoginPassword:
                {
                    GameLobby lobby = ServiceLocator.Get<GameLobby>();
                    return (lobby.IsLoggedIn) ? lobby.User.LastPassword : string.Empty;
                }
                case WebLinkValueNames.ExternalUserSessionID:
                {
                    GameLobby lobby = ServiceLocator.Get<GameLobby>();
                    return (lobby.IsLoggedIn) ? lobby.User.ExternalSessionID.ToString() : string.Empty;
                }

                case WebLinkValueNames.UserSecurityToken:
                {
                    GameLobby lobby = ServiceLocator.Get<GameLobby>();
                    return (lobby.IsLoggedIn) ? lobby.User.SecurityToken.ToString() : string.Empty;
                }
                    
                    
                case WebLinkValueNames.SIAaccountHash:
                    {
                        GameLobby lobby = ServiceLocator.Get<GameLobby>();
                        // The password is lowercased before hashing here; in the next case the
                        // hash result is lowercased instead, and in the one after it is
                        // uppercased.
                        return (lobby.IsLoggedIn) ?
                            SecurityUtil.SIAaccountHash(lobby.User.LoginID, lobby.User.LastPassword.ToLower()) : string.Empty;
                    }

                case WebLinkValueNames.BrileLiaAccountHash:
                    {
                        GameLobby lobby = ServiceLocator.Get<GameLobby>();
                        return (lobby.IsLoggedIn) ?
                            SecurityUtil.BrileLiaAccountHash(lobby.User.LoginID, lobby.User.LastPassword).ToLower() : string.Empty;
                    }

                case WebLinkValueNames.ZaltatraAccountHash:
                    {
                        GameLobby lobby = ServiceLocator.Get<GameLobby>();
                        return (lobby.IsLoggedIn) ?
                             SecurityUtil.ZaltatraAccountHash(lobby.User.LoginID, lobby.User.LastPassword).ToUpper() : string.Empty;
                    }
                // Names without a case resolve to an empty string.
                default: return string.Empty;
            }
        }
    }
}
