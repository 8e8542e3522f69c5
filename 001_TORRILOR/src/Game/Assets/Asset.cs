using System;
using System.IO;
using System.Diagnostics;
using TORRILOR.Util.Patterns;
using TORRILOR.Util;
namespace TORRILOR.Game.Assets {
    
    /// <summary>
    /// Owns its AssetLoaderContext and disposes it together with the source stream.
    /// </summary>
    [DebuggerDisplay("Asset: {ID}")]
    public abstract class Asset : DisposableBase {
        #region Events
        /// <summary>
        /// Sent by the <see cref="AssetManager"/> when the asset is updated in place.
        /// </summary>
        /// <remarks>
        /// <see cref="AssetUpdatedEventArgs.ReplacementAsset"/> will be non-null if this asset
        /// is being replaced by another asset (instead of being updated with new source).
        /// </remarks>
        public event EventHandler<AssetUpdatedEventArgs> OnUpdated;
        #endregion


        #region Properties and Fields - Public
        public AssetLoaderContext LoaderContext {
            get {
                return m_Context;
            }
        }
        public string ID {
            get {
                // ID, Record and Source throw once the asset is disposed, because the context is
                // then null.
                return m_Context.Record.AssetID;
            }
        }
        public AssetRecord Record {
            get {
                return m_Context.Record;
            }
        }
        public Stream Source {
            get {
                return m_Context.Source;
            }
        }
        public AssetManager Owner {
            get {
                return m_Owner;
            }
        }
        #endregion

        #region Methods - Constructors
        public Asset(AssetManager owner, AssetLoaderContext context) {
            DebugUtil.AssertNotNull(owner);
            DebugUtil.AssertNotNull(context);
            m_Owner = owner;
            m_Context = context;
            // Back-links the context so that code holding only the context can reach the asset.
            m_Context.Asset = this;
        }
        #endregion
        #region Overhridable methods
        /// <summary>
        /// This is the verify hook that subclasses can implement.
        /// </summary>
        public virtual void Verify() {
        }
        #endregion
        #region Methods - Interface
        protected override void Dispose(bool disposing) {
            // Handlers are dropped first so no subscriber is notified or kept alive by a disposed
            // asset.
            OnUpdated = null;
            if (m_Context != null) {
                m_Context.Dispose();
            }
            m_Context = null;
            base.Dispose(disposing);
        }
        internal virtual void OnCompleteInit() {
        }
        #endregion
        #region Methods - Public
        /// <summary>
        /// Cache the result on the asset record.
        /// </summary>
        public void SetLastLoadResult(AssetRecordLoadResultCode result, string details) {
            // Also pushes the changed record to the owner so the stored copy stays in step.
            m_Context.UpdateRecordLastLoadResult(new AssetRecordLoadResult(result, details));
            Owner.UpdateRecord(m_Context.Record);
        }
        #endregion

        #region Methods - Internal
        /// <summary>
        /// Attempt to update the asset in place.  This function is
        /// only called via the AssetManager (since it manages memory usage
        /// and duplication tracking).
        /// </summary>
        internal void UpdateSource(Stream source) {
            // Push into asset.
            LoaderContext.Loader.ReLoad(this, source);
            // Raised only after ReLoad returns; if ReLoad throws, subscribers hear nothing.
            EventHelper.Raise(OnUpdated, this, new AssetUpdatedEventArgs(this));
        }

        // Update the asset using some other asset (this asset is being replaced by this "otherAsset").
        internal void UpdateFrom(Asset otherAsset) {
            // This asset's own source is left untouched; subscribers are expected to switch to
            // ReplacementAsset.
            EventHelper.Raise(OnUpdated, this, new AssetUpdatedEventArgs(this) { ReplacementAsset = otherAsset });
        }
        #endregion

        #region Properties and Fields - Private
        private AssetManager m_Owner;
        private AssetLoaderContext m_Context;
        #endregion
    }
}
