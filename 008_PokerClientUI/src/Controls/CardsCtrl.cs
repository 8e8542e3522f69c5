/*
 * Provides an items control for a row of cards with four dependency properties: the Deck,
 * horizontal and vertical offsets that default to 16 and 8, and an OverlapMode that defaults to
 * None. Nothing in this class reads the offsets or the mode. Their metadata only makes a change
 * re-measure and re-arrange the control and its parent, and a Deck change also re-renders. The
 * look comes from a default style keyed on this type, and layout clipping follows ClipToBounds.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;

namespace PokerClient.UI.Controls
{
    public class CardsCtrl : ItemsControl
    {
        public CardsCtrl()
        {
        }

        /// <summary>
        /// Null by default; setting it triggers measure, arrange and render of this control, and
        /// measure and arrange of its parent.
        /// </summary>
        public Deck Deck
        {
            get { return (Deck) GetValue(DeckProperty); }
            set { SetValue(DeckProperty, value); }
        }

        /// <summary>
        /// Defaults to 16; a change re-measures and re-arranges both this control and its parent.
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double) GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// The CLR name matches the registered name "OverlapMode", which bindings and XAML use,
        /// while the backing field is called OverlappedModeProperty.
        /// </summary>
        public CardLayoutMode OverlapMode
        {
            get { return (CardLayoutMode) GetValue(OverlappedModeProperty); }
            set { SetValue(OverlappedModeProperty, value); }
        }

        /// <summary>
        /// Defaults to 8, with the same layout flags as HorizontalOffset.
        /// </summary>
        public double VerticalOffset
        {
            get { return (double) GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// When ClipToBounds is false, returning null lets offset or overlapping cards draw outside
        /// the layout slot, which the base clip would otherwise cut off where content exceeds the
        /// slot. With ClipToBounds true, the base clip applies.
        /// </summary>
        protected override System.Windows.Media.Geometry GetLayoutClip(System.Windows.Size layoutSlotSize)
        {
            if (!ClipToBounds)
            {
                return null;
            }
            return base.GetLayoutClip(layoutSlotSize);
        }

        /// <summary>
        /// Assigned once in the static constructor, which runs before any instance exists, so every
        /// CardsCtrl shares these registrations.
        /// </summary>
        public static readonly DependencyProperty DeckProperty;
        public static readonly DependencyProperty HorizontalOffsetProperty;
        public static readonly DependencyProperty OverlappedModeProperty;
        public static readonly DependencyProperty VerticalOffsetProperty;

        /// <summary>
        /// Registers each property with FrameworkPropertyMetadata so the layout system learns about
        /// changes, then points the default style key at this type.
        /// </summary>
        static CardsCtrl()
        {
            // Deck is the only one of the four that also carries AffectsRender, so replacing it
            // requests a redraw even when measure and arrange produce the same sizes.
            DeckProperty = DependencyProperty.Register("Deck", typeof (Deck), typeof (CardsCtrl),
                                                       new FrameworkPropertyMetadata((Deck)null,
                                                                                     FrameworkPropertyMetadataOptions.
                                                                                         AffectsMeasure |
                                                                                     FrameworkPropertyMetadataOptions.
                                                                                         AffectsArrange |
                                                                                     FrameworkPropertyMetadataOptions.
                                                                                         AffectsParentMeasure |
                                                                                     FrameworkPropertyMetadataOptions.
                                                                                         AffectsParentArrange |
                                                                                     FrameworkPropertyMetadataOptions.
                                                                                         AffectsRender));
            // The 16d literal must stay a double: a default of another type, such as the int 16,
            // makes registration throw because it does not match typeof(double).
            HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof (double), typeof (CardsCtrl),
                                                                   new FrameworkPropertyMetadata(16d,
                                                                                                 FrameworkPropertyMetadataOptions
                                                                                                     .AffectsMeasure |
                                                                                                 FrameworkPropertyMetadataOptions
                                                                                                     .AffectsArrange |
                                                                                                 FrameworkPropertyMetadataOptions
                                                                                                     .
                                                                                                     AffectsParentMeasure |
                                                                                                 FrameworkPropertyMetadataOptions
                                                                                                     .
                                                                                                     AffectsParentArrange));
            OverlappedModeProperty = DependencyProperty.Register("OverlapMode", typeof (CardLayoutMode), typeof (CardsCtrl),
                                                                 new FrameworkPropertyMetadata(CardLayoutMode.None,
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsMeasure |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsArrange |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsParentMeasure |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .
                                                                                                   AffectsParentArrange));
            // Same flags as HorizontalOffset; the default must likewise be a double literal.
            VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof (double), typeof (CardsCtrl),
                                                                 new FrameworkPropertyMetadata(8d,
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsMeasure |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsArrange |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .AffectsParentMeasure |
                                                                                               FrameworkPropertyMetadataOptions
                                                                                                   .
                                                                                                   AffectsParentArrange));
            // Without this override WPF would keep using the ItemsControl style, and the theme
            // style keyed on typeof(CardsCtrl) would never apply.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CardsCtrl),
                                                     new FrameworkPropertyMetadata(typeof (CardsCtrl)));
        }
    }
}
