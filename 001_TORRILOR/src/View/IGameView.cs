using System;
using TORRILOR.Net;
using TORRILOR.Model;
using TORRILOR.Skinning.Theme;

namespace TORRILOR.View
{
  /// <summary>
  /// Which menu a game view shows.
  /// </summary>
  public enum MenuMode
  {
    Normal,
    Customized,
    None,
    Hidden,
    Secondary
  }

  /// <summary>
  /// A single game view hosted in a container.
  /// </summary>
  public interface IGameView : IView
  {
    event EventHandler<EventArgs> GameViewClosedEvent;
    event EventHandler<EventArgs> ActionRequiredChanged;
    event EventHandler<EventArgs> GameViewStateChanged;

    GameBase Game { get; }
    Zone Zone { get; set;}
    GameViewContainer ViewContainer { get; }

    GameViewState GameViewState { get; }
    SessionStateInfo SessionState { get; }
    GameViewSize ViewSize { get; set; }

    bool ActionRequired { get; }
    /// <summary>
    /// Primary views matter to ZoneCloseMode.PrimaryViewClose.
    /// </summary>
    bool IsPrimaryView { get; }

    ThemeContext ThemeContext { get; }
    /// <summary>
    /// Called with the previous and new theme context when the theme changes.
    /// </summary>
    void RefreshThemeBinding( ThemeContext oldValue, ThemeContext newValue );

    object Control { get; }

    MenuMode MenuMode { get; }
    GameViewResizeMode ResizeMode { get; }
    bool CanResize { get; }

    /// <summary>
    /// Minimum window size for the view.
    /// </summary>
    double MinWidth { get;}
    double MinHeight { get;}


    bool CanCloseGameView();
    void SetViewContainer( GameViewContainer container );

    #region Presentation Methods
    /// <summary>
    /// If the Zone for the current view is not activated then
    /// the Game View will be brought to the top
    /// </summary>
    void BringToTop();

    /// <summary>
    /// Close the Navigation's visible State of a game view
    /// </summary>
    void CloseGameView();

    /// <summary>
    /// Open the Navigation's visible State of a game view
    /// </summary>
    void ShowGameView();

    /// <summary>
    /// Try to close the Game View
    /// At first check wheather the CanCloseGameView function Pass the Result or Not
    /// if yes then close the Game View;
    /// </summary>
    bool TryCloseGameView();
    #endregion

  }
}
