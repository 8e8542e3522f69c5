/*
 * Describes a web page to open and turns it into a final address. Each link holds a base Uri,
 * window size and display flags, plus a list of named parameters whose values are symbolic and
 * resolved late. Reading ResolvedUri runs EvaluateUri, which resolves the base address through the
 * current skin and splits off its query into a map. It then merges in the link's parameters, an
 * optional security token and default site, language and currency values, and rebuilds the query.
 * Display hands the link to the first browser service it can find, falling back from external to
 * internal to splash, and throws when none is registered.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Windows;

using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Lobby;
using TORRILOR.Skinning;

namespace TORRILOR.Web
{
    public class WebLink
    {
        public const int DEFAULT_WIDTH = 800;
        public const int DEFAULT_HEIGHT = 600;

        /// <summary>
        /// A blank page at the default size, marked as needing evaluation; the Uri-only overload
        /// marks it as not needing it.
        /// </summary>
        public WebLink()
            : this(new Uri("about:blank"), DEFAULT_WIDTH, DEFAULT_HEIGHT, true)
        {
        }

        public WebLink(Uri uri)
            : this(uri, DEFAULT_WIDTH, DEFAULT_HEIGHT, false)
        {
        }

        /// <summary>
        /// Sets every display flag explicitly, so all constructor overloads start from these
        /// values, for example an internal window with status bar and close button, not resizable.
        /// </summary>
        public WebLink(Uri uri, int width, int height, bool requiresEval)
        {
            this.Uri = uri;
            this.Width = width;
            this.Height = height;
            this.Parameters = new List<WebLinkParameter>();
            this.RequiresEval = requiresEval;
            this.RequiresLogin = false;
            this.AddDefaultParameters = true;
            this.ExternalBrowser = false;
            this.AllowResize = false;
            this.ShowInternalNavigation = true;
            this.ShowRewardsNavigation = false;
            this.ShowStatusBar = true;
            this.ShowCenteredOnOwner = false;
            this.WindowName = string.Empty;
            this.ShowCloseButton = true;
        }
        /// <summary>
        /// Chains to the four-argument constructor first, then overrides the centering flag.
        /// </summary>
        public WebLink(Uri uri, int width, int height, bool requiresEval, bool showCenteredOnOwner) : this(uri, width, height, requiresEval)
        {
            this.ShowCenteredOnOwner = showCenteredOnOwner;
            this.ShowCloseButton = true;
        }

        /// <summary>
        /// MemberwiseClone would leave both links sharing one Parameters list; giving the clone its
        /// own list means adding or removing parameters on the copy leaves the original unchanged.
        /// </summary>
        public WebLink Clone()
        {
            WebLink link = this.MemberwiseClone() as WebLink;
            link.Parameters = new List<WebLinkParameter>(this.Parameters);
            return link;
        }

        bool RequiresEval { get; set; }

        public Uri Uri { get; set; }
        /// <summary>
        /// Recomputed on every read. Each read also runs the SiteID step in EvaluateUri, so results
        /// are not cached between reads.
        /// </summary>
        public Uri ResolvedUri
        {
            get { return this.EvaluateUri(); }
        }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool AllowResize { get; set; }
        public bool ExternalBrowser { get; set; }
        public bool Maximize { get; set; }
        public bool AddDefaultParameters { get; set; }
        public bool AddSiteParameters { get; set; }
        public bool AddLanguageParameters { get; set; }
        public bool RequiresSiteId { get; set; }
        public bool RequiresLogin { get; set; }
        public List<WebLinkParameter> Parameters { get; set; }
        public bool ShowInternalNavigation { get; set; }

        [Obsolete("The rewards nativation is shown in the web pages")]
        public bool ShowRewardsNavigation { get; set; }

        public bool ShowStatusBar { get; set; }
        public string UserSecurityTokenCategory { get; set; }
        public string UserSecurityTokenParameter { get; set; }
        public bool IsUserSecurityTokenOptional { get; set; }
        public bool InsertCategoryInToken { get; set; }
        public string WindowName { get; set; }
        /// <summary>
        /// False whenever no category is set. With a category, a mandatory token always applies,
        /// while an optional one applies only when the lobby reports a login. EvaluateUri still
        /// checks login separately before inserting it.
        /// </summary>
        public bool AddUserSecurityToken
        {
            get
            {
                if (string.IsNullOrEmpty(this.UserSecurityTokenCategory))
                    return false;
                if (!this.IsUserSecurityTokenOptional)
                    return true;

                return ServiceLocator.Get<GameLobby>().IsLoggedIn;
            }
        }
        public bool ShowCenteredOnOwner { get; set; }
        public bool ShowCloseButton { get; set; }

        public IWebBrowser Display()
        {
            return this.Display(null);
        }

        /// <summary>
        /// Service order: external when ExternalBrowser is set, else the internal service, else the
        /// splash service, but only if the lobby is connected. The debug assertion is followed by a
        /// real throw, so the failure also surfaces in builds where assertions do nothing.
        /// </summary>
        public IWebBrowser Display(object uiTarget)
        {
            IWebBrowser iwebBrowser = null;
            if (this.ExternalBrowser)
            {
                iwebBrowser = ServiceLocator.Get<IExternalWebBrowserService>();
            }
            if (iwebBrowser == null)
            {
                iwebBrowser = ServiceLocator.Get<IWebBrowserService>();
            }
            if (iwebBrowser == null)
            {
                GameLobby instance = ServiceLocator.Get<GameLobby>();
                if (instance != null && instance.IsFlobbyConnected)
                {
                    iwebBrowser = ServiceLocator.Get<ISplashWebBrowserService>();
                }
            }

            DebugUtil.AssertNotNull(iwebBrowser);
            if (iwebBrowser == null)
            {
                throw new ApplicationException("Failed to find registered webbrowser service");
            }

            return iwebBrowser.Navigate(this, uiTarget);
        }
        /// <summary>
        /// Skips the service lookup and uses the supplied browser, with the same null check as
        /// above.
        /// </summary>
        public IWebBrowser Display(object uiTarget, IWebBrowser browser)
        {
            DebugUtil.AssertNotNull(browser);
            if (browser == null)
            {
                throw new ApplicationException("Failed to find registered webbrowser service");
            }

            return browser.Navigate(this, uiTarget);
        }

        /// <summary>
        /// True as soon as any parameter's Value is exactly the enum name ExternalUserSessionID;
        /// Enum.IsDefined guards the parse, so unrelated values such as skin keys fall through as
        /// Unknown.
        /// </summary>
        public bool IsExternalSessionIdRequired()
        {
            if (this.Parameters.Count > 0)
            {
                foreach (WebLinkParameter parameter in this.Parameters)
                {
                    WebLinkValueNames parameterValueID = WebLinkValueNames.Unknown;
                    if (!string.IsNullOrEmpty(parameter.Value))
                    {
                        if (Enum.IsDefined(typeof(WebLinkValueNames), parameter.Value))
                        {
                            try
                            {
                                parameterValueID = (WebLinkValueNames)Enum.Parse(typeof(WebLinkValueNames), parameter.Value);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (parameterValueID == WebLinkValueNames.ExternalUserSessionID)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Steps run in a fixed order and later writes to the same key win: original query, then
        /// link parameters, then security token, then defaults, then currency fallback. A skin or
        /// lookup failure while resolving the base address is only logged and leaves the address as
        /// about:blank.
        /// </summary>
        Uri EvaluateUri()
        {
            string url = string.Empty;

            try
            {
                url = this.Uri.OriginalString;
                url = TORRILOR.Skinning.Skin.Current.ResolvePropertyValue(url, null);
                DebugUtil.AssertNotNullOrEmpty(url, "Missing URL");
            }
            catch (Exception e)
            {
                TORRILOR.Util.Log.Error(e, null, null);
            }
            if (string.IsNullOrEmpty(url))
            {
                url = "about:blank";
            }

            // The query text is cut away from url here; a '?' left at the end is removed at the
            // TrimEnd below, before the rebuilt query is appended.
            string query = StringUtil.RightOf(url, "?", false);

            if (!string.IsNullOrEmpty(query))
            {
                url = StringUtil.LeftOf(url, query, false);
            }
            Dictionary<string, string> map = StringUtil.BuildKeyValuePairDictionary(query.Split(new char[] { '&' }), '=');

            GameLobby l = ServiceLocator.Get<GameLobby>();

            // This appends to the link's own Parameters list, so every evaluation adds another
            // SiteID entry. The map still ends up with a single SiteID value, because
            // AssignQueryParam overwrites.
            if (this.RequiresSiteId)
            {
                this.Parameters.Add(new WebLinkParameter { Name = "SiteID", Value = WebLinkValueNames.SiteID.ToString() });
            }

            if (this.Parameters.Count > 0)
            {
                foreach (WebLinkParameter parameter in this.Parameters)
                {
                    WebLinkValueNames parameterValueID = WebLinkValueNames.Unknown;
                    if (!string.IsNullOrEmpty(parameter.Value))
                    {
                        // A LoginName parameter is dropped entirely while logged out, rather than
                        // sent empty.
                        if (parameter.Value.Equals(WebLinkValueNames.LoginName.ToString()) && !l.IsLoggedIn)
                        {
                            continue;
                        }

                        if (Enum.IsDefined(typeof(WebLinkValueNames), parameter.Value))
                        {
                            try
                            {
                                parameterValueID = (WebLinkValueNames)Enum.Parse(typeof(WebLinkValueNames), parameter.Value);
                            }
                            catch (Exception e)
                            {
                                TORRILOR.Util.Log.Error(e, null, null);
                            }
                        }

                        // Name falls back to the enum name, which is Unknown when Value is not an
                        // enum member, unless the parameter supplies its own Name.
                        string parameterName = parameterValueID.ToString();

                        if (!string.IsNullOrEmpty(parameter.Name))
                        {
                            parameterName = parameter.Name;
                        }

                        // Lookup order: the runtime value for the enum member first, then the
                        // skin's resolution of the raw Value.
                        string parameterValue = WebViewUtil.GetValue(parameterValueID);

                        if (string.IsNullOrEmpty(parameterValue))
                        {
                            parameterValue = TORRILOR.Skinning.Skin.Current.ResolvePropertyValue(parameter.Value, null);
                        }

                        //message conventions in TORRILOR are to return the 
                        //symbol name instead of empty when localized values are
                        //not found. This presents a problem if a site has not
                        //setup certainp arameters and we try to inject the symbol name
                        //in to the url. if a site has not setup parameters, then we want
                        //to use the defaults defined by the dev in the window link definition
                        if (Enum.IsDefined(typeof(WebLinkValueNames),parameter.Value) && parameterValue == parameter.Value)
                        {
                            // Example: Value "Currency" with no runtime value resolves through the
                            // skin back to "Currency" itself; that echo is detected and Default is
                            // used instead, if one is set.
                            if (parameter.Default != null)
                            {
                                parameterValue = (string)parameter.Default;
                            }
                        }

                        this.AssignQueryParam(map, parameterName, parameterValue);
                    }
                }
            }

            // The token is inserted only while logged in, even when AddUserSecurityToken is true.
            // With InsertCategoryInToken, category "Cash" and token "abc" give "Cash-abc".
            if (this.AddUserSecurityToken && l.IsLoggedIn)
            {
                if (this.InsertCategoryInToken)
                {
                    this.AssignQueryParam(map, WebViewUtil.GetSecurityTokenParameterName(this), string.Format("{0}-{1}", this.UserSecurityTokenCategory, WebViewUtil.GetValue(WebLinkValueNames.UserSecurityToken)));
                }
                else
                {
                    this.AssignQueryParam(map, WebViewUtil.GetSecurityTokenParameterName(this), WebViewUtil.GetValue(WebLinkValueNames.UserSecurityToken));
                }
            }

            string language = TORRILOR.Service.ServiceLocator.Get<TORRILOR.Localization.LocalizationManager>().Language;

            // Currency already present, from the original query or a parameter, is read before the
            // defaults, so default currency is only filled in when it is absent or "unknown" in
            // any letter case.
            string currency = string.Empty;
            if (map.ContainsKey("Currency"))
            {
                map.TryGetValue("Currency", out currency);
            }
            // Full default set. The two narrower blocks below run only when this flag is off, and
            // both may run together, writing the same Language and Currency keys twice.
            if (this.AddDefaultParameters)
            {
                AssignQueryParam(map, "SiteId", Skin.Current.SiteID);
                AssignQueryParam(map, "Language", language.ToUpperInvariant());
                AssignQueryParam(map, "Lang", language.ToUpperInvariant());
                AssignQueryParam(map, "Client", Skin.Current.DeploymentApplicationName);
                AssignQueryParam(map, "AppName", Skin.Current.DeploymentApplicationName);
                AssignQueryParam(map, "MachineId", SecurityUtil.GetMachineID());
                AssignQueryParam(map, "RemoteIP", NetUtil.GetLocalIPString());                
                if (string.IsNullOrEmpty(currency) || currency.ToLower().Equals("unknown"))
                {
                    AssignQueryParam(map, "Currency", WebViewUtil.GetValue(WebLinkValueNames.Currency));
                }
            }
            //if we do not add defaults, but we do request "some", then add only selected
            //defaults
            if (!this.AddDefaultParameters && this.AddSiteParameters)
            {
                AssignQueryParam(map, "SiteId", Skin.Current.SiteID);
                AssignQueryParam(map, "Client", Skin.Current.DeploymentApplicationName);
                AssignQueryParam(map, "Language", language.ToUpperInvariant());
                AssignQueryParam(map, "Lang", language.ToUpperInvariant());
                if (string.IsNullOrEmpty(currency) || currency.ToLower().Equals("unknown"))
                {
                    AssignQueryParam(map, "Currency", WebViewUtil.GetValue(WebLinkValueNames.Currency));
                }
            }
            if (!this.AddDefaultParameters && this.AddLanguageParameters)
            {
                AssignQueryParam(map, "Language", language.ToUpperInvariant());
                AssignQueryParam(map, "Lang", language.ToUpperInvariant());
                if (string.IsNullOrEmpty(currency) || currency.ToLower().Equals("unknown"))
                {
                    AssignQueryParam(map, "Currency", WebViewUtil.GetValue(WebLinkValueNames.Currency));
                }
            }

            // Final fallback: a currency still reading "unknown" is replaced with the conversion
            // service's base currency.
            if (map.ContainsKey("Currency"))
            {
                if (map.TryGetValue("Currency", out currency))
                {
                    if (currency.ToLower().Equals("unknown"))
                    {
                        AssignQueryParam(map, "Currency", TORRILOR.Service.BaseTORRILORService<TORRILOR.Game.Common.CurrencyConversionService>.FromService.BaseCurrency.ToString());
                    }
                }
            }

            string newQuery = string.Empty;
            // Keys are joined in the dictionary's enumeration order, which is not guaranteed to
            // match the original query order. Values are already escaped by AssignQueryParam.
            foreach (string key in map.Keys)
            {
                newQuery += key + "=" + map[key] + "&";
            }
            newQuery = newQuery.TrimEnd(new char[] { '&' });

            url = url.TrimEnd(new char[] { '?' });

            if (!string.IsNullOrEmpty(newQuery))
            {
                url = url + "?" + newQuery;
            }

            // On failure TryCreate sets uri to null, so null is returned after logging; a created
            // but not well-formed uri is logged and still returned. Only the part before '?' goes
            // to the log.
            Uri uri = new Uri("about:blank");
            if (!(Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri) && uri.IsWellFormedOriginalString()))
            {
                Log.Error("Invalid uri, " + url.Split(new char[] { '?' })[0], null);
            }
            return uri;
        }

        /// <summary>
        /// Both name and value are escaped before storing, so keys match only in escaped form, and
        /// a null value throws from Uri.EscapeDataString. Existing keys are overwritten, which is
        /// what makes later steps in EvaluateUri win.
        /// </summary>
        private void AssignQueryParam(Dictionary<string, string> map, string name, string value)
        {
            name = Uri.EscapeDataString(name);
            value = Uri.EscapeDataString(value);
            if (!map.ContainsKey(name))
            {
                map.Add(name, value);
            }
            else
            {
                map[name] = value;
            }
        }

        /// <summary>
        /// Value is kept symbolic, either an enum name or a skin key, and is only resolved when
        /// EvaluateUri runs.
        /// </summary>
        public void AddParameter(string name, string value)
        {
            this.Parameters.Add(new WebLinkParameter
            {
                Name = name,
                Value = value
            });
        }

        /// <summary>
        /// Returns the base Uri as given, not the resolved address with parameters.
        /// </summary>
        public override string ToString()
        {
            return this.Uri.ToString();
        }
    }
}

#pragma warning restore 1591
