using System;
using System.Windows.Data;
using TORRILOR.Game.Poker;

namespace PokerClient.UI.Converters
{
    /// <summary>  
    /// NOTE: If something changes here it very well may be necessary to update the 
    /// ClassicThemeAvatarImageSource[ ] class as well. It is unfortunate but we don't handle
    /// sharing or converting multibindings to two bindings easily at the moment
    ///   
    /// The converter is used in the ExpandableSeat ctrl whereby a PokerSeatState
    /// enumeration is mapped to a shadow image string as expected as  
    /// AvatarImg.Source property   
    /// </summary>  
    public class ClassicThemeShadowAvatarImageConverter : IValueConverter
    {

        /// <summary>
        /// Matches the last index of m_Avatars, which has 20 entries.
        /// </summary>
        public const Int32 MAX_AVATARID = 19;

        protected String[] m_Avatars = new String[]{
                "goth", "blk_buis", "ind_girl", "asian", "brunette", "busty", "clint", "cowboy", "dad", "euro", "fatty", 
                "gordon", "graham","gramma", "hip_hop", "indian", "mom", "pony_tail", "sports_guy", "sporty"
        };

        /// <summary>
        /// Seats mirror around the middle: pictures 1 to 5 and back to 1, with column 1 set for
        /// seats 0 to 4 and cleared for seats 5 to 9.
        /// </summary>
        protected int[,] m_PicAndMirror = new int[ ,]{
                    {1,1},{2,1},{3,1},{4,1},{5,1},{5,0},{4,0},{3,0},{2,0},{1,0}
        };

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A missing or mistyped value counts as an empty seat, which yields no image.
            PokerSeatState seatState = PokerSeatState.Empty;

            if ( value is PokerSeatState )
            {
                seatState = (PokerSeatState)value;
            }

            int seatPosition = 0;
            if (parameter != null)
            {
                // The parameter must parse as an integer; any other non-null parameter throws.
                seatPosition = int.Parse(parameter as string);
            }

            seatPosition = Math.Max(0, Math.Min(9, seatPosition));

            // what part of the file path depends on current state, hence if someone forgets to set the state on an image we don't show any picture at all.
            String inout = seatState == PokerSeatState.MTT_AwayEliminated || seatState == PokerSeatState.MTT_PlayoutEliminated ? "out" : "in";

            if ( seatState == PokerSeatState.Empty || seatState == PokerSeatState.Leave_WaitEliminated || seatState == PokerSeatState.Leave_LeftEliminated )
            {
                // null results in no image showing in xaml because we're not using binding fallback value,if something changes there, we need to update this too
                return null;
            }

            int sstate = m_PicAndMirror[seatPosition, 0];
            // All avatars share one shadow image per seat picture, for example
            // "Characters/Shadow_3_out" for seat 2 after elimination.
            return string.Format("Characters/{0}_{1}_{2}", "Shadow", sstate, inout);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
