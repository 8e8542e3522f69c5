/*
 * A view that hosts game views: it adds, removes and lists them, tracks the active one, and raises
 * an event on close.
 */
using System;
using System.Collections.Generic;

namespace TORRILOR.View
{
  public interface GameViewContainer : IView
  {
    event GameViewContainerEvent GameViewContainerClosedEvent;

    // changes the view container and tells the view to show up
    void AddChildView( IGameView view );
    void RemoveChildView( IGameView view );
    IGameView ActiveView { get; }
    /// <summary>
    /// This is an enumerator, not an enumerable, so foreach cannot use it directly.
    /// </summary>
    IEnumerator<IGameView> ChildViews { get; }

    void Show( GameViewShowMode showMode );
    void BringViewToTop( IGameView view );

    bool DefaultViewExceptionHandler( IGameView view, Exception exception );
  }


  public delegate void GameViewContainerEvent( GameViewContainer source );
}
