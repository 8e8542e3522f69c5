using System;
using System.Collections.Generic;

namespace GameClient.Assets
{
    /// <summary>
    /// The update information text (key=value lines) that the launcher reads from its update address.
    /// </summary>
    public class ClientUpdateInfo
    {
        /// <summary>
        /// Keys are lowered on insert and on lookup.
        /// </summary>
        private readonly Dictionary<string, string> m_Dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUpdateInfo"/> class.
        /// </summary>
        /// <param name="text">Client update information: one key=value pair a line.</param>
        public ClientUpdateInfo(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            foreach (string line in text.Split('\n'))
            {
                int index = line.IndexOf('=');
                string key = index < 0 ? line : line.Substring(0, index);
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }

                this.m_Dict.Add(key.Trim().ToLower(), index < 0 ? string.Empty : line.Substring(index + 1).Trim());
            }
        }

        /// <summary>
        /// Gets the .NET Framework version the client requires.
        /// </summary>
        public string DotNetVersion
        {
            get { return this.Value("DotNetVersion"); }
        }

        /// <summary>
        /// Gets the address of the .NET Framework installer.
        /// </summary>
        public string DotNetVersionDownloadUrl
        {
            get { return this.Value("DotNetVersionDownloadUrl"); }
        }

        /// <summary>
        /// Returns an empty string, never null, for a missing key.
        /// </summary>
        private string Value(string name)
        {
            string value;
            this.m_Dict.TryGetValue(name.ToLower(), out value);
            return value ?? string.Empty;
        }
    }
}
