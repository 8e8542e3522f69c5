/*
 * Runs the chat panel of a poker table tab. Pressing Return sends the input text to the table as a
 * player chat command, but only if the user has a nickname and chat is enabled at the table;
 * otherwise a green notice is written to the chat box instead. Tournament notifications marked for
 * the chat window are written in black, with newlines flattened, and carry a tournament lobby link
 * when one is given.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Media;
using System.Windows.Media;
using TORRILOR;
using TORRILOR.Game;
using TORRILOR.Game.Poker;
using TORRILOR.Lobby;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Util.Patterns;

namespace PokerClient.UI.GameTabs
{
	/// <summary>
	/// Interaction logic for ChatTab.xaml
	/// </summary>
	public partial class ChatTab : BaseGameTab
	{
		public ChatTab()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Resolved from the service locator on every access, not cached.
		/// </summary>
		private GameLobby Lobby
		{
			get
			{
				return ServiceLocator.Get<GameLobby>();
			}

		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
		}

		private void ChatGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				this.PlayerChatSend();
			}
		}

		private void ChatOptions_Click(object sender, RoutedEventArgs e)
		{
			this.rtbChat.ShowContextMenu();
		}

		private void PlayerChatSend()
		{
			if (!string.IsNullOrEmpty(ChatInputTextBox.Text)) // if valid input they sent
			{
				if (string.IsNullOrEmpty(this.Lobby.User.NickName))
				{
					rtbChat.OutputChat(string.Format(Translator.Translate(TranslationId.MustSelectNickname)), System.Windows.Media.Brushes.Green);
					return;
				}

				if (this.Table.IsChatDisabled)
				{
					rtbChat.OutputChat(string.Format(Translator.Translate(TranslationId.ChatHasBeenDiabledAtTableMsg)), System.Windows.Media.Brushes.Green);
					return;
				}

				// The box is cleared only after a send, so text typed while the table is
				// uninitialized stays for a retry.
				if (this.Table.IsInitialized)//Prevent exception on reconect. Table might be null and ExecuteGameCommand will fail
				{
					this.Table.ExecuteGameCommand(new Poker_PlayerChatCmd(ChatInputTextBox.Text));
					ChatInputTextBox.Clear();
				}
			}
		}

		internal void DisplayTournamentBlast(NotificationItem newNotificationItem)
		{
			if ((newNotificationItem == null) || (!newNotificationItem.ChatWindow))
				return;

			// Both strings are lowercased so the Contains check below ignores case.
			string fbTournament = Translator.Translate(TranslationId.PokerArenaTournament).ToLower();
			string notText = newNotificationItem.Text.ToLower();
			// When the Facebook feature is on, ID 7 notifications naming the translated arena
			// tournament are skipped here.
			if ((BaseTORRILORService<GameLobby>.FromService.IsFeatureSupportedForSite(FeatureCode.Facebook)) && (newNotificationItem.ID == 7) && (notText.Contains(fbTournament)))
				return; //disable; use the facebook tab for facebook-specific notifs

			string cleanText = newNotificationItem.Text.Replace(Environment.NewLine, " ");
			// A link is attached only when the tournament ID is nonzero and the link flag is set.
			if ((newNotificationItem.TournamentID != 0) && (newNotificationItem.TournamentLink))//it has a link cmd; be it quick or tlobby one
			{
				rtbChat.OutputChat(cleanText, Brushes.Black, true, null, PokerApplicationCommands.OpenTournamentLobby, newNotificationItem.TournamentID);
			}
			else
			{
				rtbChat.OutputChat(cleanText, Brushes.Black, true);
			}
		}
	}
}
