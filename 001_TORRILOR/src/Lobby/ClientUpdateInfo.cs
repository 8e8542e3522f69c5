namespace TORRILOR.Lobby
{
    using System;
    using System.Collections.Generic;
    using TORRILOR.Net;
    using TORRILOR.Util;

    /// <summary>
    /// Represents client update information.
    /// </summary>
    public class ClientUpdateInfo
    {
        /// <summary>
        /// Keys are lowered on insert and on lookup, and the comparer ignores case as well, so
        /// "OriginIP" and "originip" find the same entry.
        /// </summary>
        private readonly Dictionary<string, string> m_Dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUpdateInfo"/> class.
        /// </summary>
        /// <param name="text">
        /// Client update information.
        /// </param>
        public ClientUpdateInfo(string text)
        {
            // Null or empty text leaves the dictionary empty, and every property then returns an
            // empty string.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // The text is split into lines on '\n' and each line into a key and value on '='; a
            // trailing '\r' is removed later by Trim.
            foreach (KeyValuePair<string, string> kv in StringUtil.BuildKeyValuePairList(text.Split('\n'), '='))
            {
                // Lines without a key are skipped.
                if (string.IsNullOrEmpty(kv.Key))
                {
                    continue;
                }

                // Add throws on a duplicate key, and keys that differ only in case or surrounding
                // spaces count as duplicates.
                this.m_Dict.Add(kv.Key.Trim().ToLower(), kv.Value.Trim());
            }
        }

        /// <summary>
        /// Gets the origin IP.
        /// </summary>
        public string OriginIP
        {
            get { return this.Value("OriginIP"); }
        }

        /// <summary>
        /// Gets the name of the application.
        /// </summary>
        public string AppName
        {
            get { return this.Value("AppName"); }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        public string Version
        {
            get { return this.Value("Version"); }
        }

        /// <summary>
        /// Gets the version date.
        /// </summary>
        public string VersionDate
        {
            get { return this.Value("VersionDate"); }
        }

        /// <summary>
        /// Gets the partner.
        /// </summary>
        public string Partner
        {
            get { return this.Value("Partner"); }
        }

        /// <summary>
        /// Gets the comments.
        /// </summary>
        public string Comments
        {
            get { return this.Value("Comments"); }
        }

        /// <summary>
        /// Gets the full download URL.
        /// </summary>
        public string FullDownloadURL
        {
            get { return this.Value("FullDownloadURL"); }
        }

        /// <summary>
        /// Gets the hash of the full download URL.
        /// </summary>
        public string FullDownloadURLHash
        {
            // The key here differs from the property name ("HashFullDownloadURL"); the lookup
            // ignores case, so any casing of that key in the text works.
            get { return this.Value("HashFullDownloadURL"); }
        }

        /// <summary>
        /// Gets the download URL.
        /// </summary>
        public string DownloadURL
        {
            get { return this.Value("DownloadURL"); }
        }

        /// <summary>
        /// Gets the hash of the download URL.
        /// </summary>
        public string DownloadURLHash
        {
            get { return this.Value("hashdownloadurl"); }
        }

        /// <summary>
        /// Gets the client service URLS.
        /// </summary>
        public string ClientServiceURLS
        {
            get
            {
                // Lazily caches the value so that RemoveCloudExcelPath can replace it; an empty
                // result is looked up again on each read.
                if (string.IsNullOrEmpty(this._clientServiceURLS))
                {
                    this._clientServiceURLS = this.Value("ClientServiceURLS");
                }

                return this._clientServiceURLS ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the patch target version.
        /// </summary>
        public string PatchTargetVersion
        {
            get { return this.Value("PatchTargetVersion"); }
        }
        
        /// <summary>
        /// Gets the IsLobbyRandom value.
        /// </summary>
        public string IsLobbyRandom
        {
            get { return this.Value("IsLobbyRandom"); }
        }

        /// <summary>
        /// Gets the url for skin downloading.
        /// </summary>
        public string DownloadSkinUrl
        {
            get { return this.Value("DownloadSkinURL"); }
        }

        /// <summary>
        /// Gets the client service host and ports.
        /// </summary>
        public HostAndPort[] ClientServiceHostAndPorts
        {
            get
            {
                List<HostAndPort> result = new List<HostAndPort>();
                // Entries are separated by ';'. Empty entries, such as one after a trailing ';',
                // are skipped, and a malformed entry fails inside HostAndPort.Parse.
                string[] urls = this.ClientServiceURLS.Split(';');
                foreach (var url in urls)
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        result.Add(HostAndPort.Parse(url));
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Gets the embedded web URL.
        /// </summary>
        public string EmbeddedWebURL
        {
            get { return this.Value("EmbeddedWebURL"); }
        }

        /// <summary>
        /// Gets the external web URL.
        /// </summary>
        public string ExternalWebURL
        {
            get { return this.Value("ExternalWebURL"); }
        }

        /// <summary>
        /// Gets the network status URL.
        /// </summary>
        public string NetworkStatusURL
        {
            get { return this.Value("NetworkStatusURL"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is secure.
        /// </summary>
        public bool Secure
        {
            get
            {
                // Only an explicit "False" turns this off; a missing key or any other value means
                // secure.
                if (StringUtil.MatchText(this.Value("Secure"), "False"))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the FLobby Service URLS.
        /// </summary>
        public string FlobbyServiceUrls
        {
            get
            {
                return this.Value("FLobbyUrls");
            }
        }

        /// <summary>
        /// Gets the FLobby Service host and ports.
        /// </summary>
        public HostAndPort[] FlobbyServiceHostAndPorts
        {
            get
            {
                var result = new List<HostAndPort>();
                // FlobbyServiceUrls is never null here because Value returns an empty string for a
                // missing key, so Split is always safe to call.
                string[] urls = this.FlobbyServiceUrls.Split(';');
                foreach (var url in urls)
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        result.Add(HostAndPort.Parse(url));
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// This methods remove the string "cxl" from client service url 
        /// </summary>
        public void RemoveCloudExcelPath()
        {
            // Rewrites the cached value, so later reads of ClientServiceURLS and
            // ClientServiceHostAndPorts return the changed string instead of the raw setting.
            this._clientServiceURLS = this.ClientServiceURLS.Replace("cxl", "");
        }

        private string _clientServiceURLS;

        /// <summary>
        /// Returns an empty string, never null, for a missing key.
        /// </summary>
        private string Value(string name)
        {
            this.m_Dict.TryGetValue(name.ToLower(), out var value);

            return value ?? string.Empty;
        }
    }
}
