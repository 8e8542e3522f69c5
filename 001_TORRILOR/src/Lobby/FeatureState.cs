namespace TORRILOR.Lobby
{
    using System;

    #region Feature

    [Serializable]
    internal struct Feature
    {
        public Feature(FeatureCode code)
        {
            // MinValue marks the feature as never refreshed, so it counts as expired at once.
            LastRefresh = DateTime.MinValue;
            Timeout = EXPIRE_TIME;
            IsEnabled = false;
            Code = code;
        }

        /// <summary>
        /// A static field that is not readonly, so changing it affects only Features created
        /// afterwards; existing ones keep their own Timeout.
        /// </summary>
        internal static TimeSpan EXPIRE_TIME = TimeSpan.FromMinutes(5);

        internal FeatureCode Code { get; set; }

        internal bool IsEnabled { get; set; }

        internal DateTime LastRefresh { get; set; }

        internal TimeSpan Timeout { get; set; }
    }

    #endregion

    #region FeatureState

    /// <summary>
    /// Stores a specific feature and whether it is enabled or not.
    /// </summary>
    [Serializable]
    public struct FeatureState
    {
        /// <summary>
        /// The feature being referred to
        /// </summary>
        public FeatureCode Code;

        /// <summary>
        /// Whether the feature is enabled
        /// </summary>
        public bool Enabled;

        /// <summary>
        /// Creates an instance of a <see cref="FeatureState" />.
        /// </summary>
        /// <param name="code">
        /// The feature code.
        /// </param>
        /// <param name="enabled">
        /// Determines if the feature is enabled or not.
        /// </param>
        public FeatureState(FeatureCode code, bool enabled)
        {
            this.Code = code;
            this.Enabled = enabled;
        }
    }

    #endregion
}
