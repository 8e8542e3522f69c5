/*
 * Each index enum ends in MAX, which equals its slot count: six pre-action slots and three action
 * slots. PreActions lists the choices a slot can hold.
 */
namespace TORRILOR.Game.Poker
{
	public enum PreActionStateIndex
	{
		One = 0,
		Two,
		Three,
		Four,
		Five,
		Six,
		MAX
	}

	public enum PreActions
	{
		None,
		FoldToAnyBet,
		Fold,
		Check,
		CheckFold,
		Call,
		CallAny,
		CallAllIn,
		CheckCallAny,
		Bet,
		BetRaiseAllIn,
		Raise,
		RaiseAny,
		BetRaiseAny,
		Pot,
		AllIn
	}

	public enum ActionStateIndex
	{
		One = 0,
		Two,
		Three,
		MAX
	}
}
