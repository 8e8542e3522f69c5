using TORRILOR.Localization;
using TORRILOR.Game.Poker.Controllers;

namespace PokerClient.UI
{
    /// <summary>
    /// The table view's texts: each reads its own TranslationId, so it follows the current language.
    /// </summary>
    public static class Resx
    {
        /// <summary>
        /// Gets a localized text similar to "Leave Tournament Table".
        /// </summary>
        public static TranslatedText TournamentLeaveTitle
        {
            get { return new TranslatedText(TranslationId.PokerTable_TournamentLeaveTitle); }
        }

        /// <summary>
        /// Gets a localized text similar to "You are still in this tournament. If you leave the table your blinds will be posted and your hands folded. Do you want to leave?".
        /// </summary>
        public static TranslatedText TournamentLeaveMessage
        {
            get { return new TranslatedText(TranslationId.PokerTable_TournamentLeaveMessage); }
        }

        /// <summary>
        /// Gets a localized text similar to "Leave Table".
        /// </summary>
        public static TranslatedText PokerTablePlayerActionLeaveTitle
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerTablePlayerActionLeaveTitle); }
        }

        /// <summary>
        /// Gets a localized text similar to "You are playing a hand. Leaving now folds your hand. Do you want to leave the table?".
        /// </summary>
        public static TranslatedText PokerTablePlayerActionLeaveWarning
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerTablePlayerActionLeaveWarning); }
        }

        /// <summary>
        /// Gets a localized text similar to "Leave Table".
        /// </summary>
        public static TranslatedText PokerTablePlayerLeaveTitle
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerTablePlayerLeaveTitle); }
        }

        /// <summary>
        /// Gets a localized text similar to "Are you sure you want to leave the table?".
        /// </summary>
        public static TranslatedText PokerTablePlayerLeaveMessage
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerTablePlayerLeaveMessage); }
        }

        /// <summary>
        /// Gets a localized text similar to "The connection to the table timed out. Do you want to try again?".
        /// </summary>
        public static TranslatedText SeatDeniedErrorReconnectionTimedOut
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorReconnectionTimedOut); }
        }

        /// <summary>
        /// Gets a localized text similar to "Unable to Take a Seat".
        /// </summary>
        public static TranslatedText BuyInErrorTitle
        {
            get { return new TranslatedText(TranslationId.PokerTable_BuyInErrorTitle); }
        }

        /// <summary>
        /// Gets a localized text similar to "You are not logged in.".
        /// </summary>
        public static TranslatedText PokerErrorNotLoggedIn
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorNotLoggedIn); }
        }

        /// <summary>
        /// Gets a localized text similar to "This game is not open.".
        /// </summary>
        public static TranslatedText PokerErrorGameNotOpen
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorGameNotOpen); }
        }

        /// <summary>
        /// Gets a localized text similar to "This game is full.".
        /// </summary>
        public static TranslatedText PokerErrorGameFull
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorGameFull); }
        }

        /// <summary>
        /// Gets a localized text similar to "It is not your turn to act.".
        /// </summary>
        public static TranslatedText PokerErrorActionOutOfTurn
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorActionOutOfTurn); }
        }

        /// <summary>
        /// Gets a localized text similar to "The server is about to go down for maintenance; the action cannot be made now.".
        /// </summary>
        public static TranslatedText PokerErrorActionMaintenance
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorActionMaintenance); }
        }

        /// <summary>
        /// Gets a localized text similar to "The requested action is not valid.".
        /// </summary>
        public static TranslatedText PokerErrorActionInvalid
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorActionInvalid); }
        }

        /// <summary>
        /// Gets a localized text similar to "Message from the server: {0}".
        /// </summary>
        public static TranslatedText ServerErrorMessage(string parameters)
        {
            return new TranslatedText(TranslationId.PokerTable_ServerErrorMessage, parameters);
        }

        /// <summary>
        /// Gets a localized text similar to "This game has been closed.".
        /// </summary>
        public static TranslatedText PokerErrorGameClosed
        {
            get { return new TranslatedText(TranslationId.PokerTable_PokerErrorGameClosed); }
        }

        /// <summary>
        /// Gets a localized text similar to "The table is busy. Please try again later.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorTableBusyTryAgainLater
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorTableBusyTryAgainLater); }
        }

        /// <summary>
        /// Gets a localized text similar to "The connection timed out while taking the seat.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorConnectionTimedOut
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorConnectionTimedOut); }
        }

        /// <summary>
        /// Gets a localized text similar to "You do not have enough funds to sit at this table. Do you want to make a deposit?".
        /// </summary>
        public static TranslatedText SeatDeniedErrorLowBalance
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorLowBalance); }
        }

        /// <summary>
        /// Gets a localized text similar to "You do not have enough funds to sit at this table.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorLowBalanceWithoutCashier
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorLowBalanceWithoutCashier); }
        }

        /// <summary>
        /// Gets a localized text similar to "All {0} seats at this table are taken.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorGameFull(int maxSeats)
        {
            return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorGameFull, maxSeats);
        }

        /// <summary>
        /// Gets a localized text similar to "You are already seated at this table.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorAlreadySeated
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorAlreadySeated); }
        }

        /// <summary>
        /// Gets a localized text similar to "The card room is closed.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorCardRoomClosed1
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorCardRoomClosed1); }
        }

        /// <summary>
        /// Gets a localized text similar to "You are logged in from another location.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorLoginMultipleLocations
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorLoginMultipleLocations); }
        }

        /// <summary>
        /// Gets a localized text similar to "Please choose a seat at this table.".
        /// </summary>
        public static TranslatedText SeatDeniedForcedManualSeatingNoPreferedSeat
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedForcedManualSeatingNoPreferedSeat); }
        }

        /// <summary>
        /// Gets a localized text similar to "Your account may not play at this table.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorAccountRestricted
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorAccountRestricted); }
        }

        /// <summary>
        /// Gets a localized text similar to "Players from your country may not play at this table.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorCountryRestricted
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorCountryRestricted); }
        }

        /// <summary>
        /// Gets a localized text similar to "This buy-in is over your risk limit.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorOverRiskLimit
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorOverRiskLimit); }
        }

        /// <summary>
        /// Gets a localized text similar to "Cashier".
        /// </summary>
        public static TranslatedText Settings_Cashier_Sidebar_label
        {
            get { return new TranslatedText(TranslationId.PokerTable_Settings_Cashier_Sidebar_label); }
        }

        /// <summary>
        /// Gets a localized text similar to "The seat you chose is not available.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorInvalidPreferredSeat
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorInvalidPreferredSeat); }
        }

        /// <summary>
        /// Gets a localized text similar to "A seat at this table can only be taken from the lobby.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorSeatingOutsideLobbyNotAllowed
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorSeatingOutsideLobbyNotAllowed); }
        }

        /// <summary>
        /// Gets a localized text similar to "A seat at this table can only be taken from the tournament lobby.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorSeatingOutsidePreLobbyNotAllowed
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorSeatingOutsidePreLobbyNotAllowed); }
        }

        /// <summary>
        /// Gets a localized text similar to "The buy-in amount is not valid.".
        /// </summary>
        public static TranslatedText SeatDeniedInvalidBuyin
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedInvalidBuyin); }
        }

        /// <summary>
        /// Gets a localized text similar to "Table Error ({0})".
        /// </summary>
        public static TranslatedText PokerTableActionGenericErrorTitle(TableErrorCode errorCode)
        {
            return new TranslatedText(TranslationId.PokerTable_PokerTableActionGenericErrorTitle, errorCode);
        }

        /// <summary>
        /// Gets a localized text similar to "Limit Reached".
        /// </summary>
        public static TranslatedText LimitErrorTitle
        {
            get { return new TranslatedText(TranslationId.PokerTable_LimitErrorTitle); }
        }

        /// <summary>
        /// Gets a localized text similar to "You have reached your buy-in limit.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorBuyInLimit
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorBuyInLimit); }
        }

        /// <summary>
        /// Gets a localized text similar to "You have reached your session time limit.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorTimeSessionLimit
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorTimeSessionLimit); }
        }

        /// <summary>
        /// Gets a localized text similar to "You are on a break set by your time limits.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorTimeBreakLimit
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorTimeBreakLimit); }
        }

        /// <summary>
        /// Gets a localized text similar to "You have excluded yourself from play.".
        /// </summary>
        public static TranslatedText SeatDeniedErrorSelfExcluded
        {
            get { return new TranslatedText(TranslationId.PokerTable_SeatDeniedErrorSelfExcluded); }
        }

        /// <summary>
        /// Gets a localized text similar to "Custom Background".
        /// </summary>
        public static TranslatedText Settings_CustomBackground_label
        {
            get { return new TranslatedText(TranslationId.PokerTable_Settings_CustomBackground_label); }
        }

        /// <summary>
        /// Gets a localized text similar to "Loading textures...".
        /// </summary>
        public static TranslatedText Texrures_Loading
        {
            get { return new TranslatedText(TranslationId.PokerTable_Texrures_Loading); }
        }

        /// <summary>
        /// Gets a localized text similar to "The texture could not be loaded.".
        /// </summary>
        public static TranslatedText Settings_Error_Texture
        {
            get { return new TranslatedText(TranslationId.PokerTable_Settings_Error_Texture); }
        }
    }
}
