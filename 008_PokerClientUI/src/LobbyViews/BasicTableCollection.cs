using System;
using System.Collections.Generic;

using TORRILOR.Common;
using TORRILOR.Skinning;

using CommonUI.Util;

using PokerClient.EventsPokerCore;
using PokerClient.Models;
using PokerClient.Models.Lobby;
using PokerClient.PokerCoreServices;
using PokerClient.UI.Warnings;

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
