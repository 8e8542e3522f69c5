/*
 * Base for XAML and BAML loaders that classifies an asset by extension and, when asked or when the
 * extension is .xaml, by peeking into the stream. The peek first looks for a length-prefixed
 * UTF-16 marker naming BAML, then for a first text line starting with <ResourceDictionary.
 * Whenever the stream can seek it is rewound to 0 afterwards. Creating, loading and producing
 * instances are left to subclasses.
 */
using System;
using System.IO;
using System.Text;
using TORRILOR.Util;

namespace TORRILOR.Game.Assets.Loaders
{
	public abstract class XamlLoader : IAssetLoader
	{
		#region IAssetLoader Members

		public LoaderPriority Priority
		{
			get { return LoaderPriority.Normal; }
		}

		public abstract Asset Create( AssetManager owner, AssetRecord rec, Stream source );

		public abstract void Load( Asset asset );

		public abstract T GetInstance<T>( Asset asset, bool reuse );

		public virtual void ReLoad( Asset asset, Stream source )
		{
			asset.LoaderContext.UpdateSource( source );
		}

		public AssetType DetermineAssetType( string assetId, string path, Stream source, bool verifyData )
		{
			string ext = Path.GetExtension( path );
			bool matchXaml = StringUtil.MatchText( ext, ".xaml" );
			bool matchBaml = StringUtil.MatchText( ext, ".baml" );

			// A .baml extension skips the peek unless verifyData is set. A .xaml file is always
			// peeked, so its content can still turn out to be BAML.
			if ( verifyData || matchXaml )
			{
				try
				{
					// A non-seekable stream skips the peek entirely. A null source throws here,
					// both catches absorb it, and the extension decides.
					if ( source.CanSeek )
					{
						// The first four bytes are a byte count, and halving it gives UTF-16
						// characters: 12 bytes gives 6 characters, the length of MSBAML.
						int optionBytes = new BinaryReader( source ).ReadInt32();
						string str = string.Empty;

						// The < 64 bound keeps text bytes read as a large integer from causing a
						// long read. A negative count passes both tests and makes ReadChars throw
						// into the catch.
						if ( optionBytes < 64 && source.Length >= ( optionBytes >> 1 ) )
						{
							str = new string( new BinaryReader( source, Encoding.Unicode ).ReadChars( optionBytes >> 1 ) );

							if ( str == "MSBAML" )
							{
								return AssetType.BAML;
							}
						}

						string xamlHeader = "<ResourceDictionary";
						if ( source.Length > xamlHeader.Length )
						{
							// Read text now
							source.Position = 0;
							// Rewinds to 0 whatever the BAML probe consumed. The StreamReader may
							// buffer past the first line, which the finally block undoes by
							// rewinding again.
							str = new StreamReader( source ).ReadLine().Trim();

							if ( !string.IsNullOrEmpty( str ) && str.StartsWith( xamlHeader ) )
								return AssetType.XAML;
						}
					}
				}
				catch ( Exception e )
				{
					TORRILOR.Util.ExceptionUtil.Swallow( e );
				}
				finally
				{
					try
					{
						// Rewinding sits in its own guard because setting Position can itself
						// throw.
						if ( source.CanSeek )
							source.Position = 0;
					}
					catch ( Exception e )
					{
						TORRILOR.Util.ExceptionUtil.Swallow( e );
					}
				}
			}

			// When the peek found nothing or failed, the extension decides.
			if ( matchXaml )
				return AssetType.XAML;

			if ( matchBaml )
				return AssetType.BAML;

			return AssetType.Unknown;
		}

		public bool Supports( AssetType type )
		{
			return ( type == AssetType.XAML || type == AssetType.BAML );
		}
		#endregion
	}
}
