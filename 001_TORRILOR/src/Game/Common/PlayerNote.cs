using System.ComponentModel;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// The user's note about another player: free text, a colour flag and whether the player's
	/// chat is ignored. It is bindable; <see cref="PlayerNotesManager"/> stores every change.
	/// </summary>
	public class PlayerNote : INotifyPropertyChanged
	{
		private readonly int m_PlayerID;
		private string m_Note;
		private NoteFlag m_Flag;
		private bool m_bIgnore;
		private bool m_bDeleted;

		internal PlayerNote(int playerID, string note, NoteFlag flag, bool ignore)
		{
			m_PlayerID = playerID;
			m_Note = note ?? string.Empty;
			m_Flag = flag;
			m_bIgnore = ignore;
		}

		/// <summary>
		/// Raised when a property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The player the note is about.
		/// </summary>
		public int PlayerID
		{
			get { return m_PlayerID; }
		}

		/// <summary>
		/// The text; never null.
		/// </summary>
		public string Note
		{
			get { return m_Note; }
			set { Change(ref m_Note, value ?? string.Empty, "Note"); }
		}

		/// <summary>
		/// The flag.
		/// </summary>
		public NoteFlag Flag
		{
			get { return m_Flag; }
			set { Change(ref m_Flag, value, "Flag"); }
		}

		/// <summary>
		/// True to hide the player's chat.
		/// </summary>
		public bool Ignore
		{
			get { return m_bIgnore; }
			set { Change(ref m_bIgnore, value, "Ignore"); }
		}

		/// <summary>
		/// True while the note holds nothing: no text, no flag, not ignored.
		/// </summary>
		public bool IsEmpty
		{
			get { return m_Note.Length == 0 && m_Flag == NoteFlag.None && !m_bIgnore; }
		}

		/// <summary>
		/// True once the manager has dropped this note (another one replaced it); holders fetch
		/// the player's note again.
		/// </summary>
		public bool IsDeleted
		{
			get { return m_bDeleted; }
		}

		internal void MarkDeleted()
		{
			m_bDeleted = true;
		}

		private void Change<T>(ref T field, T value, string name)
		{
			if (!Equals(field, value))
			{
				field = value;
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(name));
					handler(this, new PropertyChangedEventArgs("IsEmpty"));
				}
			}
		}
	}
}
