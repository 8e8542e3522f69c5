using TORRILOR.Net;

namespace TORRILOR.Game
{
	/// <summary>
	/// One recorded table message of a <see cref="ReplayScript"/>: the message id and its
	/// parameters, when it came (milliseconds from the start of the hand) and the phase of the
	/// hand it opened ("Flop", "Turn", ...; empty for every other message).
	/// </summary>
	public class ReplayAction
	{
		private readonly string m_Phase;
		private readonly uint m_TimeStamp;
		private readonly int m_MsgID;
		private readonly IMsgParameter[] m_Params;

		/// <summary>
		/// Creates the action.
		/// </summary>
		/// <param name="phase">The phase this message opens, or empty.</param>
		/// <param name="timeStamp">Milliseconds since the start of the hand.</param>
		/// <param name="msgID">The message id (a <see cref="PokerMsg"/> value).</param>
		/// <param name="parameters">The message parameters.</param>
		public ReplayAction(string phase, uint timeStamp, int msgID, IMsgParameter[] parameters)
		{
			m_Phase = phase ?? string.Empty;
			m_TimeStamp = timeStamp;
			m_MsgID = msgID;
			m_Params = parameters ?? new IMsgParameter[0];
		}

		/// <summary>
		/// The phase this message opens ("Flop", "Turn", "River", ...), or empty.
		/// </summary>
		public string Phase
		{
			get { return m_Phase; }
		}

		/// <summary>
		/// Milliseconds since the start of the hand.
		/// </summary>
		public uint TimeStamp
		{
			get { return m_TimeStamp; }
		}

		/// <summary>
		/// The message id.
		/// </summary>
		public int MsgID
		{
			get { return m_MsgID; }
		}

		/// <summary>
		/// The message parameters.
		/// </summary>
		public IMsgParameter[] Params
		{
			get { return m_Params; }
		}
	}
}
