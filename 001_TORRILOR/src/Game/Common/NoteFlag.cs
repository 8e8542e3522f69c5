/*
 * Player note tags and colours ending in Custom; None is 0.
 */
namespace TORRILOR.Game.Common
{
	public enum NoteFlag
	{
		None,
		Unknown,
		EasyMoney,
		Tight,
		HotPlayer,
		VeryGood,
		Good,
		Fair,
		Green,
		Purple,
		Red,
		Orange,
		Yellow,
		Brown,
		Custom
	};
}
