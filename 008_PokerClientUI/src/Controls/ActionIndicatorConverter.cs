/*
 * Maps a player action or a pre-action to an ActionIndicator category for one-way WPF binding.
 * PokerPlayerActions and PreActions values are grouped by two switches into Generic, Neutral,
 * Positive or Negative. Any other input, null included, and any enum value that is not listed
 * falls back to Neutral. ConvertBack throws, so bindings that use this converter must flow from
 * source to target only.
 */
using System;
using System.Windows;
using System.Windows.Data;

using TORRILOR.Util;

using TORRILOR.Game.Poker;

using TORRILOR.View;

namespace PokerClient.UI.Controls
{
	/// <summary>
	/// Interaction logic for ActionIndicatorConverter.
	/// </summary>
	public class ActionIndicatorConverter : IValueConverter
	{
		#region Methods
		#region IValueConverter Members
 
        public object Convert(object value, Type targetType, 
          object parameter, System.Globalization.CultureInfo culture)
        {
            // The is test is false for null and for boxed values of other types, so those inputs
            // skip both switches and reach the final Neutral return.
            if (value is PokerPlayerActions)
            {
                switch ((PokerPlayerActions)value)
                {
                    // Betting and hand-flow actions share the Generic indicator; for example, a
                    // bound value of Raise returns ActionIndicator.Generic.
                    case PokerPlayerActions.PostBlinds:
                    case PokerPlayerActions.NextHand:
                    case PokerPlayerActions.SitInNextHand:
                    case PokerPlayerActions.Call:
                    case PokerPlayerActions.Check:
                    case PokerPlayerActions.Bet:
                    case PokerPlayerActions.Raise:
                    case PokerPlayerActions.BetRaise:
                    case PokerPlayerActions.Rebuy:
                    case PokerPlayerActions.Add:
                        return ActionIndicator.Generic;                      

                    case PokerPlayerActions.Fold:
                    case PokerPlayerActions.CardLook:
                    case PokerPlayerActions.CardDiscard:
                    case PokerPlayerActions.CardReverse:
                    case PokerPlayerActions.CardBrowse:
                    case PokerPlayerActions.CardCut: 
                    case PokerPlayerActions.CardPass:
                        return ActionIndicator.Neutral;

                    case PokerPlayerActions.Leave:
                    case PokerPlayerActions.SitIn:
                    case PokerPlayerActions.SitOut:
                    case PokerPlayerActions.SitOutNextHand:
                        return ActionIndicator.Positive;

                    case PokerPlayerActions.WaitForBB:
                    case PokerPlayerActions.CardMuck:
                        return ActionIndicator.Negative;

                    // Actions not listed above, including client-side ones such as Client_Muck,
                    // land here and get Neutral.
                    default:
                        return ActionIndicator.Neutral;
                }
            }
            else if ( value is PreActions )
            {
                // Pre-actions follow their own grouping. Neutral is both an explicit group here
                // and the default, so removing a value from the Neutral list changes nothing
                // unless that value is added to another group.
                switch ( (PreActions)value )
                {
                    case PreActions.SitOutNextHand:
                    case PreActions.CheckED:
                    case PreActions.CallCheck:
                    case PreActions.SitInNextHand:
                    case PreActions.FoldToTaBa:
                        return ActionIndicator.Neutral;

                    case PreActions.CallECheck:
                    case PreActions.CheckECheckSitIn:
                    case PreActions.CheckEFoldSitIn:
                    case PreActions.CallECheckSitIn:
                    case PreActions.FoldToECheck:
                    case PreActions.DoNot:
                        return ActionIndicator.Positive;

                    case PreActions.CheckFold:
                    case PreActions.PostBlindActivelyed:
                    case PreActions.SitOutNextBlindAction:
                        return ActionIndicator.Negative;

                    default:
                        return ActionIndicator.Neutral;
                }
            }
            else
            {
                return ActionIndicator.Neutral;
            }
        }

        /// <summary>
        /// Any write-back throws, so this converter supports only bindings that flow from source to
        /// target.
        /// </summary>
        public object ConvertBack( object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        #endregion
		#endregion // Methods
	}
}
