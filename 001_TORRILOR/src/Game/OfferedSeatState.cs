/*
 * Stages of a seat offer, from initial offering to accepted, declined or expired.
 */
using TORRILOR.Net;
using TORRILOR.Model;

namespace TORRILOR.Game
{
	public enum OfferedSeatState
	{
		InitialOffering,
		WaitingUserInput,
		Accepted,
		Declined,
		Expired
	}
}
