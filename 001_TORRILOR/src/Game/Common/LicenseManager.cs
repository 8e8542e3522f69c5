using System;
using System.Linq;

using TORRILOR.Service;
using TORRILOR.IO;
using TORRILOR.Util;
using TORRILOR.Skinning;

namespace TORRILOR.Game.Common
{
    /// <summary>
    /// This class manages third party licenses that may have to be acknowledged by the user before
    /// we can proceed to download relevant resources and use them.
    /// </summary>
    public sealed class LicenseManager : BaseTORRILORService<LicenseManager>
    {
        /// <summary>
        /// Prefix for the key-value store holding accepted licences, kept apart from other
        /// persistent stores.
        /// </summary>
        const string STORAGE_KEY = "LICENSES_";

        IKeyValueStorageProvider m_Storage;

        /// <summary>
        /// Internal constructor, so instances come only from inside this assembly; storage is
        /// persistent so acceptances survive restarts.
        /// </summary>
        internal LicenseManager()
            : base( false )
        {
            m_Storage = CreateStorage( StorageProviderFactory.StorageType.Persistent );
        }

        private IKeyValueStorageProvider CreateStorage( StorageProviderFactory.StorageType type )
        {
            return StorageProviderFactory.Instance.CreateKeyValue( STORAGE_KEY, type );
        }

        private string GetLicenseKey( string licenseName, string licenseUri )
        {
            // Hashes name and URI joined with no separator, so different pairs that join to the
            // same string give the same key.
            return SecurityUtil.GeneralHash( string.Format( "{0}{1}", licenseName, licenseUri ) );
        }

        protected override void Dispose( bool disposing )
        {
            // Flush failures are logged and swallowed so that base disposal still runs.
            try
            {
                m_Storage.Flush();
            }
            catch (Exception e)
            {
                Log.Error( e, "Failed to flush licenses", null );
                e.Swallow();
            }

            base.Dispose( disposing );
        }

        public void AddAcceptedLicense( string licenseName, string licenseUri )
        {
            // Both values are hashed; the store maps hashed name to hashed URI, so one name holds
            // only its last accepted URI.
            string hashedName = SecurityUtil.GeneralHash( licenseName );
            string hashedUri = SecurityUtil.GeneralHash( licenseUri );

            m_Storage.Set( hashedName, hashedUri );
            m_Storage.Flush();
        }

        /// <summary>
        /// Given a system.string resource containing a unique uri path to RTF resource, returns an absolute/relative
        /// uri value pointing to the RTF resource.
        /// NOTE:  This method does not validate on the uri and only assumes the string given is in valid format (i.e
        /// starts with ""pack://relative:,,,", and anything after this. 
        /// </summary>
        /// <param name="uriString"></param>
        /// <returns></returns>
        public static Uri GetLicenseUri( string uriString )
        {
            // Only strings starting with "RTF_" are looked up in the current skin; anything else,
            // or a missing or empty skin value, yields null.
            if (uriString.StartsWith( "RTF_" ))
            {
                object o = Skin.Current.GetValue<string>( uriString, string.Empty );
                if (o is string && !string.IsNullOrEmpty( (string)o ))
                {
                    string realUri = (string)o;
                    if (realUri.StartsWith( "pack://relative:,,,", StringComparison.InvariantCultureIgnoreCase ))
                    {
                        return new Uri( realUri.Substring( "pack://relative:,,,".Length ), UriKind.Relative );
                    }
                    else
                    {
                        return new Uri( realUri, UriKind.RelativeOrAbsolute );
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks whether a particular license has been accepted by the user in the past.
        /// </summary>
        /// <param name="licenseName"></param>
        /// <returns></returns>
        public bool IsLicenseAccepted( string licenseName, string licenseUri )
        {
            string hashedName = SecurityUtil.GeneralHash( licenseName );
            string hashedUri = SecurityUtil.GeneralHash( licenseUri );

            // Acceptance needs the name present and its stored hash equal to the URI's hash, so a
            // new URI for the same name counts as not accepted.
            return m_Storage.Keys.Contains( hashedName ) && m_Storage.Get( hashedName ).Equals( hashedUri );
        }

    }
}
