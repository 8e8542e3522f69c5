/*
 * Turns a NoteFlag value into the label text set in the general game options, for one-way bindings
 * only. Any other value, including null, gets the unknown label.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using TORRILOR.Game.Common;
using TORRILOR.Service;

namespace PokerClient.UI.Converters
{
    public sealed class PlayerNotesFlagsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The options are read again on every call, so a label changed in the options is
            // picked up by the next conversion.
            GeneralOptions _general = GameOptionsManager.FromService.Default.General;

            // A value that is not a NoteFlag skips the switch and falls through to the unknown
            // label below.
            if (value is NoteFlag)
            {
                switch ((NoteFlag)value)
                {
                    case NoteFlag.HotPlayer:
                        return _general.NoteTabLabelHot;
                    case NoteFlag.VeryGood:
                        return _general.NoteTabLabelVeryGood;
                    case NoteFlag.Good:
                        return _general.NoteTabLabelGood;
                    case NoteFlag.Fair:
                        return _general.NoteTabLabelFair;
                    case NoteFlag.Tight:
                        return _general.NoteTabLabelTight;
                    case NoteFlag.EasyMoney:
                        return _general.NoteTabLabelEasyMoney;
                    case NoteFlag.Unknown:
                    default:
                        return _general.NoteTabLabelUnknown;
                }
            }

            return _general.NoteTabLabelUnknown;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels cannot be mapped back to flags, so a two-way binding throws here.
            throw new NotSupportedException();
        }
    }
}
