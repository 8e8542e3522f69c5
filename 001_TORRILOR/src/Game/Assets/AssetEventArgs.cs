using System;
namespace TORRILOR.Game.Assets {
    /// <summary>
    /// The constructor does not check for null, so Asset may be null.
    /// </summary>
    public class AssetEventArgs : EventArgs {
        #region Constructors
        /// <summary>
        /// Constructs a new AssetEventArgs object
        /// </summary>
        public AssetEventArgs( Asset asset ) {
            this.m_Asset = asset;
        }        
        #endregion

        /// <summary>
        /// Gets the asset.
        /// </summary>
        public Asset Asset {
            get {
                return this.m_Asset;
            }
        }

        private Asset m_Asset;
    }
}
