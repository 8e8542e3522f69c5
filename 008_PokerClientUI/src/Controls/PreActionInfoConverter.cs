/*
 * Turns a pre-action and an optional amount into localized text for WPF, through a MultiBinding
 * whose first value is the PreActions value and whose second is the Money amount. The label comes
 * from Translator.Translate with a PREACTION_TEXT id, and a non-zero amount is appended after a
 * space. Conversion back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using TORRILOR.Util;

using TORRILOR.Localization;

using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;


using PokerClient.UI.GameTabs;

namespace PokerClient.UI.Controls
{
	/// <summary>
	/// Converts pre-actions and their amounts into translated texts.
	/// </summary>
    public class PreActionInfoConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Both values[0] and values[1] are read, so the binding must supply at least two entries;
        /// a null array returns string.Empty.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null)
            {
                string action = string.Empty;

                // A first value that is not a PreActions leaves pa at the enum's zero value. That
                // yields the value's text if a case below covers it, and an empty label otherwise.
                PreActions pa = (PreActions)0;
                if (values[0] is PreActions)
                    pa = (PreActions)values[0];

                // Without a Money in the second slot, the default-constructed Money decides
                // through IsZero whether anything is appended.
                Money m = new Money();
                if (values[1] is Money)
                    m = (Money)values[1];

                // A pre-action with no case here gives an empty label, which still gets the amount
                // appended when the amount is non-zero.
                switch (pa)
                {
                    case PreActions.FoldToTaBa:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_FOLD_TO_TABA);
                        break;
                    case PreActions.CallCheck:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CALL_CHECK);
                        break;
                    case PreActions.FoldToECheck:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_FOLD_TO_ECHECK);
                        break;
                    case PreActions.CallECheckSitIn:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CALL_ECHECK_SITIN);
                        break;
                    case PreActions.CheckEFoldSitIn:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CHECK_EFOLD_SITIN);
                        break;
                    case PreActions.CheckECheckSitIn:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CHECK_ECHECK_SITIN);
                        break;
                    case PreActions.CallECheck:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CALL_ECHECK);
                        break;
                    case PreActions.CheckED:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CHECK_ED);
                        break;
                    case PreActions.SitInNextHand:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_SITIN_NEXT_HAND);
                        break;
                    case PreActions.SitOutNextHand:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_SITOUT_NEXT_HAND);
                        break;
                    case PreActions.SitOutNextBlindAction:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_SITOUT_NEXT_BLIND);
                        break;
                    case PreActions.PostBlindActivelyed:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_POST_BLIND_ACTIVELY);
                        break;
                    case PreActions.CheckFold:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_CHECK_FOLD);
                        break;
                    case PreActions.DoNot:
                        action = Translator.Translate(TranslationId.PREACTION_TEXT_DONOT);
                        break;
                }

                // Unlike ActionInfoConverter, there is no parameter switch, so the amount always
                // follows on the same line. For example, CallCheck with a non-zero amount returns
                // the translated call/check text, a space, and the amount's ToString output.
                if (m.IsZero)
                    return action;
                else
                    return action + " " + m.ToString();
            }
            return string.Empty;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }
        #endregion
 

	}
}
