namespace TORRILOR.Lobby
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using TORRILOR.Util;

    /// <summary>
    /// Represents EULA update information.
    /// </summary>
    public class EulaUpdateInfo
    {
        private readonly Dictionary<string, string> m_Dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="EulaUpdateInfo"/> class.
        /// </summary>
        /// <param name="text">
        /// EULA update information.
        /// </param>
        public EulaUpdateInfo(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            foreach (KeyValuePair<string, string> kv in StringUtil.BuildKeyValuePairList(text.Split('\n'), '='))
            {
                if (string.IsNullOrEmpty(kv.Key))
                {
                    continue;
                }

                this.m_Dict.Add(kv.Key.Trim().ToLower(), kv.Value.Trim());
            }
        }

        /// <summary>
        /// Gets the time of the last update.
        /// </summary>
        public DateTime LastUpdate
        {
            get
            {
                var dt = this.Value("LastUpdate");
                // A missing date becomes DateTime.MinValue, which is earlier than any real update.
                if (string.IsNullOrEmpty(dt))
                {
                    return DateTime.MinValue;
                }

                // Parses with US formats whatever the user's culture is, so the server's date text
                // reads the same on every machine.
                var provider = new CultureInfo("en-US", true);
                var result = DateTime.MinValue;

                // A date that fails to parse also yields DateTime.MinValue, because TryParse sets
                // the out value to it on failure.
                DateTime.TryParse(dt, provider, DateTimeStyles.AssumeLocal, out result);

                return result;
            }
        }

        /// <summary>
        /// Gets the EULA URL.
        /// </summary>
        public string EulaUrl
        {
            get { return this.Value("EulaUrl"); }
        }

        private string Value(string name)
        {
            this.m_Dict.TryGetValue(name.ToLower(), out var value);

            return value ?? string.Empty;
        }
    }
}
