namespace TORRILOR.Model
{
	using System;
	using TORRILOR.Model.ORM;
	using TORRILOR.Game;

	/// <summary>
	/// Header used to refer to a WaitList Page
	/// </summary>
	public sealed class WaitListZoneHeader : ZoneHeader, IORMDelegateIDToParent
	{
		/// <summary>
		/// Set from outside after construction, and remains null until then.
		/// </summary>
		private WaitListRecord m_Record;

		/// <summary>
		/// Creates an instance of WaitListZoneHeader class.
		/// </summary>
		/// <param name="header">
		/// Game header.
		/// </param>
		public WaitListZoneHeader(GameHeader header)
			: base(header)
		{
		}

		/// <summary>
		/// Gets a value that represents the title of the WaitList zone.
		/// </summary>
		public override String Title
		{
			// The title is built from the game header on every read, so it follows changes to that
			// header's title.
			get { return "WaitList Zone - " + this.GameHeader.Title; }
		}

		/// <summary>
		/// This page do not let look without login
		/// </summary>
		public override Boolean AllowAnonymousUsers
		{
			// Users must be logged in to open this page, since joining a wait list needs a known
			// player.
			get { return false; }
		}

		public WaitListRecord WaitListRecord
		{
			get { return m_Record; }
			set { m_Record = value; }
		}
	}
}
