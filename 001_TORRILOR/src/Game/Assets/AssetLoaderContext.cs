/*
 * Bundles the loader, asset record and source stream that an asset is built from, and owns that
 * stream: disposing closes it, and UpdateSource swaps it for another. Asset's constructor sets the
 * back-reference through the internal Asset setter, and Asset.Dispose disposes this context.
 */
using System;
using System.IO;
using TORRILOR.Util.Patterns;

namespace TORRILOR.Game.Assets {
    public class AssetLoaderContext : DisposableBase {
        
        public AssetLoaderContext( IAssetLoader loader, AssetRecord rec, Stream source ) {
            this.m_Loader = loader;
            this.m_Rec = rec;
            this.m_Source = source;
            this.m_Crc32 = 0;
        }

        protected override void Dispose( bool disposing ) {
            // The null check lets Dispose run again after the stream has already been released or
            // replaced by null.
            if ( this.m_Source != null ) {
                this.m_Source.Close();
                this.m_Source = null;
            }

            base.Dispose( disposing );
        }

        public Asset Asset {
            get {
                return this.m_Asset;
            }
            internal set {
                m_Asset = value;
            }
        }
        
        public IAssetLoader Loader {
            get {
                return this.m_Loader;
            }
        }

        public AssetRecord Record {
            get {
                return this.m_Rec;
            }
        }

        public Stream Source {
            get {
                return this.m_Source;
            }
        }

        public DateTime LoadTime {
            get {
                return this.m_LoadTime;
            }
        }

        public uint LoadCrc32 {
            get {
                return this.m_Crc32;
            }
        }

        /// <summary>
        /// Asset.SetLastLoadResult calls this and then passes the record to the owning
        /// AssetManager, so the record object is changed in place before the manager sees it.
        /// </summary>
        internal void UpdateRecordLastLoadResult(AssetRecordLoadResult result) {
            m_Rec.LastLoadResult = result;
        }

        /// <summary>
        /// Returns true only when an old stream was disposed without throwing. Passing the same
        /// stream keeps it open and returns false. A throwing Dispose is swallowed, and the new
        /// stream is still stored.
        /// </summary>
        public virtual bool UpdateSource( Stream source ) {
            bool bDisposed = false;
            if ( this.m_Source != null ) {
                // If there is source data already, clear it out.
                if ( source == null || ( this.m_Source != source ) ) {
                    // Do it.
                    try {
                        this.m_Source.Dispose();
                        this.m_Source = null;
                        bDisposed = true;
                    } catch ( Exception ex ) {
                        TORRILOR.Util.ExceptionUtil.Swallow( ex );
                    }
                }
            }

            // Update.
            this.m_Source = source;
            // LoadTime stays at default(DateTime) until this first runs, because the constructor
            // does not set it.
            this.m_LoadTime = DateTime.Now;

            return bDisposed;
        }

        private IAssetLoader m_Loader;
        private AssetRecord m_Rec;
        private Stream m_Source;
        private Asset m_Asset;
        private DateTime m_LoadTime;
        private uint m_Crc32;
    }
}
