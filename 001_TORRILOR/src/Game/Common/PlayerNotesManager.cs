using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using TORRILOR.IO;
using TORRILOR.Service;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Keeps the user's notes about other players, one per player id, in the persistent
	/// key-value store "PlayerNotes". Every change of a note is written at once; an empty note is
	/// not kept.
	/// </summary>
	public class PlayerNotesManager : BaseTORRILORService<PlayerNotesManager>
	{
		private const string STORE_KEY = "PlayerNotes";

		private readonly object m_Lock = new object();
		private readonly Dictionary<int, PlayerNote> m_Notes = new Dictionary<int, PlayerNote>();
		private readonly IKeyValueStorageProvider m_Store;
		private readonly string m_BackupFolder;

		/// <summary>
		/// Creates the manager over the user's persistent store.
		/// </summary>
		public PlayerNotesManager()
			: this(StorageProviderFactory.Instance.CreateKeyValue(STORE_KEY, StorageProviderFactory.StorageType.Persistent),
				Path.Combine(StorageProviderFactory.GetFolder(StorageProviderFactory.StorageType.Persistent), "Notes"))
		{
		}

		/// <summary>
		/// Creates the manager over a given store.
		/// </summary>
		/// <param name="store">Where the notes are kept.</param>
		/// <param name="backupFolder">The folder of the "nickname.note" backup files.</param>
		internal PlayerNotesManager(IKeyValueStorageProvider store, string backupFolder)
			: base(true)
		{
			m_Store = store;
			m_BackupFolder = backupFolder;
		}

		/// <summary>
		/// The note about the player, or null if there is none.
		/// </summary>
		/// <param name="playerID">The player id.</param>
		public PlayerNote Find(int playerID)
		{
			lock (m_Lock)
			{
				PlayerNote note;
				if (m_Notes.TryGetValue(playerID, out note))
				{
					return note;
				}
				note = Decode(playerID, m_Store.Get(Key(playerID)) as string);
				if (note != null)
				{
					Track(note);
				}
				return note;
			}
		}

		/// <summary>
		/// The note about the player, a new empty one if there is none yet.
		/// </summary>
		/// <param name="playerID">The player id.</param>
		public PlayerNote FindOrCreate(int playerID)
		{
			lock (m_Lock)
			{
				PlayerNote note = Find(playerID);
				if (note == null)
				{
					note = new PlayerNote(playerID, string.Empty, NoteFlag.None, false);
					Track(note);
				}
				return note;
			}
		}

		/// <summary>
		/// Takes in the notes of a backup file, "nickname.note" in the Notes folder beside the
		/// store: one note a line, "playerID|flag|ignore|text", with line breaks in the text
		/// written as "\n". A note read replaces the one kept about that player.
		/// </summary>
		/// <param name="nickname">The nickname the backup was saved under.</param>
		/// <param name="fileName">The backup file looked for.</param>
		/// <returns>The number of notes taken in (0 when there is no backup), or -1 if the file
		/// could not be read.</returns>
		public int RecoverNotesUsingNickname(string nickname, out string fileName)
		{
			fileName = Path.Combine(m_BackupFolder, StorageProviderFactory.SafeFileName(nickname ?? string.Empty) + ".note");
			if (!File.Exists(fileName))
			{
				return 0;
			}

			string[] lines;
			try
			{
				lines = File.ReadAllLines(fileName);
			}
			catch (IOException)
			{
				return -1;
			}
			catch (UnauthorizedAccessException)
			{
				return -1;
			}

			int count = 0;
			lock (m_Lock)
			{
				foreach (string line in lines)
				{
					string[] parts = line.Split(new[] { '|' }, 2);
					int playerID;
					if (parts.Length < 2 || !int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out playerID) || playerID <= 0)
					{
						continue;
					}
					PlayerNote note = Decode(playerID, parts[1].Replace("\\n", "\n"));
					if (note == null)
					{
						continue;
					}
					PlayerNote old;
					if (m_Notes.TryGetValue(playerID, out old))
					{
						old.PropertyChanged -= OnNoteChanged;
						old.MarkDeleted();
					}
					Track(note);
					Save(note);
					++count;
				}
			}
			return count;
		}

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_Store.Dispose();
			}
			base.Dispose(disposing);
		}

		private void Track(PlayerNote note)
		{
			m_Notes[note.PlayerID] = note;
			note.PropertyChanged += OnNoteChanged;
		}

		private void OnNoteChanged(object sender, PropertyChangedEventArgs e)
		{
			lock (m_Lock)
			{
				Save((PlayerNote)sender);
			}
		}

		private void Save(PlayerNote note)
		{
			if (note.IsEmpty)
			{
				m_Store.Remove(Key(note.PlayerID));
			}
			else
			{
				m_Store.Set(Key(note.PlayerID), string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}", (int)note.Flag, note.Ignore ? 1 : 0, note.Note));
			}
			m_Store.Flush();
		}

		/// <summary>
		/// Reads "flag|ignore|text"; null for text that is not a note.
		/// </summary>
		private static PlayerNote Decode(int playerID, string value)
		{
			if (value == null)
			{
				return null;
			}
			string[] parts = value.Split(new[] { '|' }, 3);
			int flag;
			if (parts.Length < 3 || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out flag) || !Enum.IsDefined(typeof(NoteFlag), flag))
			{
				return null;
			}
			return new PlayerNote(playerID, parts[2], (NoteFlag)flag, parts[1].Trim() == "1");
		}

		private static string Key(int playerID)
		{
			return playerID.ToString(CultureInfo.InvariantCulture);
		}
	}
}
