using System.Collections.Generic;

namespace TORRILOR.Warden
{
    /// <summary>
    /// The findings of one Warden command. The collector that created them receives them back
    /// through AddResult, or through SendAlert when they were found without a request.
    /// </summary>
    public abstract class WardenResults
    {
        private readonly IWardenResultsCollector m_Owner;
        private readonly bool m_bIsAutoDetect;

        /// <summary>
        /// Creates empty results.
        /// </summary>
        /// <param name="owner">The collector the results go back to.</param>
        /// <param name="isAutoDetect">True when no request produced the results.</param>
        protected WardenResults(IWardenResultsCollector owner, bool isAutoDetect)
        {
            m_Owner = owner;
            m_bIsAutoDetect = isAutoDetect;
        }

        /// <summary>
        /// The collector the results go back to.
        /// </summary>
        public IWardenResultsCollector Owner
        {
            get { return m_Owner; }
        }

        /// <summary>
        /// True when no request produced the results.
        /// </summary>
        public bool IsAutoDetect
        {
            get { return m_bIsAutoDetect; }
        }

        /// <summary>
        /// The number of findings added.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Adds one finding.
        /// </summary>
        /// <param name="code">The finding's code, such as "EPF" for a listed process found.</param>
        /// <param name="attribute">A named value of the finding.</param>
        /// <param name="text">An optional text, such as the hash that matched.</param>
        public abstract void Add(string code, KeyValuePair<string, string> attribute, string text = null);
    }
}
