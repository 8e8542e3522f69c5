/*
 * Poker table view whose only own behaviour is switching the table control into mini mode when
 * ViewSize is Mini. The static constructor overrides ViewSize's metadata for this type with a
 * default of Normal and a change callback.
 */
using System.Windows;
using System.Windows.Controls;

using TORRILOR;
using TORRILOR.Model;
using TORRILOR.Util;
using TORRILOR.View;
using TORRILOR.Lobby;
using TORRILOR.Game.Common;

namespace PokerClient.UI.GameViews
{
    /// <summary>
    /// Interaction logic for ClassicView.xaml
    /// </summary>
    public partial class ClassicView : BasePokerTableView
    {
        #region Constructor

        static ClassicView()
        {
            // The override applies to ClassicView instances only; other BaseView types keep the
            // original metadata for ViewSize.
            BaseView.ViewSizeProperty.OverrideMetadata(typeof(ClassicView),
                  new FrameworkPropertyMetadata(GameViewSize.Normal, OnViewSizeChanged));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ClassicView() : this(NamedArgumentList.Empty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ClassicView(NamedArgumentList args)
            : base(args)
        {
            // Builds the XAML content, which creates tableCtrl before any ViewSize change can
            // reach OnViewSizeChanged.
            InitializeComponent();

        }
        #endregion Constructor

        #region View dependency propertys changed Event Callback
        /// <summary>
        /// Called only when ViewSize actually changes on a ClassicView instance.
        /// </summary>
        private static void OnViewSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ClassicView view = d as ClassicView;
            if (view == null)
            {
                return;
            }
            if (e.NewValue is GameViewSize)
            {
                GameViewSize newValue = (GameViewSize)e.NewValue;
                // Example: Mini sets IsMiniView to true, and a change back to Normal sets it to
                // false.
                view.tableCtrl.IsMiniView = (newValue == GameViewSize.Mini);
            }
        }

        #endregion View dependency propertys changed Event Callback
    }
}
