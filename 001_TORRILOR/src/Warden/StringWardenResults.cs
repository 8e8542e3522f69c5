using System.Collections.Generic;
using System.Xml.Linq;

namespace TORRILOR.Warden
{
    /// <summary>
    /// Warden results kept as XML elements, one per finding, sent as one XML text tagged with the
    /// request id.
    /// </summary>
    public class StringWardenResults : WardenResults
    {
        private readonly string m_RequestId;
        private readonly List<XElement> m_Entries = new List<XElement>();

        /// <summary>
        /// Creates empty results for a request.
        /// </summary>
        /// <param name="requestId">The id of the request the results answer.</param>
        /// <param name="owner">The collector the results go back to.</param>
        /// <param name="isAutoDetect">True when no request produced the results.</param>
        public StringWardenResults(string requestId, IWardenResultsCollector owner, bool isAutoDetect)
            : base(owner, isAutoDetect)
        {
            m_RequestId = requestId ?? string.Empty;
        }

        /// <summary>
        /// The id of the request the results answer.
        /// </summary>
        public string RequestId
        {
            get { return m_RequestId; }
        }

        /// <see cref="WardenResults.Count"/>
        public override int Count
        {
            get
            {
                lock (m_Entries)
                {
                    return m_Entries.Count;
                }
            }
        }

        /// <see cref="WardenResults.Add"/>
        public override void Add(string code, KeyValuePair<string, string> attribute, string text = null)
        {
            XElement entry = new XElement(code, new XAttribute(attribute.Key, attribute.Value ?? string.Empty));
            if (text != null)
            {
                entry.Value = text;
            }
            lock (m_Entries)
            {
                m_Entries.Add(entry);
            }
        }

        /// <summary>
        /// The results as one XML element: &lt;Warden id="requestId" auto="0|1"&gt; holding one
        /// element per finding, named by its code.
        /// </summary>
        /// <returns>The XML text, without formatting.</returns>
        public string ToXml()
        {
            XElement root = new XElement("Warden", new XAttribute("id", m_RequestId), new XAttribute("auto", IsAutoDetect ? "1" : "0"));
            lock (m_Entries)
            {
                root.Add(m_Entries);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
