/*
 * Draws a custom frame around a WPF window and supplies its own dragging, resizing and
 * aspect-ratio rules. When the template is applied, OnApplyTemplate finds the frame and
 * client-area parts and applies the "Norm" frame style. A deferred UpdateFrameBehavior then wires
 * the title bar, status bar, slide-out pane and sizing borders from that style's template. Resizes
 * reach MaintainAspect by two routes: mouse handlers on template border shapes feed PerformResize,
 * which calls Win32 SetWindowPos, and a static window-procedure hook rewrites WM_SIZING
 * rectangles. Both routes share the aspect ratio measured at SourceInitialized and the template
 * part fields, which stay null until the template has been applied, so the public members check
 * for null first.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Shapes;

using CommonUI.Util;
using CommonUI.Controls;
using System.Windows.Shell;
using CommonUI.Layouts;

#endregion // Using Directives

namespace CommonUI.Windows {
    //=========================================================================
    /// <summary>
    /// Implements a customizable window frame for WPF Applications.
    /// </summary>
    //=========================================================================
    public class CustomFrameWindow : BaseWindow {
        //---------------------------------------------------------------------
        #region Dependency Property Declarations 
        //---------------------------------------------------------------------

        public static readonly DependencyProperty ClientAreaBackgroundProperty =
            DependencyProperty.Register( "ClientAreaBackground", typeof(Brush), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( Brushes.Black ) );

        public static readonly DependencyProperty ShowStatusBarProperty =
            DependencyProperty.Register( "ShowStatusBar", typeof(bool), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( true ) );

        /// <summary>
        /// UpdateFrameBehavior copies this element into the template's PART_StatusBar presenter
        /// only when both are non-null, and only at that moment, so a later assignment is not
        /// pushed there by this class.
        /// </summary>
        public static readonly DependencyProperty StatusBarProperty =
            DependencyProperty.Register( "StatusBar", typeof(UIElement), typeof(CustomFrameWindow) );

        /// <summary>
        /// Only when true does MaintainAspect lock width and height to the ratio captured at
        /// SourceInitialized; min/max clamping happens whether or not this is set.
        /// </summary>
        public static readonly DependencyProperty MaintainAspectRatioProperty =
            DependencyProperty.Register( "MaintainAspectRatio", typeof(bool), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( false ) );

        public static readonly DependencyProperty QuickActionPanelProperty =
            DependencyProperty.Register( "QuickActionPanel", typeof(UIElement), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( null ) );

        public static readonly DependencyProperty TitleBarContextMenuProperty =
            DependencyProperty.Register( "TitleBarContextMenu", typeof(ContextMenu), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( null ) );

        /// <summary>
        /// Stored and returned as-is; defaults to null and is not read anywhere else in this class.
        /// </summary>
        public static readonly DependencyProperty ActionRequiredTimeoutProperty =
            DependencyProperty.Register( "ActionRequiredTimeout", typeof(TORRILOR.Game.Common.TimeOut), typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( null ) );

        /// <summary>
        /// Defaults to true, but the Loaded handler overwrites it once from the graphics quality
        /// and the user's graphics option.
        /// </summary>
        public static readonly DependencyProperty EnableBorderColorChangeProperty =
            DependencyProperty.Register( "EnableBorderColorChange", typeof( bool ), typeof( CustomFrameWindow ),
                new FrameworkPropertyMetadata( true ));

        /// <summary>
        /// Set true by DoResizingStart and false by DoResizingEnd; both methods check it first, so
        /// repeated button-down or button-up events don't redo the snapshot or the metric report.
        /// </summary>
        public static readonly DependencyProperty IsResizingProperty =
            DependencyProperty.Register("IsResizing", typeof(bool), typeof(CustomFrameWindow), new FrameworkPropertyMetadata(false));

        #endregion // Dependency Property Declarations

        //---------------------------------------------------------------------
        #region Constructors
        //---------------------------------------------------------------------

        static CustomFrameWindow() {
            // Makes WPF look up the default style keyed by this type instead of Window's, which is
            // what supplies the template holding the PART_ elements this class searches for.
            DefaultStyleKeyProperty.OverrideMetadata( 
                typeof(CustomFrameWindow),
                new FrameworkPropertyMetadata( typeof(CustomFrameWindow) ) );
        }

        /// <summary>
        /// Chains to the full constructor with an unknown window type and an empty layout
        /// identifier.
        /// </summary>
        public CustomFrameWindow()
            : this( WindowType.Unknown ) {
        }

        /// <summary>
        /// Chains to the full constructor with an empty layout identifier.
        /// </summary>
        public CustomFrameWindow( WindowType windowType )
            : this( windowType, WindowLayoutIdentifier.Empty ) {

        }

        /// <summary>
        /// The base class receives the type and layout identifier; everything below sets up the
        /// frameless look and the one-shot event handlers.
        /// </summary>
        public CustomFrameWindow( WindowType windowType, WindowLayoutIdentifier windowLayoutIdentifier )
            : base( windowType, windowLayoutIdentifier ) {
            // Placeholder 1:1 ratio used until Window_SourceInitialized measures the real size.
            m_AspectRatio = 1.0d;

            // Removing the system caption lets the template draw the title bar; the same setting
            // is checked by the activation handler and decides whether UpdateFrameBehavior edits
            // native style bits.
            WindowStyle = WindowStyle.None;
            this.Background = Brushes.Black;
            // With this false, UpdateFrameBehavior takes its else branch, hiding the sizing
            // overlay, unless the value is changed before that method runs.
            AllowsTransparency = false;
            
            //Set the initial border thickness to one pixel to it always shows at all resolutions
            this.BorderThickness = new Thickness( 1 );

            // Loaded, SourceInitialized and StateChanged each run their own setup; the Loaded and
            // activation handlers unsubscribe themselves, so they run once.
            this.Loaded             += new RoutedEventHandler( CustomFrameWindow_Loaded );
            SourceInitialized       += new EventHandler( Window_SourceInitialized );
            StateChanged            += new EventHandler( Window_StateChanged );

            // Chrome is attached on first activation instead of here, so WindowStyle and
            // ResizeMode values set after construction are seen.
            Activated += HackWindowTitleOnActivation;
        }

        /// <summary>
        /// On first activation, gives a frameless window a WindowChrome with no caption area and a
        /// 5 pixel resize border (0 when NoResize), unless chrome is already set.
        /// </summary>
        private void HackWindowTitleOnActivation(object sender, EventArgs eventArgs) {
            // Unsubscribing first keeps this one-shot even when a later step returns early or
            // throws.
            Activated -= HackWindowTitleOnActivation;

            //we only want to patch windows without a system border
            if (WindowStyle != WindowStyle.None) return;

            try {
                //check if the window already has window chrome set, if so return out
                if (GetValue(WindowChrome.WindowChromeProperty) != null) return;

                WindowChrome chrome = new WindowChrome();
                chrome.CaptionHeight = 0;
                // Example: CanMinimize still gets a 5 pixel border here; only NoResize gets 0.
                chrome.ResizeBorderThickness = (ResizeMode == ResizeMode.NoResize) ? new Thickness(0) : new Thickness(5);
                SetValue(WindowChrome.WindowChromeProperty, chrome);
                // Setting ResizeMode away and back causes two property changes, so WPF reapplies
                // the native resize style with the chrome in place; it is skipped for
                // CanResizeWithGrip and the other modes.
                if (ResizeMode == ResizeMode.CanResize) {
                    ResizeMode = ResizeMode.NoResize;
                    ResizeMode = ResizeMode.CanResize;
                }
            } catch (Exception e) {
                // Failures are only logged; the window keeps working without the chrome.
                TORRILOR.Util.Log.Error(e, "Error applying window title patch.");
            }
        }
        #endregion // Constructors

        //---------------------------------------------------------------------
        #region Overrides
        //---------------------------------------------------------------------

        void CustomFrameWindow_Loaded( object sender, RoutedEventArgs e ) {
            // One-shot: removing the handler keeps a reload from resetting
            // EnableBorderColorChange.
            Loaded -= CustomFrameWindow_Loaded;

            //In designer mode bail out of the Loaded event 
            if( TORRILOR.Util.DesignMode.IsDesignMode ) {
                // Returning here keeps the designer from reaching the application object and the
                // game options below.
                return;
            }

            //Border color changes are disabled in compatibility mode

            if( TORRILOR.TORRILORApplication.Current.GraphicsQuality == TORRILOR.GraphicsQuality.CompatibilityMode ) {
                //Disable border color changes
                this.EnableBorderColorChange = false;
            } else {
                //Otherwise respect the user's graphics option
                this.EnableBorderColorChange = GameOptions.Graphics.EnableBorderColorChange;
            }
        }

        /// <summary>
        /// Plain dependency-property wrappers follow; each getter casts the stored value, so the
        /// registered types above must match.
        /// </summary>
        public TORRILOR.Game.Common.TimeOut ActionRequiredTimeout {
            get { return (TORRILOR.Game.Common.TimeOut)GetValue( ActionRequiredTimeoutProperty ); }
            set { SetValue( ActionRequiredTimeoutProperty, value ); }
        }

        public Brush ClientAreaBackground {
            get { return (Brush)GetValue( ClientAreaBackgroundProperty ); }
            set { SetValue( ClientAreaBackgroundProperty, value ); }
        }

        public bool EnableBorderColorChange {
            get { return (bool)GetValue( EnableBorderColorChangeProperty ); }
            set { SetValue( EnableBorderColorChangeProperty, value ); }
        }

        public bool ShowStatusBar {
            get { return (bool)GetValue( ShowStatusBarProperty ); }
            set { SetValue( ShowStatusBarProperty, value ); }
        }

        public UIElement StatusBar {
            get { return (UIElement)GetValue( StatusBarProperty ); }
            set { SetValue( StatusBarProperty, value ); }
        }

        public bool MaintainAspectRatio {
            get { return (bool)GetValue( MaintainAspectRatioProperty ); }
            set { SetValue( MaintainAspectRatioProperty, value ); }
        }


        public UIElement QuickActionPanel {
            get { return (UIElement)GetValue( QuickActionPanelProperty ); }
            set { SetValue( QuickActionPanelProperty, value ); }
        }

        public ContextMenu TitleBarContextMenu {
            get { return (ContextMenu)GetValue( TitleBarContextMenuProperty ); }
            set { SetValue( TitleBarContextMenuProperty, value ); }
        }


        public bool IsResizing
        {
            get { return (bool)GetValue(IsResizingProperty); }
            set { SetValue(IsResizingProperty, value); }
        }
        
        /// <summary>
        /// Showing adds the pane's Width to the window before making it visible and animating it;
        /// hiding collapses it and subtracts the same Width, so show and hide are expected in
        /// pairs. Example: a window 800 wide with a pane 250 wide becomes 1050, then 800 again.
        /// </summary>
        public void ShowSlideOutPane( bool show, TORRILOR.View.IDialogContent content )
        {
            // No-op until UpdateFrameBehavior has found PART_SlideOutPane, or when the frame
            // template has no such part.
            if (_slideOutPane == null)
                return;

            if (show)
            {
                // The pane is still shown when the template has no content part; the content is
                // simply not placed.
                if (_slideOutPaneContent != null)
                    _slideOutPaneContent.Content = content;
                
                this.Width += _slideOutPane.Width;
                _slideOutPane.Visibility = Visibility.Visible;
                // Animates only the pane; the window width has already been raised.
                AnimationHelper.GrowControl(_slideOutPane, false, false, true, false);
            }
            else
            {
                _slideOutPane.Visibility = Visibility.Collapsed;
                // Width is reduced after collapsing, so the pane is never shown in a window too
                // narrow for it.
                this.Width -= _slideOutPane.Width;
            }
        }

        /// <summary>
        /// Reports false when the pane part was never found.
        /// </summary>
        public bool IsSlideOutPaneVisible
        {
            get
            {
                if (_slideOutPane == null)
                    return false;

                return _slideOutPane.Visibility == Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs each time a template is applied; it needs the template to find the frame and
        /// client-area parts.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // The three window commands from the template's buttons all route to OnCommand, which
            // tells them apart by command.
            CommandBindings.Add( new CommandBinding( CustomWindowCommands.MinimizeWindow, OnCommand ) );
            CommandBindings.Add( new CommandBinding( CustomWindowCommands.MaximizeWindow, OnCommand ) );
            CommandBindings.Add( new CommandBinding( ApplicationCommands.Close, OnCommand ) );

            // FindName returns null for a missing part, but the casts throw if a part of that name
            // has another type.
            _customFrame = (Control)Template.FindName( "PART_CustomFrame", this );
            _clientArea = (FrameworkElement)Template.FindName( "PART_ClientArea", this );

            // Without a frame part there is no style to apply and none of the frame behavior is
            // wired.
            if (_customFrame != null) {
                UpdateFrameSettings();
            }
        }

        /// <summary>
        /// Hides the sizing overlay while maximized and shows it otherwise; Hidden keeps its layout
        /// space. Does nothing until UpdateFrameBehavior has set _resizeGrid.
        /// </summary>
        private void Window_StateChanged( object sender, EventArgs e ) {
            if (_resizeGrid == null) {
                return;
            }

            _resizeGrid.Visibility = (WindowState != WindowState.Maximized) ? Visibility.Visible : Visibility.Hidden;
        }
        #endregion // Overrides

        //-----------------------------------------------------------------
        #region Private Methods
        //-----------------------------------------------------------------

        //-----------------------------------------------------------------
        /// <summary>
        /// Update the frame style based on the window settings.
        /// </summary>
        //-----------------------------------------------------------------
        private void UpdateFrameSettings() 
        {
            // Behavior wiring is queued at Loaded priority so the frame's newly applied style has
            // expanded its template before UpdateFrameBehavior searches it; it is skipped when the
            // style is not found.
            if( ApplyFrameStyle( "Norm" )) {
                DispatcherHelper.BeginInvoke( Dispatcher, 
                    new System.Threading.ThreadStart( () => UpdateFrameBehavior() ), 
                    System.Windows.Threading.DispatcherPriority.Loaded );
            }
        }

        //-----------------------------------------------------------------
        /// <summary>
        /// Retrieve the style from the resource dictionary and apply it to the window
        /// </summary>
        /// <param name="strStyleId">Style name</param>
        /// <returns>True if the style is applied</returns>
        //-----------------------------------------------------------------
        private bool ApplyFrameStyle(string strStyleId) {
            // The key pairs this type with the style id; TryFindResource returns null instead of
            // throwing, and the cast needs the resource to be a Style.
            Style frameStyle = (Style)TryFindResource(new ComponentResourceKey(typeof(CustomFrameWindow), strStyleId));
                
            if (frameStyle != null){
                _customFrame.Style = frameStyle;
            }

            // The frame keeps its current style when the lookup fails.
            return frameStyle != null;
        }    

        //-----------------------------------------------------------------
        /// <summary>
        /// Wires up events for custom window behaviors on the appropriate elements.
        /// </summary>
        //-----------------------------------------------------------------
        private void UpdateFrameBehavior() {
            // Uses as, so a missing or non-Image part leaves null, which DoResizingStart checks.
            _resizeSnapshot = _customFrame.Template.FindName( "PART_ResizeSnapshot", _customFrame ) as Image;
            
            //-----------------------------------------------------------------
            // Title Bar Settings
            //-----------------------------------------------------------------
            _titleBar = (FrameworkElement)_customFrame.Template.FindName("PART_TitleBar", _customFrame);
            // A frame template without a title bar simply has no drag-to-move.
            if( _titleBar != null ) {
                _titleBar.Visibility = Visibility.Visible;

                _titleBar.MouseLeftButtonDown += ( sender, args ) => {
                    // DragMove throws unless the left button is down, so the live button state is
                    // checked again.
                    if( Mouse.LeftButton == MouseButtonState.Pressed ) {
                        DragMove();
                    }
                };

                // ResizeMode values order as NoResize < CanMinimize < CanResize <
                // CanResizeWithGrip, so >= CanResize covers both resizable modes.
                if (_titleBar is TitleBarCtrl)
                {
                    //never display the close/max/min buttons if the window is not resizeable
                    (_titleBar as TitleBarCtrl).ShowMaximizeButton = (ShowMaximizeButton && (ResizeMode >= ResizeMode.CanResize));
                    (_titleBar as TitleBarCtrl).ShowMinimizeButton = (ShowCloseButton && (ResizeMode >= ResizeMode.CanMinimize));
                    (_titleBar as TitleBarCtrl).ShowCloseButton = ShowCloseButton;
                }
            }

            //-----------------------------------------------------------------
            // Status Bar Settings
            //-----------------------------------------------------------------
            ContentControl statusBar = (ContentControl)_customFrame.Template.FindName( "PART_StatusBar", _customFrame );
            // Copies StatusBar once; the template presenter keeps whatever it had when StatusBar
            // is null.
            if( statusBar != null && StatusBar != null ) {
                statusBar.Content = StatusBar;
            }

            //-----------------------------------------------------------------
            // Slide out panel settings
            //-----------------------------------------------------------------
            _slideOutPane = (FrameworkElement)_customFrame.Template.FindName("PART_SlideOutPane", _customFrame);

            // Slide-out parts are captured here for ShowSlideOutPane and IsSlideOutPaneVisible;
            // both may stay null.
            _slideOutPaneContent = (ContentControl)_customFrame.Template.FindName("PART_SlideOutPaneContent", _customFrame);

            //-----------------------------------------------------------------
            // Window Sizing Settings
            //-----------------------------------------------------------------
            _resizeGrid = (FrameworkElement)_customFrame.Template.FindName("PART_SizingBordersOverlay", _customFrame);
            // Custom sizing borders are wired only for a resizable, frameless window that allows
            // transparency; otherwise the overlay is hidden and a non-resizable window is pinned
            // to its current size.
            if ((ResizeMode >= ResizeMode.CanResize) && (WindowStyle == WindowStyle.None) && AllowsTransparency) {
                // Each call returns the shape or null; PerformResize and MaintainAspect tell the
                // dragged edge apart by comparing against these references.
                _sizingBorderLeft           = GetSizableBorder("PART_ResizeBorderLeft");
                _sizingBorderTopLeft        = GetSizableBorder("PART_ResizeBorderTopLeft");
                _sizingBorderTop            = GetSizableBorder("PART_ResizeBorderTop");
                _sizingBorderTopRight       = GetSizableBorder("PART_ResizeBorderTopRight");
                _sizingBorderRight          = GetSizableBorder("PART_ResizeBorderRight");
                _sizingBorderBottomRight    = GetSizableBorder("PART_ResizeBorderBottomRight");
                _sizingBorderBottom         = GetSizableBorder("PART_ResizeBorderBottom");
                _sizingBorderBottomLeft     = GetSizableBorder("PART_ResizeBorderBottomLeft");
            } else {

                // Without custom borders the overlay would show edges that do nothing.
                if (_resizeGrid != null)
                    _resizeGrid.Visibility = Visibility.Hidden;

                // NoResize and CanMinimize become CanResize with min and max pinned to the current
                // size plus 8. Example: ActualWidth 640 gives MinWidth = MaxWidth = 648, so the
                // size can't change.
                if (ResizeMode <= ResizeMode.CanMinimize) {
                    ResizeMode = ResizeMode.CanResize;
                    MaxWidth = Math.Max(1, this.ActualWidth + 8);
                    MinWidth = MaxWidth;

                    MaxHeight = Math.Max(1, ActualHeight + 8);
                    MinHeight = MaxHeight;
                }
            }

            //Handle showing or hiding the close buttons in window title bar.
            if (((WindowStyle) != WindowStyle.None)) {

                //all styles except for WindowStyle.None have a system menu and close button
                IntPtr hWnd = new WindowInteropHelper(this).Handle;

                // Native style bits are edited directly so the system caption's buttons follow
                // ShowMaximizeButton, ShowCloseButton and ResizeMode.
                uint flag = (uint)Win32.GetWindowLong( hWnd, Win32.GWL_STYLE );

                if (!ShowMaximizeButton || (ResizeMode < ResizeMode.CanResize)) {
                    // Clears the maximize box when it is not wanted or the window can't resize.
                    flag &= ~(uint)WindowStyles.WS_MAXIMIZEBOX;
                }

                if (ResizeMode < ResizeMode.CanMinimize) {
                    // Only NoResize is below CanMinimize, so only it loses the minimize box.
                    flag &= ~(uint)WindowStyles.WS_MINIMIZEBOX;
                }

                if (!ShowCloseButton) {
                    // Clearing the system menu bit removes the caption's close button along with
                    // the system menu.
                    flag &= ~(uint)WindowStyles.WS_SYSMENU;
                }
                
                // The modified bits are written back to the same GWL_STYLE slot they were read
                // from.
                Win32.SetWindowLong(hWnd, Win32.GWL_STYLE, (int)flag);
            }
        }

        //-----------------------------------------------------------------
        /// <summary>
        /// Wire up the events to allow for the window boundries to be sizeable.
        /// </summary>
        //-----------------------------------------------------------------
        private Shape GetSizableBorder( string borderSegmentID ) {
            // The cast throws if an element of this name is not a Shape; a missing name yields
            // null.
            Shape segment = (Shape)_customFrame.Template.FindName( borderSegmentID, _customFrame );
            if( segment != null ) {
                // Each handler is removed before being added, so a shape wired again after a
                // template reapply still gets one subscription.
                segment.MouseLeftButtonDown -= OnHandleResizeMouseLeftButtonDown;
                segment.MouseLeftButtonDown += OnHandleResizeMouseLeftButtonDown;

                segment.MouseLeftButtonUp -= OnHandleResizeMouseLeftButtonUp;
                segment.MouseLeftButtonUp += OnHandleResizeMouseLeftButtonUp;

                segment.MouseMove -= OnHandleResizeMouseMove;
                segment.MouseMove += OnHandleResizeMouseMove;
            }

            // Returns null when the part is missing, so that edge just never matches in
            // PerformResize.
            return segment;
        }
        #endregion // Private Methods

        //---------------------------------------------------------------------
        #region Sizing Event Handlers
        //---------------------------------------------------------------------

        private void OnHandleResizeMouseLeftButtonDown( object sender, EventArgs args ) {
            // Maximized or NoResize windows ignore border drags and no capture is started.
            if ((WindowState == WindowState.Maximized) || (ResizeMode == ResizeMode.NoResize)) {
                return;
            }

            var segment = (Shape)sender;
            // The screen cursor position is the baseline the move handler subtracts from.
            Win32.GetCursorPos( out _ptCursorOffset );

            // The override keeps the edge's resize cursor, and the capture keeps move and
            // button-up events coming to this shape even when the pointer leaves its thin area.
            Mouse.OverrideCursor = segment.Cursor;
            segment.CaptureMouse();

            // Snapshot and IsResizing are set up after capture so the first move already sees the
            // resize state.
            DoResizingStart();
        }

        /// <summary>
        /// Only the shape that holds the capture ends the drag; a stray button-up elsewhere does
        /// nothing.
        /// </summary>
        private void OnHandleResizeMouseLeftButtonUp( object sender, EventArgs args ) {
            var segment = (Shape)sender;
            if( segment.IsMouseCaptured ) {
                Mouse.OverrideCursor = null;
                segment.ReleaseMouseCapture();

                DoResizingEnd();
            }
        }

        /// <summary>
        /// Uses the screen cursor from Win32, because coordinates relative to the shape would shift
        /// as the window moves under it.
        /// </summary>
        private void OnHandleResizeMouseMove( object sender, EventArgs args ) {
            var segment = (Shape)sender;

            if( segment.IsMouseCaptured ) {
                Point ptScreenSpace;

                Win32.POINT pt;
                Win32.GetCursorPos( out pt );
                ptScreenSpace = new Point( pt.X, pt.Y );
                PerformResize( ptScreenSpace, segment );

                // The baseline advances even when PerformResize rejected the move, so motion spent
                // beyond a min or max limit is dropped rather than stored up.
                _ptCursorOffset = pt;
            }
        }
        
        //-----------------------------------------------------------------
        /// <summary>
        /// Prepare the client area and resize snapshot for window resizing.
        /// </summary>
        //-----------------------------------------------------------------
        private void DoResizingStart() {
            // Guard against a second start while a drag is already in progress.
            if( IsResizing ) {
                return;
            }

            FrameworkElement clientArea = _clientArea;
            if (clientArea != null && _resizeSnapshot != null) {
                // Renders the client area into a bitmap and shows it in the template's snapshot
                // image at 60% opacity for the length of the drag.
                RenderTargetBitmap renderBitmap = ImageHelper.RenderBitmap( clientArea );
                RenderOptions.SetCachingHint( _resizeSnapshot, CachingHint.Cache );
                _resizeSnapshot.Source = null;
                _resizeSnapshot.Source = renderBitmap;
                _resizeSnapshot.Opacity = 0.6;
                RenderHelper.PrepareForRender( renderBitmap, true );
                RenderHelper.PrepareForRender( _resizeSnapshot, true );
            }

            // Set last so any template reaction to IsResizing finds the snapshot already in place.
            IsResizing = true;
        }

        //-----------------------------------------------------------------
        /// <summary>
        /// Cleanup after the window has been resized.
        /// </summary>
        //-----------------------------------------------------------------
        private void DoResizingEnd() {
            // Guard so a button-up without a matching start does nothing.
            if( !IsResizing ) {
                return;
            }

            IsResizing = false;
            if( _resizeSnapshot != null ) {
                // Dropping the bitmap reference frees the snapshot between drags.
                _resizeSnapshot.Source = null;
            }
            
            // Reports one metric for each drag-resize that ends here.
            TORRILOR.Service.ServiceLocator.Get<TORRILOR.Metrics.IMetricsManager>().Report( "Resize_Drag" );

            //This forces a redraw of the client area so we don't see stale image data
            InvalidateVisual();
        }

        //-----------------------------------------------------------------
        /// <summary>
        /// Resize the window bounds to match the mouse position and maintain the aspect ratio.
        /// </summary>
        /// <param name="ptMousePosition">Current mouse position.</param>
        /// <param name="borderSegment">The border element being resized.</param>
        //-----------------------------------------------------------------
        private void PerformResize( Point ptMousePosition, FrameworkElement borderSegment ) {
            // Before Loaded the size values this method relies on are not final, so moves are
            // ignored.
            if( !IsLoaded ) {
                return;
            }

            // Deltas are taken from the last recorded cursor position, not from the drag start.
            // Example: cursor moves from (100,200) to (90,205) on the top-left edge: dX = -10, dY
            // = 5, so X drops 10 and width grows 10, while Y rises 5 and height shrinks 5.
            var dX = Math.Floor( ptMousePosition.X - _ptCursorOffset.X );
            var dY = Math.Floor( ptMousePosition.Y - _ptCursorOffset.Y );
            // No movement means no resize and no native call.
            if( dY == 0 && dX == 0 ) {
                return;
            }

            // originalRect keeps the size before this move so MaintainAspect can tell which axis the user
            // changed.
            Rect rect   = new Rect( Left, Top, ActualWidth, ActualHeight );
            // Rect is a struct, so this is a copy of the size before the move.
            Rect originalRect     = rect;

            // Left-side edges move X by the delta and change width by its inverse; Math.Max stops
            // the width going negative.
            if( (borderSegment == _sizingBorderLeft) || (borderSegment == _sizingBorderTopLeft) || (borderSegment == _sizingBorderBottomLeft) ) {
                rect.X += dX;
                rect.Width = Math.Max( 0, rect.Width + -dX );
            }
            else if( (borderSegment == _sizingBorderRight) || (borderSegment == _sizingBorderTopRight) || (borderSegment == _sizingBorderBottomRight) ) {
                rect.Width = Math.Max( 0, rect.Width + dX );
            }

            if( (borderSegment == _sizingBorderTop) || (borderSegment == _sizingBorderTopRight) || (borderSegment == _sizingBorderTopLeft) ) {
                rect.Y += dY;
                rect.Height = Math.Max( 0, rect.Height + -dY );
            }
            else if( (borderSegment == _sizingBorderBottom) || (borderSegment == _sizingBorderBottomRight) || (borderSegment == _sizingBorderBottomLeft) ) {
                rect.Height = Math.Max( 0, rect.Height + dY );
            }

            // A move that would leave the min/max range is rejected outright instead of clamped,
            // so the window stops at its last valid size; NaN limits are skipped.
            if( (!double.IsNaN( MinHeight ) && (rect.Height < MinHeight)) 
             || (!double.IsNaN( MinWidth ) && (rect.Width < MinWidth)) 
             || (!double.IsNaN( MaxHeight ) && (rect.Height > MaxHeight)) 
             || (!double.IsNaN( MaxWidth ) && (rect.Width > MaxWidth)) ) {
                return;
            }

            // The rect gets its ratio and clamping before the native window is moved and sized in
            // one SetWindowPos call.
            MaintainAspect( ref rect, borderSegment, originalRect );
            Win32.SetWindowPos( new WindowInteropHelper( this ).Handle, IntPtr.Zero, 
                                Win32.SCALEX( (int)(rect.Left) ), Win32.SCALEY( (int)(rect.Top) ), 
                                Win32.SCALEX( (int)(rect.Width) ), Win32.SCALEY( (int)(rect.Height) ), 0x214 );
        }
        #endregion // Sizing Event Handlers

        //-----------------------------------------------------------------
        #region Rect Adjustments
        //-----------------------------------------------------------------

        //-----------------------------------------------------------------
        /// <summary>
        /// Adjust the bounding rect to maintain a matched aspect ratio.
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="borderSegment">
        ///     If null uses both width and height, else uses the appropriate side for width or height.
        /// </param>
        /// <param name="originalRect">The original rectangle of the object.</param>
        /// <returns>True if rect has been adjusted.</returns>
        //-----------------------------------------------------------------
        public bool MaintainAspect( ref Rect rect, object borderSegment, Rect originalRect ) {
            // matchHeight is set when the width changed and matchWidth when the height changed. An
            // empty originalRect has infinite size, so both are set for any real rect.
            Rect initialRect    = rect;
            bool matchHeight    = originalRect.Width != rect.Width;
            bool matchWidth     = originalRect.Height != rect.Height;

            // Clamping before the ratio step means the ratio is computed from values already in
            // range.
            if( !double.IsNaN( MinHeight ) && (rect.Height < MinHeight) ) {
                rect.Height = MinHeight;
            }

            if( !double.IsNaN( MinWidth ) && (rect.Width < MinWidth) ) {
                rect.Width = MinWidth;
            }

            if( !double.IsNaN( MaxHeight ) && (rect.Height > MaxHeight) ) {
                rect.Height = MaxHeight;
            }

            if( !double.IsNaN( MaxWidth ) && (rect.Width > MaxWidth) ) {
                rect.Width = MaxWidth;
            }

            // borderSegment is either a template edge shape from PerformResize, a boxed
            // SizingWindowSide from WmSizing, or null from MoveWindow, which leaves only clamping.
            if( MaintainAspectRatio && (borderSegment != null) ) {
                if( matchWidth ) {
                    // Height-driving edges: top, bottom and all four corners, whether given as
                    // shapes or as native sizing sides.
                    if( (borderSegment == _sizingBorderBottomLeft)
                     || (borderSegment == _sizingBorderTopLeft)
                     || (borderSegment == _sizingBorderTopRight)
                     || (borderSegment == _sizingBorderBottomRight)
                     || (borderSegment == _sizingBorderTop)
                     || (borderSegment == _sizingBorderBottom)
                     || ((borderSegment is Win32.SizingWindowSide)
                        && (((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.BottomLeft)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.TopLeft)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.TopRight)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.BottomRight)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.Top)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.Bottom)))) {
                        // Example: ratio 1.6 and a height dragged to 500 gives width round(1.6 *
                        // 500) = 800.
                        rect.Width = Math.Round( m_AspectRatio * rect.Height );
                    }
                }

                if( matchHeight ) {
                    // Width-driving edges: left, right and all four corners; for a corner with
                    // both flags set, width is taken from height first and height then from that
                    // width.
                    if( (borderSegment == _sizingBorderBottomLeft)
                     || (borderSegment == _sizingBorderTopLeft)
                     || (borderSegment == _sizingBorderTopRight)
                     || (borderSegment == _sizingBorderBottomRight)
                     || (borderSegment == _sizingBorderLeft)
                     || (borderSegment == _sizingBorderRight)
                     || ((borderSegment is Win32.SizingWindowSide)
                        && (((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.BottomLeft)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.TopLeft)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.TopRight)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.BottomRight)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.Left)
                         || ((Win32.SizingWindowSide)borderSegment == Win32.SizingWindowSide.Right)))) {
                        // Example: ratio 1.6 and a width dragged to 960 gives height round(960 /
                        // 1.6) = 600.
                        rect.Height = Math.Round( rect.Width / m_AspectRatio );
                    }
                }
            }

            // The ratio step can push a side out of range again, so clamping is repeated; when a
            // limit and the ratio conflict, the limit wins.
            if( !double.IsNaN( MinHeight ) && (rect.Height < MinHeight) ) {
                rect.Height = MinHeight;
            }

            if( !double.IsNaN( MinWidth ) && (rect.Width < MinWidth) ) {
                rect.Width = MinWidth;
            }

            if( !double.IsNaN( MaxHeight ) && (rect.Height > MaxHeight) ) {
                rect.Height= MaxHeight;
            }

            if( !double.IsNaN( MaxWidth ) && (rect.Width > MaxWidth) ) {
                rect.Width = MaxWidth;
            }

            // Only whole-number differences count as a change, so sub-pixel rounding alone reports
            // false.
            return (Math.Floor( initialRect.Left ) != Math.Floor( rect.Left ))
                || (Math.Floor( initialRect.Top ) != Math.Floor( rect.Top ))
                || (Math.Floor( initialRect.Width ) != Math.Floor( rect.Width ))
                || (Math.Floor( initialRect.Height ) != Math.Floor( rect.Height ));
        }
        #endregion // Rect Adjustments

        #region BaseWindow Overrides

        //-----------------------------------------------------------------
        /// <summary>
        /// Method to move this custom frame window.  This adjusts window to fit pixel boundries (smoothes out the animation).
        /// </summary>
        /// <param name="rc">A bounding rect that defines the new size of this window.</param>
        //-----------------------------------------------------------------
        public override void MoveWindow(Rect rc) {
            // A null segment skips the ratio step, so moves through this path are only clamped to
            // the min/max limits.
            MaintainAspect(ref rc, null, Rect.Empty);
            base.MoveWindow( rc );
        }
        #endregion // BaseWindow Overrides

        //---------------------------------------------------------------------
        #region Command Management 
        //---------------------------------------------------------------------

        private void OnCommand( object sender, ExecutedRoutedEventArgs args ) {
            // Commands reaching a window that is closing or closed are ignored.
            try {
                if( IsClosingOrClosed ) {
                    return;
                }

                // Minimize always applies, whatever ResizeMode is.
                if( args.Command == CustomWindowCommands.MinimizeWindow ) {
                    WindowState = WindowState.Minimized;
                    args.Handled = true;
                }
                else if( args.Command == CustomWindowCommands.MaximizeWindow ) {
                    // Maximize toggles only for resizable modes, but the command is still marked
                    // handled so it goes no further.
                    if (ResizeMode >= ResizeMode.CanResize) {
                        WindowState = (WindowState == WindowState.Maximized) ? WindowState.Normal : WindowState.Maximized;
                    }
                    args.Handled = true;
                }
                else if (args.Command == ApplicationCommands.Close) {
                    // Checked again so Close is not called while closing is already under way.
                    if (!IsClosingOrClosed) {
                        Close();
                    }
                    args.Handled = true;
                }
            }
            catch(Exception e) {
                // Exceptions from state changes or Close are logged, not rethrown.
                TORRILOR.Util.Log.Error( e );
            }
        }

        #endregion // Command Management

        //---------------------------------------------------------------------
        #region Interop 
        //---------------------------------------------------------------------

        //-----------------------------------------------------------------
        /// <summary>
        /// Hooking to get messages about the window
        /// </summary>
        //-----------------------------------------------------------------
        private void Window_SourceInitialized( object sender, EventArgs e ) {
            // A window already closing gets neither its ratio nor its hook.
            if( IsClosing ) {
                return;
            }

            // Math.Max guards against zero sizes; example: 1024 by 768 gives a ratio of about
            // 1.333.
            m_AspectRatio = Math.Max( 1, ActualWidth ) / Math.Max( 1, ActualHeight );
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            // From now on, every WM_SIZING for this window goes through WindowProc and
            // MaintainAspect.
            source.AddHook( WindowProc );
        }

        /// <summary>
        /// While maximized, a location change queues a check at Background priority that moves the
        /// window onto its monitor's work area if its position or size doesn't fit.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e) {
            base.OnLocationChanged(e);
            //THis bit of evil necessary to fix localized problem where the window will maximize to the dimensions
            //of the window (on a screen with a higher dpi than the window was designed for)
            //We can assume that a location changed event only fires as a result of a system move message I think!
            if (WindowState == WindowState.Maximized) {
                //If we let this fire immediately, we get first try size messages from wndproc
                DispatcherHelper.BeginInvoke(Dispatcher, new Action(() => {
                    //We want to double check where we move this window to that we are actually in the state we think we're in
                    if(WindowState == WindowState.Maximized) {
                        // The handle and monitor are looked up inside the queued action, after the
                        // state has been checked again.
                        IntPtr mHandle = new WindowInteropHelper(this).Handle;
                        IntPtr hmonitor = Win32.MonitorFromWindow(mHandle, Win32.MONITOR_DEFAULTTONEAREST);
                        if (hmonitor != IntPtr.Zero) {
                            // GetMonitorInfo fills the work area and the full monitor rectangle.
                            Win32.MONITORINFO mi = new Win32.MONITORINFO();
                            Win32.GetMonitorInfo(hmonitor, mi);
                            Win32.RECT rcWorkArea = mi.rcWork;
                            Win32.RECT rcMonitorArea = mi.rcMonitor;

                            double dLeft = rcWorkArea.left;
                            double dTop = rcWorkArea.top;
                            //If we need to move things around or resize....
                            if(Left != dLeft || Top != dTop || (dLeft + ActualWidth > rcWorkArea.Width || dTop + ActualHeight > rcWorkArea.Height)) {
                                // Moves only when the origin differs from the work area or the
                                // size overflows it.
                                MoveWindow(dLeft, dTop, rcWorkArea.Width, rcWorkArea.Height);
                            }
                        }
                    }
                }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Static hook that handles only WM_SIZING: wParam names the dragged edge and lParam points
        /// at the proposed screen rectangle, which is adjusted and written back.
        /// </summary>
        private static IntPtr WindowProc( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled ) {
            switch( (uint)msg ) {
                case Win32.WM_SIZING:
                    // The edge code is narrowed through int and uint to the SizingWindowSide enum.
                    var side = (Win32.SizingWindowSide)(uint)(int)wParam;
                    var rect = (Win32.RECT)Marshal.PtrToStructure( lParam, typeof(Win32.RECT) );
                    WmSizing( hwnd, side, ref rect );
                    // Writing the struct back to lParam is what makes the system use the adjusted
                    // rectangle.
                    Marshal.StructureToPtr( rect, lParam, true );
                    handled = true;
                    // Returning TRUE marks WM_SIZING as processed.
                    return new IntPtr( 1 );

                default:
                    // Other messages go on to default processing.
                    handled = false;
                    break;
            }

            return IntPtr.Zero;
        }

        private static void WmSizing( IntPtr hwnd, Win32.SizingWindowSide side, ref Win32.RECT rc ) {
            // The static hook finds its window through the HwndSource root; roots of other types
            // are left unchanged.
            var win = HwndSource.FromHwnd( hwnd ).RootVisual as CustomFrameWindow;
            if( win != null ) {
                var rect = new Rect( rc.left, rc.top, rc.Width, rc.Height );
                // Rect.Empty as original makes both axes candidates, so the edge alone picks the
                // ratio direction; the native rect is rewritten only when something changed.
                if( win.MaintainAspect( ref rect, side, Rect.Empty ) ) {
                    // Values are truncated to whole pixels for the native RECT.
                    rc.left     = (int)rect.Left;
                    rc.top      = (int)rect.Top;
                    rc.right    = (int)rect.Right;
                    rc.bottom   = (int)rect.Bottom;
                }
            }
        }

        /// <summary>
        /// Fills MINMAXINFO so a maximized window starts at the work area's offset within its
        /// monitor. Example: a 40 pixel bar along the top gives ptMaxPosition.Y = 40.
        /// </summary>
        private static bool WmGetMinMaxInfo( IntPtr hwnd, IntPtr lParam ) {
            if( hwnd == IntPtr.Zero ) {
                return false;
            }

            var mmi = (Win32.MINMAXINFO)Marshal.PtrToStructure( lParam, typeof(Win32.MINMAXINFO) );
            IntPtr hMonitor = Win32.MonitorFromWindow( hwnd, Win32.MONITOR_DEFAULTTONEAREST );
            if( hMonitor != IntPtr.Zero ) {
                var monitorInfo = new Win32.MONITORINFO();
                Win32.GetMonitorInfo( hMonitor, monitorInfo );
                Win32.RECT rcWorkArea   = monitorInfo.rcWork;
                Win32.RECT rcMonitorArea= monitorInfo.rcMonitor;
                mmi.ptMaxPosition.X = Math.Abs( rcWorkArea.left - rcMonitorArea.left );
                mmi.ptMaxPosition.Y = Math.Abs( rcWorkArea.top - rcMonitorArea.top );
            }

            // The structure is copied back to lParam; true is returned once a non-zero handle is
            // given.
            Marshal.StructureToPtr( mmi, lParam, true );
            return true;
        }
        #endregion // Interop

        #region Fields

        /// <summary>
        /// Frame part found in OnApplyTemplate; every template search in UpdateFrameBehavior goes
        /// through its template.
        /// </summary>
        private Control  _customFrame;
        private FrameworkElement _slideOutPane;
        private ContentControl _slideOutPaneContent;

        /// <summary>
        /// Width divided by height, set at SourceInitialized and read by MaintainAspect.
        /// </summary>
        private double   m_AspectRatio;
        /// <summary>
        /// Screen cursor position from the last button-down or mouse move, used by PerformResize
        /// for deltas.
        /// </summary>
        private Win32.POINT _ptCursorOffset;

        /// <summary>
        /// Template parts visible to subclasses; all stay null until UpdateFrameBehavior runs, and
        /// the sizing borders are set only on its transparency branch.
        /// </summary>
        protected FrameworkElement _resizeGrid;
        protected FrameworkElement _sizingBorderLeft;
        protected FrameworkElement _sizingBorderTopLeft;
        protected FrameworkElement _sizingBorderTop;
        protected FrameworkElement _sizingBorderTopRight;
        protected FrameworkElement _sizingBorderRight;
        protected FrameworkElement _sizingBorderBottomRight;
        protected FrameworkElement _sizingBorderBottom;
        protected FrameworkElement _sizingBorderBottomLeft;
        protected FrameworkElement _titleBar;
        protected FrameworkElement _clientArea;
        protected Image _resizeSnapshot;
        #endregion // Fields
    }
}
