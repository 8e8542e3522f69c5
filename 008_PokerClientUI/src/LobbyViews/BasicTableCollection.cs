using System;
using System.Collections.Generic;

using TORRILOR.Skinning;

using CommonUI.Util;


namespace PokerClient.UI.LobbyViews
{
  /// <summary>
  /// Custom Serializaable collection for Basic Table, requires a custom collection like this in order to be Serializable
  /// </summary>
  [Serializable]
  public class BasicTableCollection : List<BasicTable>
  {
  }
}
