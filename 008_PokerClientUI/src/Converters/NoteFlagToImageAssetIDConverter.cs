/*
 * Maps a NoteFlag to a note icon asset path of the form "Icons/Notes/<Color>". A string
 * ConverterParameter, when given, is appended after the color with an underscore. Inputs that are
 * null or not a NoteFlag give null.
 */
namespace PokerClient.UI.Converters {
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using TORRILOR.Game.Common;
    using TORRILOR.Util;


    public class NoteFlagToImageAssetIDConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value == null) {
                return null;
            }

            if (!(value is NoteFlag)) {
                return null;
            }

            var enumerator = (NoteFlag)value;
            // A parameter that is not a string is ignored, and the plain path is used.
            var prefix = parameter != null && parameter is string ? (string)parameter : "";

            var color = "";
            // Each named flag picks its own color word, so Red with the parameter "Small" gives
            // "Icons/Notes/Red_Small" and Red with no parameter gives "Icons/Notes/Red".
            switch (enumerator) {
                case NoteFlag.Green:
                    color = "Green";
                    break;
                case NoteFlag.Purple:
                    color = "Purple";
                    break;
                case NoteFlag.Red:
                    color = "Red";
                    break;
                case NoteFlag.Orange:
                    color = "Orange";
                    break;
                case NoteFlag.Yellow:
                    color = "Yellow";
                    break;
                case NoteFlag.Brown:
                    color = "Brown";
                    break;
                case NoteFlag.Custom:
                    // Custom returns an empty string instead of a path, whatever the parameter is.
                    return "";
                default:
                    // Any other flag value, including one outside the listed members, falls back
                    // to the Grey icon.
                    color = "Grey";
                    break;
            }

            if (!string.IsNullOrEmpty(prefix)) {
                return string.Format("Icons/Notes/{0}_{1}", color, prefix);
            }
            else {
                return string.Format("Icons/Notes/{0}", color);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
