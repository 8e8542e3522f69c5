using System;
using System.Windows;
using System.Windows.Data;
using TORRILOR.Game.Poker;

namespace PokerClient.UI.Converters
{
    /// <summary>  
    /// NOTE: If something changes here it very well may be necessary to update the 
    /// ClassicThemeAvatarImageSource[ ] class as well. It is unfortunate but we don't handle
    /// sharing or converting multibindings to two bindings easily at the moment
    ///   
    /// The converter is used in the ExpandableSeat ctrl whereby both an integer AvatarID value  
    /// and a PokerSeatState enumeration are mapped to a string as expected as  
    /// AvatarImg.Source property   
    /// </summary>  
    public class ClassicThemeAvatarImageConverter : ClassicThemeShadowAvatarImageConverter, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int avatarID = 0;
            // These defaults apply when a binding value is missing or has the wrong type.
            PokerSeatState seatState = PokerSeatState.Away;

            // presume at least 1 binding has been found whereby both AvatarID and SeatState required       
            if (values.Length > 1)
            {
                // Either binding still unset yields null, so no image is shown.
                if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
                {
                    // in case the DataContext of the Image is set to null at design time  
                    return null;
                }
            }

            if (values.Length > 0 && values[0] is Int32)
            {
                avatarID = (Int32)values[0];
            }

            if (values.Length > 1 && values[1] is PokerSeatState)
            {
                seatState = (PokerSeatState)values[1];
            }

            int seatPosition = 0;
            if (parameter != null)
            {
                // The parameter must be a numeric string; anything else throws during parsing.
                seatPosition = int.Parse(parameter as string);
            }

            // The seat is clamped to 0 through 9 to stay inside the ten-row position table.
            seatPosition = Math.Max(0, Math.Min(9, seatPosition));

            // what part of the file path depends on current state, hense if someone forgets to set the state on an image we don't show any picture at all.
            String inout = seatState == PokerSeatState.MTT_AwayEliminated || seatState == PokerSeatState.MTT_PlayoutEliminated ? "out" : "in";

            // Empty or left seats show no avatar image.
            if ( seatState == PokerSeatState.Empty || seatState == PokerSeatState.Leave_WaitEliminated || seatState == PokerSeatState.Leave_LeftEliminated)
            {
                return null;
            }


            // Column 0 of the table holds the picture number for the seat, for example seat 6
            // gives 4.
            int sstate = m_PicAndMirror[seatPosition, 0];
            // Ids outside the avatar list yield null rather than a path.
            if (avatarID < 0 || avatarID >= m_Avatars.Length)
            {
                return null;
            }
            else
            {
                // Path example: avatar 7 at seat 0 while seated gives "Characters/cowboy_1_in".
                return string.Format("Characters/{0}_{1}_{2}", m_Avatars[avatarID], sstate, inout);
            }
        }

        #region IMultiValueConverter Members
        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="targetTypes"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }


        #endregion

    }
}
