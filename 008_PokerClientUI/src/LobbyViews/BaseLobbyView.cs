/*
 * Abstract lobby view base holding the view type, login requirement, parent game and right-panel
 * flag, with a PrepareForDisplay hook that does nothing unless a subclass overrides it.
 */
using System;

using TORRILOR.Skinning;

using PokerClient.UI.LobbyViews;

namespace PokerClient.UI.LobbyViews
{
  [Serializable]
  public abstract class BaseLobbyView : ILobbyView
  {
    protected BaseLobbyView()
    {
      RequiresLogin = false;
    }

    #region ILobbyView Members

    public LobbyViewType Type { get; protected set; }

    public bool RequiresLogin { get; protected set; }

    public string ParentGame { get; set; }

    /// <summary>
    /// Excluded from serialization, so a deserialized view reads ShowRightPanel as false until a
    /// subclass sets it again.
    /// </summary>
    [NonSerialized]
    private bool _showRightPanel;

    public bool ShowRightPanel
    {
      get { return _showRightPanel; }
      protected set { _showRightPanel = value; }
    }

    #endregion ILobbyView Members

    #region ILobbyView Members

    public virtual void PrepareForDisplay()
    {
      // Default implementation does nothing
    }

    #endregion ILobbyView Members
  }
}
