/*
 * Empty common base type for the login dialog contents, derived from DialogContentBase.
 */
using System.Windows;
using System.Windows.Controls;
using TORRILOR;
using TORRILOR.Web;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.View;
using CommonUI.Dialogs;
using CommonUI.Dialogs.Content;
using CommonUI.Util;
using TORRILOR.Game.Common;
using TORRILOR.Skinning;

namespace PokerClient.UI.Dialogs.Content
{
   public class UserLoginContent : DialogContentBase
   {
      public UserLoginContent()
      {
      }
   }
}
