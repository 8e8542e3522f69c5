/*
 * Reads and writes typed options in key-value storage under keys of the form category_name. Each
 * instance registers with GameOptionsManager on construction, so values written with applyToAll
 * reach every live profile. Get falls back to the default value on missing storage, missing keys
 * or a type mismatch.
 */
using System;
using TORRILOR.IO;
using TORRILOR.Util;
using TORRILOR.Service;
using TORRILOR.Model;

namespace TORRILOR.Game.Common
{
	public class GameOptionsProfile
	{
		private IKeyValueStorageProvider m_Storage;

		private GeneralOptions m_General;
		private UserOptions m_User;
		private AudioOptions m_Audio;
		private GraphicsOptions m_Graphics;

		public GameOptionsProfile()
			: this(null)
		{
		}

		public GameOptionsProfile(IKeyValueStorageProvider storage)
		{
			this.Attach(storage);
			this.m_General = new GeneralOptions(this);
			this.m_User = new UserOptions(this);
			this.m_Audio = new AudioOptions(this);
			this.m_Graphics = new GraphicsOptions(this);

			var profManager = ServiceLocator.Get<GameOptionsManager>();
            DebugUtil.AssertNotNull(profManager);
			if (profManager != null)
			{
				profManager.Register(this);
			}
		}

		/// <summary>
		/// Returns the previous storage; no values are copied between the old and the new storage.
		/// </summary>
		public IKeyValueStorageProvider Attach(IKeyValueStorageProvider storage)
		{
			var old = this.m_Storage;
			this.m_Storage = storage;
			return old;
		}

		internal IKeyValueStorageProvider Storage { get { return this.m_Storage; } }

		public GeneralOptions General { get { return this.m_General; } }

		public UserOptions User { get { return this.m_User; } }

		public AudioOptions Audio { get { return this.m_Audio; } }

        public GraphicsOptions Graphics { get { return this.m_Graphics; } }

		public void Flush()
		{
			if (this.m_Storage != null)
				this.m_Storage.Flush();
		}

		public T Get<T>(string cat, string name)
		{
			return Get(cat, name, default(T));
		}

		/// <summary>
		/// With category "General" and name "X", the key read is "General_X". A stored value of
		/// another type makes the cast throw, and the exception is logged and answered with
		/// defValue.
		/// </summary>
		public T Get<T>(string cat, string name, T defValue)
		{
			if (this.m_Storage == null)
				return defValue;
			try
			{
				object obj = this.m_Storage.Get(cat + "_" + name);
				if (obj == null)
					return defValue;
				return (T)obj;
			}
			catch (Exception e)
			{
				Log.Warning("error reading game option: " + name + " - " + e.Message);
				ExceptionUtil.Swallow(e);
				return defValue;
			}
		}

		public void Set<T>(string cat, string name, T val)
		{
			Set(cat, name, val, false);
		}

		/// <summary>
		/// With applyToAll, this profile is written through the manager like every other registered
		/// one, and GameOptionsChanged is raised; the plain path raises no event.
		/// </summary>
		public void Set<T>(string cat, string name, T val, bool applyToAll)
		{
			if (applyToAll)
			{
				ServiceLocator.Get<GameOptionsManager>().SetAll(cat, name, val);
			}
			else
			{
				if (this.m_Storage != null)
					this.m_Storage.Set(cat + "_" + name, val);
			}
		}
	}
}
