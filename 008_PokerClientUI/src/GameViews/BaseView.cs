/*
 * Hosts one game zone in a WPF user control and keeps a view-state machine in step with the zone,
 * its game controller and the controller's session state. Assigning Zone runs OnZoneChanged and
 * then SetZone. SetZone moves the zone, controller and session subscriptions from the old zone to
 * the new one, seeds ActionRequired, calls UpdateState and applies the zone's default theme. Every
 * later change event funnels into UpdateState, which maps those states to a GameViewState and
 * opens or dismisses the connecting, reconnect-paused and connection-interrupted dialogs. Theme
 * changes rebuild the merged resource dictionaries when their include list differs. Once the view
 * is Closing or Closed, UpdateState and CloseGameView return without doing anything.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Game;
using TORRILOR.Model;
using TORRILOR.Game.Assets;
using TORRILOR.Game.Assets.Types;
using PokerClient.UI.Dialogs.Content;
using TORRILOR.Game.Audio;
using TORRILOR.Lobby;
using TORRILOR.Net;
using TORRILOR.Threading;
using TORRILOR.View;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Skinning.Theme;
using TORRILOR.Localization;
using CommonUI.Markup;

namespace PokerClient.UI.GameViews
{
    /// <summary>
    /// Provides base implementation for game view.
    /// </summary>
    public class BaseView : UserControl, IGameView, IView
    {
        #region Member
#pragma warning disable 0169, 414
        /// <summary>
        /// The constructor creates these delegates once, and SetZone and
        /// GameController_OnSessionChanged reuse the same instances for every subscribe and
        /// unsubscribe.
        /// </summary>
        private EventHandler m_ZoneStateChangedCallback;
        private EventHandler m_ActionRequiredCallback;
        private EventHandler<EventArgs> m_GameControllerStateChangedCallback;
        private EventHandler<EventArgs> m_SessionChangedCallback;
        private PropertyChangedEventHandler m_SessionStatePropertyChangedCallback;
        /// <summary>
        /// Backing stores for the three public events: the event accessors add and remove
        /// listeners, and the view calls Raise to notify them.
        /// </summary>
        private WeakEvent m_GameViewClosedEvent = new WeakEvent();
        private WeakEvent m_ActionRequiredChanged = new WeakEvent();
        private WeakEvent m_GameViewStateChanged = new WeakEvent();
        /// <summary>
        /// Assigned only by SetViewContainer and null until then; GetService, BringToTop,
        /// DefaultExceptionHandler and the connecting dialog in UpdateState all do nothing useful
        /// while it is null.
        /// </summary>
        private GameViewContainer m_ViewContainer;
        /// <summary>
        /// Starts in Loading; each transition is copied into the GameViewState dependency property
        /// by OnViewState_OnStateChange.
        /// </summary>
        private StateMachine<GameViewState> m_ViewState;
        /// <summary>
        /// Non-null only while the modal connecting dialog is open; UpdateState checks it so a
        /// second connecting dialog is never stacked on the first.
        /// </summary>
        private ReconnectContent m_ConnectView;
        /// <summary>
        /// Held while the reconnect-paused dialog is open so ReconnectAndCloseDialog and
        /// CloseConnectionDialogs can reach it; its close action clears it.
        /// </summary>
        private IDialogContent m_ReconnectionPausedDialog;
        private IDialogContent m_ReconnectionInterruptedDialog;
        /// <summary>
        /// False after construction; only subclasses can change it, through the protected
        /// IsPrimaryView setter.
        /// </summary>
        private bool m_bIsPrimaryView;
        internal int m_PositivIncrement = 1;
        internal int m_NegativeIncrement = 1;
#pragma warning restore 0169, 414
        #endregion

        #region Dependency Property

        /// <summary>
        /// The change callback raises ActionRequiredChanged, so listeners hear about every real
        /// change of the value, whatever code sets it.
        /// </summary>
        public static readonly DependencyProperty ActionRequiredProperty =
            DependencyProperty.Register("ActionRequired", typeof(bool),
            typeof(BaseView), new PropertyMetadata(new PropertyChangedCallback(OnActionRequiredChanged)));

        public static readonly DependencyProperty GameViewStateProperty =
            DependencyProperty.Register("GameViewState", typeof(GameViewState),
            typeof(BaseView));

        public static readonly DependencyProperty SessionStateProperty =
            DependencyProperty.Register("SessionState", typeof(SessionStateInfo),
            typeof(BaseView));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string),
            typeof(BaseView));

        /// <summary>
        /// OnZoneChanged runs on every change of this property, so zone event wiring follows the
        /// value even when it is set through SetValue or a binding. Only the CLR Zone setter also
        /// updates Game.
        /// </summary>
        public static readonly DependencyProperty ZoneProperty =
            DependencyProperty.Register("Zone", typeof(Zone),
            typeof(BaseView), new PropertyMetadata(new PropertyChangedCallback(OnZoneChanged)));

        /// <summary>
        /// Kept equal to Zone.Game by the Zone setter, and null whenever the zone is null.
        /// </summary>
        public static readonly DependencyProperty GameProperty =
            DependencyProperty.Register("Game", typeof(GameBase),
            typeof(BaseView));

        public static readonly DependencyProperty ViewSizeProperty =
            DependencyProperty.Register("ViewSize", typeof(GameViewSize),
            typeof(BaseView));

        #endregion

        /// <summary>
        /// Occurs when game view has been closed.
        /// </summary>
        public event EventHandler<EventArgs> GameViewClosedEvent
        {
            // Listeners are stored in the WeakEvent and raised by CloseGameView after the theme
            // context is cleared.
            add { m_GameViewClosedEvent.Add(value); }
            remove { m_GameViewClosedEvent.Remove(value); }
        }

        /// <summary>
        /// Occurs when Game.ActionRequired changed.
        /// </summary>
        public event EventHandler<EventArgs> ActionRequiredChanged
        {
            add { m_ActionRequiredChanged.Add(value); }
            remove { m_ActionRequiredChanged.Remove(value); }
        }

        /// <summary>
        /// Occurs when <see cref="GameViewState"/> changed.
        /// </summary>
        public event EventHandler<EventArgs> GameViewStateChanged
        {
            add { m_GameViewStateChanged.Add(value); }
            remove { m_GameViewStateChanged.Remove(value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseView"/> class.
        /// </summary>
        public BaseView()
            : this(NamedArgumentList.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseView"/> class.
        /// </summary>
        public BaseView(NamedArgumentList args)
        {
            // Outside design mode only: the designer gets a bare control with no callbacks, state
            // machine, event wiring or theme context.
            if (!DesignMode.IsDesignMode)
            {
                // initialize state
				m_bIsPrimaryView = false;
				
                // Set callbacks
                m_ZoneStateChangedCallback = new EventHandler(OnZone_StateChanged);
                m_ActionRequiredCallback = new EventHandler(OnZone_ActionRequiredChanged);
                m_GameControllerStateChangedCallback = new EventHandler<EventArgs>(GameController_OnChangedState);
                m_SessionChangedCallback = new EventHandler<EventArgs>(GameController_OnSessionChanged);
                m_SessionStatePropertyChangedCallback = new PropertyChangedEventHandler(SessionState_PropertyChanged);

                Loaded += new RoutedEventHandler(BaseView_Loaded);
                Initialized += new System.EventHandler(BaseView_Initialized);
                // The handler is attached right after creation, so every transition made later
                // through MoveToState reaches OnViewState_OnStateChange.
                m_ViewState = new StateMachine<GameViewState>(GameViewState.Loading);
                m_ViewState.OnStateChange += new System.EventHandler(OnViewState_OnStateChange);

                // Gives this view its own theme context. ThemeContext and ApplyDefaultThemeForZone
                // read it back through ThemeAttachment until CloseGameView clears it.
                ThemeAttachment.SetContext(this, new ThemeContext("XXXXX"));
            }
        }

        private void BaseView_Initialized(object sender, System.EventArgs e)
        {
        }

        //Loaded event
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // UpdateState runs again here because the connecting dialog is opened only when
            // IsLoaded is true; a state reached before loading gets its dialog at this point.
            UpdateState();
        }

        /// <summary>
        /// Reset the dictionaries on the View, using the correct versions of dictionaries due to a Theme change.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        public void RefreshThemeBinding(ThemeContext oldValue, ThemeContext newValue)
        {
            // Moves the ThemeChanged handler from the old context to the new one, so only the
            // current context can rebuild this view's dictionaries.
            if (oldValue != null)
            {
                oldValue.ThemeChanged -= OnThemeContext_ThemeChanged;
            }

            if (newValue != null)
            {
                newValue.ThemeChanged += OnThemeContext_ThemeChanged;

                // Update the Binding Source for the ThemeContext (i.e the ThemeDefinition) to update
                // all the values that depend on this Source
                if (newValue.Theme != null)
                {
                    // Assigning a clone hands the Theme setter a different instance, which the
                    // refresh of dependent values described above relies on.
                    newValue.Theme = (ThemeDefinition)newValue.Theme.Clone();
                }
            }
        }

        private void OnThemeContext_ThemeChanged(ThemeContext sender, TORRILOR.Skinning.Theme.ThemeChangedEventArgs e)
        {
            // Works out whether the merged resource dictionaries have to be rebuilt, rebuilds them
            // if so, and then notifies subclasses.
            ThemeDefinition NewDefinition = e.NewValue;
            ThemeDefinition OldDefinition = e.OldValue;
            AssetManager assetManager = ServiceLocator.Get<AssetManager>();

            DebugUtil.AssertNotNull(assetManager);

            // Rebuild when there was no old theme. Otherwise includes are compared by position:
            // old [A,B,C] against new [A,B,C] keeps the dictionaries, [A,C,B] or [A,B] forces a
            // rebuild.
            bool rebuildDictionaryIncludes = (null == OldDefinition);
            if (OldDefinition != null)
            {
                // Check that they match, so they're not in the same order
                if (NewDefinition == null || NewDefinition.DictionaryIncludes.Count != OldDefinition.DictionaryIncludes.Count)
                {
                    // A null new theme also sets the flag, but the rebuild block below also
                    // requires a non-null new definition, so the existing dictionaries stay in
                    // place.
                    rebuildDictionaryIncludes = true;
                }
                else
                {
                    for (int i = 0; i < NewDefinition.DictionaryIncludes.Count; ++i)
                    {
                        if (!NewDefinition.DictionaryIncludes[i].AssetID.MatchText(OldDefinition.DictionaryIncludes[i].AssetID))
                        {
                            rebuildDictionaryIncludes = true;
                            break;
                        }
                    }
                }
            }

            if (NewDefinition != null && rebuildDictionaryIncludes == true)
            {
                // Rebuild the resource dictionaries
                rebuildDictionaryIncludes = false;

                // Clear out the old dictionaries
                ResourceDictionary resources = Resources;
                Collection<ResourceDictionary> mergedDictionary = resources.MergedDictionaries;

                // Removes every merged dictionary, back to front, including any that did not come
                // from the theme.
                for (int i = mergedDictionary.Count - 1; i >= 0; --i)
                {
                    mergedDictionary.RemoveAt(i);
                    rebuildDictionaryIncludes = true;
                }


                //Merge dictionaries
                foreach (TORRILOR.Skinning.DictionaryInclude dictionaryInclude in NewDefinition.DictionaryIncludes)
                {
                    // The asset is cached for the session. In release builds a missing asset or a
                    // null dictionary is skipped after the debug assertion.
                    XamlAsset resourceDictionaryXamlAsset =
                        assetManager.GetAsset(dictionaryInclude.AssetID, CacheOptions.Always, CacheTimeToLive.Session) as XamlAsset;

                    DebugUtil.AssertNotNull(resourceDictionaryXamlAsset);

                    if (resourceDictionaryXamlAsset != null)
                    {
                        ResourceDictionary resourceDictionary = resourceDictionaryXamlAsset.GetInstance<ResourceDictionary>();

                        DebugUtil.AssertNotNull(resourceDictionary);

                        if (resourceDictionary != null)
                        {
                            try
                            {
                                resources.MergedDictionaries.Add(resourceDictionary);
                            }
                            catch (Exception ex)
                            {
                                // The error is logged and rethrown, so the merge stops at the
                                // failing include and the includes merged before it stay in place.
                                Log.Error(ex, "Merge dictionary error: " + resourceDictionaryXamlAsset.ID + " " + ex.Message);
                                throw;
                            }
                        }
                    }
                }
            }

            // Subclasses are notified on every theme change, whether or not the dictionaries were
            // rebuilt.
            OnThemeContextChanged();
        }

        /// <summary>
        /// Called when theme context changed.
        /// </summary>
        public virtual void OnThemeContextChanged()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has an action.
        /// </summary>
        /// <value><c>true</c> if [has action]; otherwise, <c>false</c>.</value>
        public bool ActionRequired
        {
            // Set by SetZone and OnZone_ActionRequiredChanged from Zone.IsActionRequired.
            get { return (bool)GetValue(ActionRequiredProperty); }
            set { SetValue(ActionRequiredProperty, value); }
        }

        /// <summary>
        /// Gets or sets zone.
        /// </summary>
        /// <value>The zone.</value>
        public Zone Zone
        {
            get
            {
                return (Zone)GetValue(ZoneProperty);
            }

            set
            {
                // Game is written before Zone, so it already matches the new zone when
                // OnZoneChanged and the subclass hooks run; a null zone clears Game too.
                this.SetValue(GameProperty, (null != value) ? value.Game : null);
                SetValue(ZoneProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets game.
        /// </summary>
        /// <value>The game.</value>
        public GameBase Game
        {
            get
            {
                return (GameBase)GetValue(GameProperty);
            }

            private set
            {
                this.SetValue(GameProperty, value);
            }
        }

        /// <summary>
        /// Reports the flag that only subclasses can set.
        /// </summary>
        public bool IsPrimaryView
        {
            get
            {
                return m_bIsPrimaryView;
            }

            protected set
            {
                m_bIsPrimaryView = value;
            }

        }

        /// <summary>
        /// Gets or sets the game view title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }

            set
            {
                SetValue(TitleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets state of the game view.
        /// </summary>
        /// <value>state of the page.</value>
        public GameViewState GameViewState
        {
            get
            {
                return (GameViewState)GetValue(GameViewStateProperty);
            }

            protected set
            {
                SetValue(GameViewStateProperty, value);
            }
        }

        public SessionStateInfo SessionState
        {
            get
            {
                return (SessionStateInfo)GetValue(SessionStateProperty);
            }

            protected set
            {
                SetValue(SessionStateProperty, value);
            }
        }

        /// <summary>
        /// Gets menu mode.
        /// </summary>
        /// <value>The menu mode.</value>
        public virtual MenuMode MenuMode
        {
            get
            {
                // Subclasses override this to ask for a menu; the base view asks for none.
                return MenuMode.None;
            }
        }

        /// <summary>
        /// Gets game view resize mode.
        /// </summary>
        /// <value>The resize mode.</value>
        public virtual GameViewResizeMode ResizeMode
        {
            get
            {
                // Base views are resizable; subclasses override this to restrict resizing.
                return GameViewResizeMode.CanResize;
            }
        }

        /// <summary>
        /// Gets a value indicating whether game view can be resized or not.
        /// </summary>
        /// <value><c>true</c> if game view can be resized; otherwise, <c>false</c>.</value>
        public bool CanResize
        {
            get
            {
                // Compares enum values numerically, so the result depends on the order in which
                // GameViewResizeMode declares its members.
                return (this.ResizeMode >= GameViewResizeMode.CanResize);
            }
        }

        /// <summary>
        /// Gets View container.
        /// </summary>
        /// <value>The view container.</value>
        public GameViewContainer ViewContainer
        {
            get
            {
                return m_ViewContainer;
            }
        }

        /// <summary>
        /// Gets or sets view size.
        /// </summary>
        /// <value>The ViewSize.</value>
        public GameViewSize ViewSize
        {
            get
            {
                return (GameViewSize)GetValue(ViewSizeProperty);
            }

            set
            {
                SetValue(ViewSizeProperty, value);
            }
        }

        /// <summary>
        /// Shows game view.
        /// </summary>
        public virtual void ShowGameView()
        {
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Bring game view to top of z-order.
        /// </summary>
        public void BringToTop()
        {
            // Debug builds assert; release builds return quietly when no container is set.
            DebugUtil.AssertNotNull(m_ViewContainer);

            if (m_ViewContainer == null)
            {
                return;
            }

            m_ViewContainer.BringViewToTop(this);
        }

        /// <summary>
        /// Determines whether the game view can be closed or not.
        /// </summary>
        /// <returns></returns>
        public virtual bool CanCloseGameView()
        {
            return true;
        }

        /// <summary>
        /// Try to close game view.
        /// </summary>
        /// <returns>true if success, otherwise false.</returns>
        public virtual bool TryCloseGameView()
        {
            return true;
        }

        /// <summary>
        /// Closes game view.
        /// </summary>
        public virtual void CloseGameView()
        {
            // Makes closing one-way: a second call, for example from UpdateState when the zone
            // reports Closed, returns at once.
            if (m_ViewState.CheckState(GameViewState.Closing, GameViewState.Closed))
            {
                return;
            }

            // Goes straight to Closed. The transition fires OnViewState_OnStateChange before the
            // window is closed, and from now on UpdateState returns early.
            m_ViewState.MoveToState(GameViewState.Closed);

            // Closes the window registered under this game's header. This reads Game, so it runs
            // before Zone is cleared below.
            ServiceLocator.Get<IWindowManager>().Close(Game.Header);

            ThemeAttachment.ClearContext(this);

            // Listeners run after the theme context is cleared but while Zone is still set, so
            // they can still read the zone.
            m_GameViewClosedEvent.Raise(this, EventArgs.Empty);

            AudioManager audioManager = ServiceLocator.Get<AudioManager>();
            if (audioManager != null)
            {
                // Turns off audio whose source is this zone.
                audioManager.EnableForSource(this.Zone, false);
            }

            // Clearing Zone runs SetZone with a null new zone: the handlers are removed,
            // OnDetachedZone is called, and the setter also clears Game.
            Zone = null;
        }

        #region Game Controller and Zone Events and state

        /// <summary>
        /// Static change callback for ZoneProperty; it forwards the old and new values to the
        /// instance's SetZone.
        /// </summary>
        private static void OnZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Pre conditions
            if (d == null || !(d is BaseView))
            {
                return;
            }

            // Business logic
            ((BaseView)d).SetZone(e.OldValue as Zone, e.NewValue as Zone);
        }

        /// <summary>
        /// Detaches from the old zone before attaching to the new one, so the view never listens to
        /// two zones at once.
        /// </summary>
        private void SetZone(Zone oldZone, Zone newZone)
        {
            if (oldZone != null)
            {
                oldZone.OnZoneStateChanged -= m_ZoneStateChangedCallback;
                oldZone.OnActionRequiredChanged -= m_ActionRequiredCallback;

                // The controller of a zone that is disposing or disposed is not touched; only the
                // zone's own events are removed.
                if (!oldZone.IsDisposingOrDisposed)
                {
                    GameController controller = oldZone.GameController;

                    if (controller != null)
                    {
                        controller.OnChangedState -= m_GameControllerStateChangedCallback;
                        controller.OnSessionChanged -= m_SessionChangedCallback;
                    }
                }

                // Only the handler is removed here; the SessionState property keeps its old value
                // until the next session change replaces it.
                SessionStateInfo sessionState = SessionState;
                if (sessionState != null)
                {
                    sessionState.PropertyChanged -= m_SessionStatePropertyChangedCallback;
                    sessionState = null;
                }

                // Called only when there was an old zone, after all of its handlers are removed.
                OnDetachedZone();
            }

            if (newZone != null)
            {
                newZone.OnZoneStateChanged += m_ZoneStateChangedCallback;
                newZone.OnActionRequiredChanged += m_ActionRequiredCallback;

                DebugUtil.AssertNotNull(newZone.GameController);

                if (newZone.GameController != null)
                {
                    newZone.GameController.OnChangedState += m_GameControllerStateChangedCallback;
                    newZone.GameController.OnSessionChanged += m_SessionChangedCallback;
                    
                    // Called directly so SessionState is filled from the new controller at once,
                    // instead of waiting for the controller's next session change.
                    m_SessionChangedCallback(newZone.GameController, EventArgs.Empty);
                }


                // This must be set before we update state, so that subclasses can act on it.
                ActionRequired = newZone.IsActionRequired;

                // At this point Zone, ActionRequired and SessionState already describe the new
                // zone, so the computed view state is up to date.
                UpdateState();

                // The default theme is reapplied when there was no previous game or the new zone's
                // game differs; moving between zones of the same game keeps the current theme.
                if ((oldZone != null) && (oldZone.Game != null))
                {
                    if (oldZone.Game != newZone.Game)
                    {
                        ApplyDefaultThemeForZone(false);
                    }
                }
                else
                {
                    ApplyDefaultThemeForZone(false);
                }

                // Called last, so subclasses see the bindings, view state and theme of the new
                // zone already in place.
                OnAttachedZone();
            }
        }

        /// <summary>
        /// With force false, loads the default theme only when the zone has a default identifier
        /// that differs from the current theme's identifier; force true skips that comparison.
        /// </summary>
        public void ApplyDefaultThemeForZone(bool force)
        {
            string defaultThemeIdentifier = GetDefaultThemeIdentifier(Zone);

            // Nothing to apply without a theme context, as after CloseGameView has cleared it or
            // in design mode.
            if (ThemeContext == null)
            {
                return;
            }

            // Example: default identifier "Classic" while the current theme's identifier matches
            // "Classic" skips the load; a different current theme, or no theme at all, loads
            // "Classic".
            if (force || !(String.IsNullOrEmpty(defaultThemeIdentifier) ||
                ThemeContext.Theme != null && ThemeContext.Theme.Header.Identifier.MatchText(defaultThemeIdentifier)))
            {
                ThemeHeader header = ThemeManager.FindByIdentifier(defaultThemeIdentifier);
                if (header == null)
                {
                    // An unknown identifier leaves the current theme in place and only logs a
                    // warning.
                    Log.Warning("Failed to find theme - " + defaultThemeIdentifier);
                    return;
                }

                ThemeDefinition themeDefinition = ThemeManager.Load(header);
                if (themeDefinition != null)
                {
                    // The context receives a clone of the definition returned by
                    // ThemeManager.Load, not the returned object itself.
                    ThemeContext.Theme = (ThemeDefinition)themeDefinition.Clone();
                }
            }
        }

        /// <summary>
        /// After a zone has been set to action required, it can ask for a timeout by overriding this method.
        /// </summary>
        /// <returns></returns>
        public virtual TORRILOR.Game.Common.TimeOut GetActionRequiredTimeOut()
        {
            // Null means no timeout; subclasses override this to supply one.
            return null;
        }

        /// <summary>
        /// Gets the default theme for this view
        /// </summary>
        /// <returns></returns>
        protected virtual string GetDefaultThemeIdentifier(Zone zone)
        {
            // The base view returns an empty identifier, so ApplyDefaultThemeForZone loads nothing
            // unless forced.
            return string.Empty;
        }

        /// <summary>
        /// Called when [attached zone].
        /// </summary>
        protected virtual void OnAttachedZone()
        {
            // Any local Title is cleared before the binding is set. The binding has no explicit
            // source, so the path is resolved against the view's DataContext.
            ClearValue(TitleProperty);
            // UpdateTarget pushes the current value right away instead of waiting for the next
            // change notification.
            BindingOperations.SetBinding(this, TitleProperty, new Binding("Zone.Header.Title")).UpdateTarget();
        }

        /// <summary>
        /// Called when [detached zone].
        /// </summary>
        protected virtual void OnDetachedZone()
        {
        }

        /// <summary>
        /// Handle the event raised when the game controller session changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [UISynchronizationRequired]
        private void GameController_OnSessionChanged(Object sender, EventArgs args)
        {
            //Unsubscribe from PropertyChanged event
            if( SessionState != null)
                SessionState.PropertyChanged -= m_SessionStatePropertyChangedCallback;

            // Reads through Zone, so it must run only while a zone with a controller is attached;
            // SetZone calls it only after checking the new controller.
            SessionState = Zone.GameController.SessionState;

            //Subscribe to PropertyChanged event
            if (SessionState != null)
                SessionState.PropertyChanged += m_SessionStatePropertyChangedCallback;
        }

        /// <summary>
        /// Monitors the SessionState 'State' property
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [UISynchronizationRequired]
        private void SessionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the session's State property affect the view state; other property
            // changes are ignored.
            if (e.PropertyName == "State")
            {
                // The new session state is mapped to a view state when the zone is Running and the
                // controller is Running.
                UpdateState();
            }
        }

        /// <summary>
        /// Handle the event raised when the game controller state changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [UISynchronizationRequired]
        private void GameController_OnChangedState(Object sender, EventArgs args)
        {
            // A controller state change can move the view between Loading and the connection
            // states, so the mapping is redone.
            UpdateState();
        }

        private static void OnActionRequiredChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // WPF calls this only when the value really changes, so listeners are not notified
            // again when the same value is set twice.
            BaseView view = d as BaseView;
            if (view != null)
            {
                //notify listeners
                view.m_ActionRequiredChanged.Raise(view, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handle the event raised when the <see cref="Zone.ActionRequired"/> changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [UISynchronizationRequired]
        private void OnZone_ActionRequiredChanged(Object sender, EventArgs args)
        {
            // Pre conditions
            if( (Zone == null) || Zone.IsClosingOrClosed)
            {
                // Notifications from a zone that is closing or closed are ignored, so its last
                // flag does not reach ActionRequired.
                return;
            }

            DebugUtil.Assert(Zone == sender, "unexpected zone ActionRequiredChanged event from wrong source");

            // Copies the zone's flag; the property's change callback then raises
            // ActionRequiredChanged.
            ActionRequired = Zone != null ? Zone.IsActionRequired : false;
        }

        /// <summary>
        /// Handle the event raised when the <see cref="Zone.State"/> changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [UISynchronizationRequired]
        private void OnZone_StateChanged(Object sender, EventArgs args)
        {
            // Pre conditions
            if ((Zone == null) || Zone.IsClosingOrClosed)
            {
                return;
            }

            DebugUtil.Assert(Zone == sender, "unexpected zone StateChanged event from wrong source");

            UpdateState();
        }

        [UISynchronizationRequired]
        private void OnViewState_OnStateChange(object sender, EventArgs e)
        {
            // The sender is always m_ViewState, the only state machine this handler is attached
            // to.
            StateMachine<GameViewState> state = (StateMachine<GameViewState>)sender;

            if ((Zone != null) && !Zone.IsDisposed)
            {
                // Each transition is logged to the zone's log channel while the zone is not
                // disposed.
                Zone.LogChannel.Info("View State - " + state.Current + " - " + Zone.Header.GetType() + " - " + Zone.Header.Title);
            }

            // The dependency property is updated before GameViewStateChanged is raised, so
            // listeners such as ConnectionProgress read the new value.
            GameViewState = state.Current;
            m_GameViewStateChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Maps zone, controller and session states to a view state, then shows the dialog that
        /// belongs to the resulting state.
        /// </summary>
        [UISynchronizationRequired]
        private void UpdateState()
        {
            // Pre conditions
            if (m_ViewState.CheckState(GameViewState.Closing, GameViewState.Closed))
            {
                // Closing and Closed are final, so nothing later can reopen a closed view or show
                // dialogs for it.
                return;
            }

            if (Zone == null)
            {
                // With no zone attached the view waits in Loading.
                SetViewState(GameViewState.Loading);
            }
            else
            {
                switch (Zone.ZoneState)
                {
                // Zone states that come before running, and a paused zone, all show as Loading.
                case ZoneState.Initialized:
                case ZoneState.WaitingToStart:
                case ZoneState.Starting:
                case ZoneState.Paused:
                    SetViewState(GameViewState.Loading);
                    break;

                case ZoneState.Closed:
                    // CloseGameView moves to Closed, so the dialog section below then dismisses
                    // any connecting dialog that is still open.
                    CloseGameView();
                    break;

                case ZoneState.Running:
                {
                    // A running controller hands the decision to its session state; controller
                    // states not listed below leave the view state unchanged.
                    if (Zone.GameController.ControllerState == GameControllerState.Running)
                    {
                        switch (Zone.GameController.SessionState.State)
                        {
                        case SessionStateValue.Connecting:
                            SetViewState(GameViewState.Connecting);
                            break;
                        case SessionStateValue.Disconnected:
                            // Disconnected shows as Reconnecting, while the session's own
                            // Reconnecting state shows as Connecting.
                            SetViewState(GameViewState.Reconnecting);
                            break;
                        case SessionStateValue.Reconnecting:
                            SetViewState(GameViewState.Connecting);
                            break;
                        case SessionStateValue.Connected:
                            SetViewState(GameViewState.Running);
                            break;
                        case SessionStateValue.ReconnectingPaused:
                            SetViewState(GameViewState.ReconnectingPaused);
                            break;
                        case SessionStateValue.ConnectionInterrupted:
                            SetViewState(GameViewState.ConnectionInterrupted);
                            break;
                        // Unlisted session states leave the current view state as it is.
                        default:
                            break;
                        }
                    }
                    else if ((Zone.GameController.ControllerState == GameControllerState.Initialized)
                        || (Zone.GameController.ControllerState == GameControllerState.Starting)
                        || (Zone.GameController.ControllerState == GameControllerState.Paused))
                    {
                        SetViewState(GameViewState.Loading);
                    }
                }
                    break;

                default:
                    break;
                }
            }

            // Dialog selection works from the current view state, whether or not it changed in
            // this call.
            if (m_ViewState.Current == GameViewState.ConnectionInterrupted)
            {
                ShowDialogConnectionInterrupted();
            }
            else if (m_ViewState.Current == GameViewState.ReconnectingPaused)
            {
                ShowDialogReconnectingPaused();
            }
            else if (m_ViewState.Current != GameViewState.Running
                && m_ViewState.Current != GameViewState.Closed
                     && m_ViewState.Current != GameViewState.Closing)
            {
                // Show connection dialog
                if ((IsLoaded) && (m_ConnectView == null) && (ViewContainer != null))
                {
                    // The progress object reports the current view state as its text and closes
                    // the zone when the user cancels.
                    m_ConnectView = new ReconnectContent();
                    m_ConnectView.Progress = new ConnectionProgress(this);
                    GetService<IDialogServices>().ShowDialog(m_ConnectView, PDialogModalMode.Modal, TimeSpan.Zero, true, false);
                }

                // Any open reconnect-paused or connection-interrupted dialog is closed when the
                // view goes back to waiting.
                CloseConnectionDialogs();
            }
            else
            {
                // Running or Closed: the connecting dialog is dismissed and its reference dropped,
                // so a later waiting state can open a new one.
                if (m_ConnectView != null)
                {
                    m_ConnectView.Close(PDialogResult.OK);
                    m_ConnectView = null;
                }
            }
        }

        /// <summary>
        /// Replaces the connecting dialog with a message box; choosing OK closes the zone.
        /// </summary>
        private void ShowDialogConnectionInterrupted()
        {
            //Close any existing connection wait dialogs
            if (m_ConnectView != null)
            {
                m_ConnectView.Close(PDialogResult.OK);
                m_ConnectView = null;
            }

            // Falls back to the application's default dialog services when the view has no
            // container.
            IDialogServices dialogServices = GetService<IDialogServices>();
            if (dialogServices == null)
            {
                dialogServices = ServiceLocator.Get<IDefaultDialogServices>();
            }
            IDialogContent dlg = dialogServices.ShowMessage(new TranslatedText(TranslationId.ReauthDlgReconnectFailed),
                new TranslatedText(TranslationId.Title_Reconnecting),
                PMessageBoxButton.OKCancel, false);
            // The reference is kept so CloseConnectionDialogs can dismiss this dialog (shown
            // without waiting, so that the reference is set while it is open).
            m_ReconnectionInterruptedDialog = dlg;
            // The close action runs when the dialog closes. OK closes the zone, and any other
            // result only clears the reference, so CloseConnectionDialogs closing it with Cancel
            // leaves the zone open.
            dlg.AddCloseAction(delegate
                                   {
                                       // dlg is set to null inside the action, so if the action
                                       // runs again it does nothing.
                                       if (dlg == null)
                                       {
                                           return;
                                       }

                                       // Save re-open state flags and take this window away before trying to re-open; otherwise the re-open trigger will think it's already open
                                       PDialogResult result = dlg.DialogContentResult;
                                       dlg = null;
                                       m_ReconnectionInterruptedDialog = null;
                                       if ((result == PDialogResult.OK) && (Zone != null))
                                       {
                                           Zone.Close("User cancel retry connection");
                                       }
                                   });
        }

        /// <summary>
        /// Replaces the connecting dialog with an OK/Cancel/Retry message box that restarts or
        /// closes the zone, depending on the button chosen.
        /// </summary>
        private void ShowDialogReconnectingPaused()
        {
            //Close any existing connection wait dialogs
            if (m_ConnectView != null)
            {
                m_ConnectView.Close(PDialogResult.OK);
                m_ConnectView = null;
            }

            IDialogServices dialogServices = GetService<IDialogServices>();
            if (dialogServices == null)
            {
                dialogServices = ServiceLocator.Get<IDefaultDialogServices>();
            }
            IDialogContent dlg = dialogServices.ShowMessage(new TranslatedText(TranslationId.ReauthDlgReconnectPausedRetry),
                new TranslatedText(TranslationId.Title_Reconnecting),
                PMessageBoxButton.OkCancelRetry, false);
            // The reference is kept so ReconnectAndCloseDialog and CloseConnectionDialogs can find
            // this dialog (shown without waiting, so that the reference is set while it is open).
            m_ReconnectionPausedDialog = dlg;
            dlg.AddCloseAction(delegate
                                   {
                                       if (dlg == null)
                                       {
                                           return;
                                       }

                                       // Save re-open state flags and take this window away before trying to re-open; otherwise the re-open trigger will think it's already open
                                       PDialogResult result = dlg.DialogContentResult;
                                       // The result is read first, because dlg is set to null
                                       // right after and that null is what stops the action from
                                       // running twice.
                                       dlg = null;
                                       if (Zone != null)
                                       {
                                           // Retry restarts the zone. If the lobby is still
                                           // offline the dialog is shown again; otherwise the
                                           // lobby is refreshed and all game windows reconnect.
                                           if (result == PDialogResult.Retry)
                                           {
                                               Zone.ReStart();
                                               GameLobby lobby = ServiceLocator.Get<GameLobby>();

                                               if (!lobby.IsConnected)
                                               {
                                                   Application.Current.MainWindow.Activate();
                                                   m_ReconnectionPausedDialog = null;
                                                   // Give user some time to get back online if they are connecting
                                                   ShowDialogReconnectingPaused();
                                                   return;
                                               }
                                               else
                                               {
                                                   // refresh lobby
                                                   lobby.RefreshConnectedGames();
                                                   m_ReconnectionPausedDialog = null;
                                                   // Since the zone has been restarted, close out of other game views
                                                   // and load the new one
                                                   PokerApplicationCommands.ReconnectAllGameWindows.Execute(this, null);
                                               }
                                           }
                                           else if (result == PDialogResult.Cancel)
                                           {
                                               // Cancel closes the zone. OK, and the None result
                                               // used by CloseConnectionDialogs and
                                               // ReconnectAndCloseDialog, leave the zone alone.
                                               Zone.Close("User cancel retry connection");
                                           }
                                       }

                                       // Runs for every path except the offline retry, which has
                                       // already stored a new dialog.
                                       m_ReconnectionPausedDialog = null;
                                   });
        }

        /// <summary>
        /// Dismisses the paused dialog with None, so its close action restarts nothing, and then
        /// restarts the zone here.
        /// </summary>
        internal void ReconnectAndCloseDialog()
        {
            if (m_ReconnectionPausedDialog != null)
            {
                // Nothing happens when the dialog reports that it cannot close.
                if (m_ReconnectionPausedDialog.CanClose())
                {
                    m_ReconnectionPausedDialog.Close(PDialogResult.None);
                    Zone.ReStart();
                }
            }
        }

        /// <summary>
        /// The close results are chosen so the close actions take no zone action: None in the
        /// paused dialog and Cancel in the interrupted one.
        /// </summary>
        internal void CloseConnectionDialogs()
        {
            if (m_ReconnectionPausedDialog != null)
            {
                m_ReconnectionPausedDialog.Close(PDialogResult.None);
            }

            if (m_ReconnectionInterruptedDialog != null)
            {
                m_ReconnectionInterruptedDialog.Close(PDialogResult.Cancel);
            }
        }

        /// <summary>
        /// Compares before moving, so the subclass hook runs only on a real transition; MoveToState
        /// is called either way.
        /// </summary>
        private void SetViewState(GameViewState state)
        {
            bool stateChanged = !m_ViewState.CheckState(state);

            m_ViewState.MoveToState(state);
            if (stateChanged)
            {
                OnGameViewStateChanged(this);
            }
        }

        /// <summary>
        /// Subclass hook, called only from SetViewState when the state actually changes.
        /// </summary>
        protected virtual void OnGameViewStateChanged(BaseView view)
        {

        }
        #endregion
        /// <summary>
        /// Set view container.
        /// </summary>
        /// <param name="container">container.</param>
        public virtual void SetViewContainer(GameViewContainer container)
        {
            // UpdateState runs again because the connecting dialog needs a container; a waiting
            // state reached before this call gets its dialog now.
            m_ViewContainer = container;
            UpdateState();
        }

        /// <summary>
        /// Called when view container changed.
        /// </summary>
        protected virtual void OnViewContainerChanged()
        {
        }

        /// <summary>
        /// Gets the service.
        /// </summary>
        /// <typeparam name="T">service type</typeparam>
        /// <returns>service instance</returns>
        public T GetService<T>() where T : class
        {
            // With no container set there is no service, and callers fall back to the defaults.
            return m_ViewContainer == null ? null : ((IView)m_ViewContainer).GetService<T>();
        }

        /// <summary>
        /// The view itself is the control that gets hosted.
        /// </summary>
        public virtual object Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Explicit interface members that expose the control's own minimum size.
        /// </summary>
        double IGameView.MinWidth
        {
            get { return this.MinWidth; }
        }

        double IGameView.MinHeight
        {
            get { return this.MinHeight; }
        }

        /// <summary>
        /// Null when no context is attached, as in design mode or after CloseGameView.
        /// </summary>
        public ThemeContext ThemeContext
        {
            get
            {
                return ThemeAttachment.GetContext(this);
            }
        }

        /// <summary>
        /// Passes an exception raised by this view to the view container's handler.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>true if the exception was handled; otherwise false.</returns>
        protected virtual bool DefaultExceptionHandler(Exception ex)
        {
            // With no container the exception is reported as unhandled.
            if (ViewContainer == null)
            {
                return false;
            }

            return ViewContainer.DefaultViewExceptionHandler(this, ex);
        }

        /// <summary>
        /// Progress source for the connecting dialog; its text follows the view state and its
        /// Cancel closes the zone.
        /// </summary>
        private class ConnectionProgress : TORRILOR.Threading.SimpleProgress
        {
            public ConnectionProgress( BaseView view)
            {
                // Debug builds assert on a null view. In release builds the constructor then fails
                // at the subscription below, because m_View is used without a check.
                DebugUtil.AssertNotNull(view);

                m_View = view;
                m_View.GameViewStateChanged += OnView_GameViewStateChanged;

                if (view != null && view.Zone != null && view.Zone.GameController != null && view.Zone.GameController.SessionState != null)
                {
                    // Removing before adding means the handler is attached to this session state
                    // at most once.
                    view.Zone.GameController.SessionState.PropertyChanged -= OnSessionState_PropertyChanged;
                    view.Zone.GameController.SessionState.PropertyChanged += OnSessionState_PropertyChanged;
                }

                // Fills in the text immediately, so the dialog does not start out blank.
                UpdateProgressInformation();

                // Cancel stays available until the user uses it once.
                CanCancel = true;
            }

            [UISynchronizationRequired]
            private void OnSessionState_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                UpdateProgressInformation();
            }

            [UISynchronizationRequired]
            private void OnView_GameViewStateChanged(object sender, EventArgs e)
            {
                UpdateProgressInformation();
            }

            /// <summary>
            /// Used both for the first text and for every later view-state or session change.
            /// </summary>
            private void UpdateProgressInformation()
            {
                if (m_View == null)
                {
                    ProgressInformation = "";
                    return;
                }
                // Example: view state Connecting produces its translated enum name followed by
                // "... ".
                ProgressInformation = Translator.TranslateEnum<GameViewState>(m_View.GameViewState) + "... "; 
            }

            /// <summary>
            /// Cancel is disabled first, so a second request is refused while the close is pending.
            /// </summary>
            public override void Cancel()
            {
                CanCancel = false;
                if (m_View.Zone == null)
                {
                    return;
                }

                // The zone is closed on a task manager work item, not in the caller. The zone is
                // passed as the work item's state, so the close targets the zone that was current
                // when Cancel ran.
                ServiceLocator.Get<TaskManager>().QueueWorkItem(
                    delegate(object state)
                    {
                        ((Zone)state).Close("connect cancelled");
                    },
                    m_View.Zone);
            }

            /// <summary>
            /// Kept for the object's whole life; the handlers added in the constructor are never
            /// removed here.
            /// </summary>
            private BaseView m_View;
        }
    }
}
