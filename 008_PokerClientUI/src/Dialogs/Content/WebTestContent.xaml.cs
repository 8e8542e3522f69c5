/*
 * Dialog content whose constructor only loads its XAML. When the method name contains
 * "GameStarted", LobbyEvents reads a game id and a cashier from args and, in debug builds, asserts
 * that the cashier equals the current user's login ID. It swallows any exception and returns 0 on
 * every path. The Loaded handler is empty.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Util;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Interaction logic for WebTestContent.xaml
    /// </summary>
    public partial class WebTestContent : DialogContentBase
    {
        public WebTestContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// args needs at least two items. With fewer, the index exception is absorbed by the empty
        /// catch and the result is still 0.
        /// </summary>
        private int LobbyEvents(string method, string[] args)
        {
            try
            {
                if (method.Contains("GameStarted"))
                {
                    string gameId = args[0];
                    string cashier = args[1];
                    // Debug.Assert is compiled only into builds that define DEBUG.
                    System.Diagnostics.Debug.Assert(cashier == TORRILOR.Service.BaseTORRILORService<TORRILOR.Lobby.GameLobby>.FromService.User.LoginID);

                } // if .. GameStarted
            }
            catch (System.Exception)
            {
            }

            return 0;
        } // LobbyEvents(..)

        private void DialogContentBase_Loaded(object sender, RoutedEventArgs e)
        {
        }
    } // class WebTestContent 
} // namespace PokerClient.UI.Dialogs.Content
