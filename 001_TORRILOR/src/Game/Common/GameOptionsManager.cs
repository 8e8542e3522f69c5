/*
 * Owns the default options profile, which is created on first use over persistent key-value
 * storage under STORAGE_KEY, and makes further profiles. Those profiles either share the default
 * profile's storage or work on a temporary copy of another profile's storage. Each profile
 * registers itself here through a weak reference. This lets SetAll write one value into every live
 * profile, drop the collected ones, and then raise the weak GameOptionsChanged event. Disposal
 * flushes the default profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORRILOR.Util;
using TORRILOR.IO;
using TORRILOR.Service;

namespace TORRILOR.Game.Common
{
	public sealed class GameOptionsManager : BaseTORRILORService<GameOptionsManager>
	{
		public const string STORAGE_KEY = "GAMEOPTIONS_";

		private GameOptionsProfile m_DefaultProfile;
		private readonly List<WeakReference> m_Profiles;

		public event EventHandler<EventArgs> GameOptionsChanged
		{ 
			add { this.m_GameOptionsChanged.Add(value); }
			remove { this.m_GameOptionsChanged.Remove(value); }
		}
		private readonly WeakEvent m_GameOptionsChanged = new WeakEvent();

		private readonly object m_Sync = new object();

		internal GameOptionsManager() : base(false)
		{
			this.m_Profiles = new List<WeakReference>();
		}

		/// <summary>
		/// A failed flush is logged and swallowed, so base disposal still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{	// In case we forget to flush default profile
				this.m_DefaultProfile.Flush();
			}
			catch (Exception e)
			{
				Log.Error(e, "Failed to flush game options");
				ExceptionUtil.Swallow(e);
			}

			base.Dispose(disposing);
		}

		public GameOptionsProfile Default
		{
			get
			{
				if (this.m_DefaultProfile == null)
				{
					this.m_DefaultProfile = new GameOptionsProfile(this.CreateStorage(StorageProviderFactory.StorageType.Persistent));
				}
				return this.m_DefaultProfile;
			}
		}

		/// <summary>
		/// The new profile shares the default storage, so its writes land in the same persistent
		/// store.
		/// </summary>
		public T CreateProfile<T>() where T : GameOptionsProfile
		{
			var profile = Activator.CreateInstance<T>();
			profile.Attach(this.Default.Storage);
			return profile;
		}

		/// <summary>
		/// The copy works on temporary storage, so its changes do not reach the source profile's
		/// storage.
		/// </summary>
		public T CloneProfile<T>(GameOptionsProfile profile) where T : GameOptionsProfile
		{
			IKeyValueStorageProvider cache = this.CreateStorage(StorageProviderFactory.StorageType.Temp);

			profile.Storage.CopyTo(cache);

			var copy = Activator.CreateInstance<T>();
			copy.Attach(cache);

			return copy;
		}

		private IKeyValueStorageProvider CreateStorage(StorageProviderFactory.StorageType type)
		{
			return StorageProviderFactory.Instance.CreateKeyValue(STORAGE_KEY, type);
		}

		internal void Register(GameOptionsProfile profile)
		{
			lock (this.m_Sync)
			{
				this.m_Profiles.Add(new WeakReference(profile));
			}
		}

		internal void SetAll<T>(string cat, string name, T val)
		{
			lock (this.m_Sync)
			{
				// The index advances only when an entry is kept, because RemoveAt shifts the later
				// entries down into slot i.
				for (var i = 0; i < this.m_Profiles.Count; )
				{
					var profile = this.m_Profiles[i].Target as GameOptionsProfile;
					if (profile == null)
					{
						this.m_Profiles.RemoveAt(i);
					}
					else
					{
						profile.Set(cat, name, val);
						++i;
					}
				}
			}
			// Raised outside the lock, after every live profile has been written.
			this.m_GameOptionsChanged.Raise(this, EventArgs.Empty);
		}

		public void RestoreDefaults()
		{
			// Removes entries while looping over a copy of Keys; Default is created if needed.
			var storage = this.Default.Storage;
			foreach (var key in storage.Keys.ToList())
			{
				storage.Remove(key);
			}
		}
	}
}
