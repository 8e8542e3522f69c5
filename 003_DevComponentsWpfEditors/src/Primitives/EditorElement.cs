using System.ComponentModel;
#if FRAMEWORK30
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
#else
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

#endif

namespace DevComponents.WpfEditors.Primitives
{
    /// <summary>
    /// Represents base class for composite primitive controls.
    /// </summary>
    public class EditorElement : FrameworkElement
    {
        #region Background property
        /// <summary>
        /// Identifies Background dependency property.
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty = Panel.BackgroundProperty.AddOwner(typeof(EditorElement), new FrameworkPropertyMetadata(Panel.BackgroundProperty.DefaultMetadata.DefaultValue, FrameworkPropertyMetadataOptions.None));

        /// <summary>
        /// Gets or set the background of the editor element.
        /// </summary>
        /// <remarks>
        /// The Background property represents the background Brush applied to the background of the Editor element.
        /// </remarks>
        [Bindable(true), Category("Appearance")]
        public Brush Background
        {
            get { return (Brush)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        #endregion

        #region Foreground property

        /// <summary>
        /// Identifies the <see cref="Foreground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
            System.Windows.Documents.TextElement.ForegroundProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(SystemColors.ControlTextBrush, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets a brush that describes the foreground color.
        /// </summary>
        [Bindable(true), Category("Appearance")]
        public Brush Foreground
        {
            get { return (Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        #endregion

        #region ForegroundDisabled property

        /// <summary>
        /// Identifies the ForegroundDisabled dependency property
        /// </summary>
        public static readonly DependencyProperty ForegroundDisabledProperty =
            DependencyProperty.Register("ForegroundDisabled", typeof(Brush), typeof(EditorElement),
            new FrameworkPropertyMetadata(SystemColors.ControlDarkBrush, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Gets or sets a brush that describes the disabled foreground color.
        /// </summary>
        public Brush ForegroundDisabled
        {
            get { return (Brush)GetValue(ForegroundDisabledProperty); }
            set { SetValue(ForegroundDisabledProperty, value); }
        }

        #endregion

        #region FontFamily property

        /// <summary>
        /// Identifies the <see cref="FontFamily"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty =
            System.Windows.Documents.TextElement.FontFamilyProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontFamily,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets the font family of the editor.
        /// </summary>
        [Bindable(true), Category("Appearance")]
        [Localizability(LocalizationCategory.Font)]
        public FontFamily FontFamily
        {
            get { return (FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        #endregion

        #region FontSize property

        /// <summary>
        /// Identifies the <see cref="FontSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty =
            System.Windows.Documents.TextElement.FontSizeProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontSize,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        /// <returns>
        /// The font size to apply, measured in pixels. The default
        /// value is the value of the System.Windows.SystemFonts.MessageFontSize property.
        /// </returns>
        [Bindable(true), Category("Appearance")]
        [Localizability(LocalizationCategory.None)]
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        #endregion

        #region FontStretch property

        /// <summary>
        /// Identifies the <see cref="FontStretch"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStretchProperty =
            System.Windows.Documents.TextElement.FontStretchProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(
                    System.Windows.Documents.TextElement.FontStretchProperty.
                        DefaultMetadata.DefaultValue,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets the degree to which a font is condensed or expanded on the screen.
        /// </summary>
        /// <returns>
        /// One of the System.Windows.FontStretch values that represents the degree to
        /// which a font is condensed or expanded. The default is System.Windows.FontStretch.Normal.
        /// </returns>
        [Bindable(true), Category("Appearance")]
        public FontStretch FontStretch
        {
            get { return (FontStretch)GetValue(FontStretchProperty); }
            set { SetValue(FontStretchProperty, value); }
        }

        #endregion

        #region FontStyle property

        /// <summary>
        /// Identifies the <see cref="FontStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontStyleProperty =
            System.Windows.Documents.TextElement.FontStyleProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontStyle,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <returns>
        /// One of the System.Windows.FontStyle values that indicates
        /// the font style. The default is System.Windows.FontStyles.Normal.
        /// </returns>
        [Bindable(true), Category("Appearance")]
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        #endregion

        #region FontWeight property

        /// <summary>
        /// Identifies the <see cref="FontWeight"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty =
            System.Windows.Documents.TextElement.FontWeightProperty.AddOwner(
                typeof(EditorElement),
                new FrameworkPropertyMetadata(
                    SystemFonts.MessageFontWeight,
                    FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets or sets the weight of the font.
        /// </summary>
        /// <returns>
        /// A System.Windows.FontWeight value that specifies
        /// the weight of the font. The default is System.Windows.FontWeights.Normal.
        /// </returns>
        [Bindable(true), Category("Appearance")]
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if(e.Property == IsEnabledProperty)
                InvalidateVisual();
            base.OnPropertyChanged(e);
        }
    }
}
