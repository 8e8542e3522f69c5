/*
 * Reasons a seat request can be refused: a missing table or user, or account, balance, limit,
 * connection, location and seating restrictions. None, at 0, means no error.
 */
namespace TORRILOR.Game.Poker
{
	public enum SeatDeniedError
	{
		None,
		TableNotDefined,
		UserNotDefined,
		EmailNotValidated,	
		NotRealMoneyAccount,
		TableAtMaxPlayers,
		InvalidSiteId,
		MaxTablesPerHeadsUpStakes,
		OperatorsCannotPlay,
		PlayPrivilegeLocked,
		DisallowSitWith,
		PropRestriction,
		PlayRestriction,
		DuplicateReservedSeat,
		BankrollProtection,
		ForcedBankrollProtection,
		BalanceValidation,
		UserLimitsExceeded,
		TableBusyTryAgainLater,
		ConnectionTimedOut,
		ReconnectionPeriodExceeded,
		AlreadySeated,
		CardRoomClosed,
		LoginIntoAnotherLocation,
		ForcedManualSeatingNoPreferedSeat,
		AccountRestricted,
		CountryRestricted,
		OverRiskLimit,
		InvalidPreferredSeat,
		SeatingOutsideLobbyNotAllowed,
		SeatingOutsidePreLobbyNotAllowed,
		/// <summary>
		/// Values are implicit, so adding a new reason after InvalidBuyin keeps every earlier
		/// number unchanged.
		/// </summary>
		InvalidBuyin
	}
}
