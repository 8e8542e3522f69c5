using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

using TORRILOR.Game.Assets;
using TORRILOR.Util;

namespace CommonUI.Controls
{
    /// <summary>
    /// One named visual state of a button, such as its normal or pressed look. Its properties
    /// default to black 10pt normal text, centred, and bind two-way by default, updating on every
    /// change.
    /// </summary>
    public class ButtonState : DependencyObject
    {
        private string m_Name;

        public ButtonState(string name)
        {
            DebugUtil.AssertNotNullOrEmpty(name);
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string Background
        {
            get { return (string)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
        public string ElementName
        {
            get { return (string)GetValue(ElementNameProperty); }
            set { SetValue(ElementNameProperty, value); }
        }

        public HorizontalAlignment FontAlignment
        {
            get { return (HorizontalAlignment)GetValue(FontAlignmentProperty); }
            set { SetValue(FontAlignmentProperty, value); }
        }
        
        public Brush FontColor
        {
            get { return (Brush)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Background.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(string), typeof(ButtonState), new FrameworkPropertyMetadata((string)null, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

        // Using a DependencyProperty as the backing store for ElementName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ElementNameProperty =
            DependencyProperty.Register("ElementName", typeof(string), typeof(ButtonState), new FrameworkPropertyMetadata((string)null, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

        // Using a DependencyProperty as the backing store for FontAlignment.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontAlignmentProperty =
            DependencyProperty.Register("FontAlignment", typeof(HorizontalAlignment), typeof(ButtonState), new FrameworkPropertyMetadata(HorizontalAlignment.Center, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));


        // Using a DependencyProperty as the backing store for FontColor.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontColorProperty =
            DependencyProperty.Register("FontColor", typeof(Brush), typeof(ButtonState), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));


        // Using a DependencyProperty as the backing store for FontSize.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(ButtonState), new FrameworkPropertyMetadata((Double)10, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

        // Using a DependencyProperty as the backing store for FontStyle.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontStyleProperty =
            DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(ButtonState), new FrameworkPropertyMetadata(FontStyles.Normal, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));

        // Using a DependencyProperty as the backing store for FontWeight.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FontWeightProperty =
            DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(ButtonState), new FrameworkPropertyMetadata(FontWeights.Normal, FrameworkPropertyMetadataOptions.AffectsRender, null, null, true, UpdateSourceTrigger.PropertyChanged));


        


        /// <summary>
        /// Builds the state information
        /// </summary>
        /// <param name="assetMgr"></param>
        /// <param name="elementName">Name for this element in the skin..aka. BackupBankButton</param>
        /// <param name="fallback">name of a previously constructed element</param>
        public virtual void BuildStatesFromSkin(AssetManager assetMgr, string elementName, ButtonState fallback)
        {
            // An empty element name leaves every property at its default.
            if (string.IsNullOrEmpty(elementName))
            {
                return;
            }

            // For example, element BackupBankButton with state Pressed gives
            // BackupBankButton_Pressed, and the background asset BackupBankButton_PressedBrush.
            String skinStateName = elementName + "_" + Name;

            this.Background = skinStateName + "Brush";
            // fallback must be non-null and already built whenever the skin lacks this brush.
            if (!assetMgr.IsDefined(this.Background))
            {
                this.Background = fallback.Background;
            }
            this.ElementName = skinStateName;
        }
    }
}
