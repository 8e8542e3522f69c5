/*
 * Turns a PokerPlayerActions value into its localized option text through Translator.Translate,
 * for use in WPF bindings. The single-value Convert returns only the translated label. The
 * multi-value Convert also reads a Money amount and appends it when it is not zero, separated by a
 * space or a line break depending on the converter parameter. Both paths return an empty string
 * when the action matches none of their cases. Both ConvertBack methods throw, so bindings must be
 * one-way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using TORRILOR.Util;

using TORRILOR.Localization;

using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Converts player actions into their translated option texts.
    /// </summary>
    public class ActionInfoConverter : IMultiValueConverter, IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Produces the label for one action, returning an empty string for null input or for an
        /// action with no case below.
        /// </summary>
        public object Convert(object value, Type targetType,
          object parameter, System.Globalization.CultureInfo culture)
        {
            // Starting from string.Empty means that every path which assigns no translation still
            // returns a string, never null.
            string action = string.Empty;

            if (value != null)
            {
                // Non-enum input leaves pa at the enum's zero value, so such input yields whatever
                // text that value maps to below, or an empty string if it maps to none.
                PokerPlayerActions pa = (PokerPlayerActions)0;

                if (value is PokerPlayerActions)
                    pa = (PokerPlayerActions)value;

                // Each case maps one action to its OPTION_TEXT translation id.
                // Translator.Translate is called on every conversion rather than cached here.
                switch (pa)
                {
                    case PokerPlayerActions.Fold:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_FOLD);
                        break;
                    case PokerPlayerActions.Leave:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_LEAVE);
                        break;
                    case PokerPlayerActions.SitIn:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_SITIN);
                        break;
                    // SitOut and SitOutNextHand share one translation, so the resulting text does
                    // not tell them apart.
                    case PokerPlayerActions.SitOut:
                    case PokerPlayerActions.SitOutNextHand:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_SITOUT);
                        break;
                    case PokerPlayerActions.WaitForBB:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_WAIT_FOR_BB);
                        break;
                    case PokerPlayerActions.CardLook:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CARDLOOK);
                        break;
                    case PokerPlayerActions.CardPass:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CARDPASS);
                        break;
                    case PokerPlayerActions.CardDiscard:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_DISCARD);
                        break;
                    case PokerPlayerActions.CardReverse:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CARDREVERSE);
                        break;
                    case PokerPlayerActions.CardBrowse:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CARDBROWSE);
                        break;
                    case PokerPlayerActions.CardCut:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CUT);
                        break;
                    case PokerPlayerActions.PostBlinds:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_POSTBLINDS);
                        break;
                    case PokerPlayerActions.NextHand:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_NEXTHAND);
                        break;
                    case PokerPlayerActions.SitInNextHand:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_SITIN_NEXTHAND);
                        break;
                    case PokerPlayerActions.Add:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_ADD);
                        break;
                    // CardMuck is a different value from Client_Muck, which ActionsCtrl handles
                    // separately; only CardMuck has a label here.
                    case PokerPlayerActions.CardMuck:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CARDMUCK);
                        break;
                    case PokerPlayerActions.Rebuy:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_REBUY);
                        break;
                    case PokerPlayerActions.Call:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CALL);
                        break;
                    case PokerPlayerActions.Check:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_CHECK);
                        break;
                    case PokerPlayerActions.Bet:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_BET);
                        break;
                    case PokerPlayerActions.Raise:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_RAISE);
                        break;
                    case PokerPlayerActions.BetRaise:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_BETRAISE);
                        break;
                    case PokerPlayerActions.Destake:
                        action = Translator.Translate(TranslationId.OPTION_TEXT_DESTAKE);
                        break;
                }
            }
            // The result is always a string, so it can bind directly to text or content
            // properties.
            return action;
        }

        /// <summary>
        /// Conversion back from text is not supported, and any attempt throws
        /// NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IMultiValueConverter Members

        /// <summary>
        /// Expects values[0] to hold the action and values[1] the amount, in that binding order.
        /// Both indexes are read, so the MultiBinding must supply at least two entries.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array skips all work and returns string.Empty at the end.
            if ( values != null )
            {
                string action = string.Empty;

                // As in the single-value path, a first value that is not a PokerPlayerActions
                // leaves pa at the enum's zero value.
                PokerPlayerActions pa = (PokerPlayerActions)0;
                if ( values[0] is PokerPlayerActions )
                    pa = (PokerPlayerActions)values[0];

                // If the second value is not a Money, a default-constructed Money is kept, and its
                // IsZero result then decides whether an amount is appended.
                Money m = new Money();
                if ( values[1] is Money )
                    m = (Money)values[1];

                // These labels use the same translation ids as the single-value path, so changing
                // one mapping usually means changing both switches to keep the texts consistent.
                switch ( pa )
                {
                    case PokerPlayerActions.Fold:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_FOLD );
                        break;
                    case PokerPlayerActions.Leave:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_LEAVE );
                        break;
                    case PokerPlayerActions.SitIn:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_SITIN );
                        break;
                    case PokerPlayerActions.SitOut:
                    case PokerPlayerActions.SitOutNextHand:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_SITOUT );
                        break;
                    case PokerPlayerActions.WaitForBB:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_WAIT_FOR_BB );
                        break;
                    case PokerPlayerActions.CardLook:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CARDLOOK );
                        break;
                    case PokerPlayerActions.CardPass:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CARDPASS );
                        break;
                    case PokerPlayerActions.CardDiscard:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_DISCARD );
                        break;
                    case PokerPlayerActions.CardReverse:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CARDREVERSE );
                        break;
                    case PokerPlayerActions.CardBrowse:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CARDBROWSE );
                        break;
                    case PokerPlayerActions.CardCut:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CUT );
                        break;
                    case PokerPlayerActions.PostBlinds:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_POSTBLINDS );
                        break;
                    case PokerPlayerActions.NextHand:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_NEXTHAND );
                        break;
                    case PokerPlayerActions.SitInNextHand:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_SITIN_NEXTHAND );
                        break;
                    case PokerPlayerActions.Add:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_ADD );
                        break;
                    case PokerPlayerActions.CardMuck:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CARDMUCK );
                        break;
                    case PokerPlayerActions.Rebuy:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_REBUY );
                        break;
                    case PokerPlayerActions.Call:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CALL );
                        break;
                    case PokerPlayerActions.Check:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_CHECK );
                        break;
                    case PokerPlayerActions.Bet:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_BET );
                        break;
                    case PokerPlayerActions.Raise:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_RAISE );
                        break;
                    case PokerPlayerActions.BetRaise:
                        action = Translator.Translate( TranslationId.OPTION_TEXT_BETRAISE );
                        break;
                }

                // determine if the given money is supposed to appear on a new line
                bool newline = false;
                // The parameter is parsed only when it is a string. A null parameter, another
                // type, or text that bool.TryParse rejects leaves newline false.
                if ( parameter is string )
                    bool.TryParse( (string)parameter, out newline );

                // A zero amount returns the bare label, so an action such as Fold shows no number.
                if ( m.IsZero )
                    return action;
                else
                {
                    // When the parameter parses as true, the amount follows the label after a
                    // space. Otherwise, including when no parameter is given, the amount goes
                    // below the label after a newline. For example, Call with a non-zero amount
                    // and parameter "False" returns the call text, a line break, then the amount's
                    // ToString output.
                    if ( newline )
                        return action + " " + m.ToString();
                    else
                        return action + "\n" + m.ToString();
                }
            }
            // Reached only when values is null.
            return string.Empty;
        }

        /// <summary>
        /// Any write-back throws, so the MultiBinding must be one-way.
        /// </summary>
        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
        #endregion //IMultiValueConverter Members
    }
}
