using System;
using System.Collections.Generic;
using System.IO;
using TORRILOR.Util;
namespace TORRILOR.Game.Assets {
    /// <summary>
    /// Static and unsynchronised; loaders are registered and used through shared lists.
    /// </summary>
    public static class AssetFactory {
        /// <summary>
        /// Register new loaders with the factory.
        /// </summary>
        /// <param name="loader">New loader</param>
        public static void Register(IAssetLoader loader) {
            // Insertion order is not final, because the list is re-sorted with AssetLoaderComparer
            // at the next Create.
            m_Loaders.Insert(0, loader);
            m_bDirtyLoaders = true;
        }

        /// <summary>
        /// Create an asset for given asset record and stream.
        /// If there is no suitable loader, return null.
        /// </summary>
        /// <param name="rec">Asset record</param>
        /// <param name="source">Asset stream</param>
        public static Asset Create(AssetRecord rec, Stream source, AssetManager owner) {
            DebugUtil.AssertNotNull(owner);
            // A null source returns null before any loader is consulted.
            if( source == null ) {
                return null;
            }

            string sFileName = String.Empty;
            Asset assetResult;
            try {
                // A null or unparsable ResolvedPath throws here; it is logged and yields null.
                Uri uriTest = new Uri( rec.ResolvedPath );
                if( uriTest.IsAbsoluteUri ) {
                    sFileName = uriTest.LocalPath;
                } else {
                    sFileName = uriTest.OriginalString;
                    
                }
            } catch( Exception ex ) {
                Log.Error( ex, "Asset path error - " + sFileName);
                ExceptionUtil.Swallow( ex );
                return null;
            }

            // Ensure they are sorted if there are changes.
            if (m_bDirtyLoaders) {
                m_bDirtyLoaders = false;
                m_Loaders.Sort(new AssetLoaderComparer());
            }
            
            // Ask all registered loaders to create the asset.
            assetResult = null;
            // When verifying, or when the type is unknown, each loader inspects the data, and the
            // first one to report a known type wins.
            if( owner.VerifyAssetData || rec.AssetType == AssetType.Unknown ) {
                foreach ( IAssetLoader loader in m_Loaders ) {
                    // Determine the type of asset file this is.
                    AssetType assetType = loader.DetermineAssetType( rec.AssetID, sFileName, source, owner.VerifyAssetData );

                    // If it is the asset type we want, try to create it.
                    if ( assetType != AssetType.Unknown ) {
                        //if the type was determined to be something else
                        if ( owner.VerifyAssetData && rec.AssetType != AssetType.Unknown ) {
                                TORRILOR.Util.Log.Info( 
                                    String.Format("Record {0} previously detected as a {1} is actually {2}.", 
                                        sFileName, 
                                        rec.AssetType.ToString(), 
                                        assetType.ToString() 
                                    ) 
                                );
                        }

                        // Writes the detected type back into the caller's record, so later calls
                        // can take the faster branch.
                        rec.AssetType = assetType;
                        assetResult = loader.Create( owner, rec, source );
                        loader.Load( assetResult );
                        break;
                    }
                }
            } else {
                //we know which asset we want and we are not verifying
                foreach ( IAssetLoader loader in m_Loaders ) {
                    // The recorded type is trusted, and the first supporting loader in sorted
                    // order creates the asset.
                    if ( loader.Supports( rec.AssetType ) ) {
                        assetResult = loader.Create( owner, rec, source );
                        loader.Load( assetResult );
                        break;
                    }
                }
            }
            // Null when no loader matched.
            return assetResult;
        }

        /// <summary>
        /// Create a xaml asset for given asset record and stream.
        /// If there is no suitable loader, return null
        /// This equates a direct load, avoiding the loader and checking years later that a file extentding "*.xaml" is in fact xaml
        /// </summary>
        /// <param name="rec">Asset record</param>
        /// <param name="source">Asset stream</param>
        public static Asset CreateXaml(AssetRecord rec, Stream source, AssetManager owner) {
            // Unlike Create, this skips the owner check, path parsing and type detection, and uses
            // the first loader that supports XAML.
            if( source == null ) {
                return null;
            }

            Asset assetResult = null;
            // Ask all registered loaders to create the asset.
            foreach( IAssetLoader loader in m_Loaders ) {
                if (loader.Supports(AssetType.XAML)) {
                    assetResult = loader.Create( owner, rec, source );
                    loader.Load(assetResult);
                    break;
                }
            }
            return assetResult;
        }

        private static List<IAssetLoader> m_Loaders = new List<IAssetLoader>();
        private static bool m_bDirtyLoaders = true;
    }
}
