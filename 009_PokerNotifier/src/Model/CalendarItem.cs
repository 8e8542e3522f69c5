using System;

namespace PokerNotifier.Model
{
	///<summary>
	/// Represents a calendar item
	///</summary>
	[Serializable]
	internal class CalendarItem
	{
		/// <summary>
		/// Tournament ID; appointments use it as their Id, and deletion and reminder matching go by
		/// it.
		/// </summary>
		public int ID
		{
			get;
			set;
		}

		public string Subject
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		/// <value>The start time.</value>
		public DateTime StartTime
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the duration.
		/// </summary>
		/// <value>The duration.</value>
		public TimeSpan Duration
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		/// <value>The color.</value>
		public string ColorName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>The tag.</value>
		public object Tag
		{
			// Not copied by GetNewCalendarItemFromAppointment, so it is not kept across a save and
			// load.
			get;
			set;
		}
	}
}
