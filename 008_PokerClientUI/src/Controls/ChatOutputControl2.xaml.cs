/*
 * Turns a poker table's player chat, dealer notices and hand starts into lines of a WPF chat log.
 * The table arrives through a binding from the GameView's Zone, and SetTable moves the event
 * subscriptions to it. The handlers filter each event by the user's chat options and format it
 * with translated text. Every message then goes through OutputChat, which builds a TextBlock,
 * replaces card-symbol markers with suit icons, keeps ChatLines at about 500 lines and can scroll
 * to the newest line. The chat options are read from and written to a PokerGameOptions profile
 * fetched from the service locator on each access. The table's IsChatDisabled flag is state shared
 * by the ResumeGame, AutoDoSitOut and hand-start handling.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Linq;

using TORRILOR;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.View;
using CommonUI.Controls;
using TORRILOR.Game.Poker.Headers;
using PokerClient.UI.GameViews;

namespace PokerClient.UI.Controls
{
    /// <summary>
    /// Interaction logic for ChatOutputControl2.xaml
    /// </summary>
    public partial class ChatOutputControl2 : UserControl, INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// The static constructor runs LoadCardIcons once for the type, so the shared suit brush
        /// arrays are filled before any instance renders a card.
        /// </summary>
        static ChatOutputControl2()
        {
            LoadCardIcons();
        }

        /// <summary>
        /// Initializes a new instance of the ChatOutputControl2 class.
        /// </summary>
        public ChatOutputControl2()
        {
            // ChatLines is created before InitializeComponent. Its setter raises no change
            // notification, so it has to exist before anything reads it. Every line that
            // OutputChat builds is appended here.
            this.ChatLines = new ObservableCollectionAdv<UIElement>();

            // The Loaded handler applies word wrap and copies the stored chat options into the
            // properties, and only outside the designer.
            this.Loaded += new RoutedEventHandler(OnLoaded);

            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Subscribers are kept in the m_PropertyChanged WeakEvent instead of a delegate field. The
        /// option setters raise through it, passing their own property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.m_PropertyChanged.Add(value); }
            remove { this.m_PropertyChanged.Remove(value); }
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// EnableAutoScroll defaults to true. OutputChat reads it after each append to decide
        /// whether to move the list box to the newest item.
        /// </summary>
        public static DependencyProperty EnableAutoScrollProperty = DependencyProperty.Register("EnableAutoScroll", typeof(bool), typeof(ChatOutputControl2), new FrameworkPropertyMetadata(true, OnEnableAutoScrollChanged));
        /// <summary>
        /// EnableWordWrap defaults to true. OutputChat reads it when it creates each TextBlock, so
        /// a change affects only lines written afterwards. Earlier lines keep the wrapping they
        /// were created with.
        /// </summary>
        public static DependencyProperty EnableWordWrapProperty = DependencyProperty.Register("EnableWordWrap", typeof(bool), typeof(ChatOutputControl2), new FrameworkPropertyMetadata(true, OnEnableWordWrapChanged));
        /// <summary>
        /// Setting GameView (re)creates, in OnGameViewChanged, a one-way binding from GameView.Zone
        /// to Table. That binding is how Table gets a value, because the Table setter is private.
        /// </summary>
        public static DependencyProperty GameViewProperty = DependencyProperty.Register("GameView", typeof(IGameView), typeof(ChatOutputControl2), new FrameworkPropertyMetadata(null, OnGameViewChanged));
        /// <summary>
        /// A change of Table goes to SetTable, which moves the player-chat, dealer-chat and
        /// hand-start subscriptions from the old table to the new one.
        /// </summary>
        public static DependencyProperty TableProperty = DependencyProperty.Register("Table", typeof(PokerTableZone), typeof(ChatOutputControl2), new FrameworkPropertyMetadata(null, OnTableChanged));

        #endregion

        #region Properties

        /// <summary>
        /// Holds the finished chat lines as TextBlocks, oldest first. OutputChat appends to it and
        /// trims it once it passes MAXCHATLINES, and the clear handler empties it.
        /// </summary>
        public ObservableCollectionAdv<UIElement> ChatLines { get; set; }

        /// <summary>
        /// The value is stored in the PokerGameOptions profile, not in a field.
        /// OnReceivedDealerChat compares it with the level from GetChatMode, and the hand-start
        /// handler prints nothing while it is Silent.
        /// </summary>
        public DealerChatMode DealerChatModeOption
        {
            get { return this.GameOptions.DealerChatMode; }
            set
            {
                // The change notification goes out only when the setter sees a value that differs
                // from the stored one. Writing an equal value back does nothing.
                if (this.GameOptions.DealerChatMode != value)
                {
                    this.GameOptions.DealerChatMode = value;
                    this.m_PropertyChanged.Raise(this, new PropertyChangedEventArgs("DealerChatModeOption"));
                }
            }
        }

        public bool EnableAutoScroll
        {
            get { return (bool)GetValue(EnableAutoScrollProperty); }
            set { SetValue(EnableAutoScrollProperty, value); }
        }

        /// <summary>
        /// Decides whether OBS-type player chat is shown. Like the other Enable*Chat flags, its
        /// value lives in the options profile.
        /// </summary>
        public bool EnableObserverChat
        {
            get { return this.GameOptions.EnableObserverChat; }
            set
            {
                if (this.GameOptions.EnableObserverChat != value)
                {
                    this.GameOptions.EnableObserverChat = value;
                    this.m_PropertyChanged.Raise(this, new PropertyChangedEventArgs("EnableObserverChat"));
                }
            }
        }

        /// <summary>
        /// Gates PLR-type player chat in OnReceivedPlayerChat. Staff and team chat do not check
        /// this flag.
        /// </summary>
        public bool EnablePlayerChat
        {
            get { return this.GameOptions.EnablePlayerChat; }
            set
            {
                if (this.GameOptions.EnablePlayerChat != value)
                {
                    this.GameOptions.EnablePlayerChat = value;
                    this.m_PropertyChanged.Raise(this, new PropertyChangedEventArgs("EnablePlayerChat"));
                }
            }
        }

        /// <summary>
        /// Most tournament dealer notices check this flag together with Table.IsTournament.
        /// ForfeitTournament checks only this flag.
        /// </summary>
        public bool EnableTournamentChat
        {
            get { return this.GameOptions.EnableTournamentChat; }
            set
            {
                if (this.GameOptions.EnableTournamentChat != value)
                {
                    this.GameOptions.EnableTournamentChat = value;
                    this.m_PropertyChanged.Raise(this, new PropertyChangedEventArgs("EnableTournamentChat"));
                }
            }
        }

        public bool EnableWordWrap
        {
            get { return (bool)GetValue(EnableWordWrapProperty); }
            set { SetValue(EnableWordWrapProperty, value); }
        }

        public IGameView GameView
        {
            get { return (IGameView)GetValue(GameViewProperty); }
            set { SetValue(GameViewProperty, value); }
        }

        /// <summary>
        /// The private setter means callers cannot assign a table. The value comes from GameView
        /// through the binding set up in OnGameViewChanged.
        /// </summary>
        public PokerTableZone Table
        {
            get { return (PokerTableZone)GetValue(TableProperty); }
            private set { SetValue(TableProperty, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Every overload funnels into the six-argument OutputChat. The plain ones pass a
        /// one-element array holding an empty string, so the line still gets one empty card span
        /// after its text.
        /// </summary>
        public void OutputChat(string message)
        {
            OutputChat(message, null, false, new string[] { string.Empty }, null, null);
        }

        public void OutputChat(string message, Brush color)
        {
            OutputChat(message, color, false, new string[] { string.Empty }, null, null);
        }

        /// <summary>
        /// cardSymbols becomes the only card string. With no marker in message, the cards are
        /// appended after the text; with one marker, they appear where the marker was.
        /// </summary>
        public void OutputChat(string message, string cardSymbols)
        {
            OutputChat(message, null, false, new string[] { cardSymbols }, null, null);
        }

        public void OutputChat(string message, Brush color, bool bold)
        {
            OutputChat(message, color, bold, new string[] { string.Empty }, null, null);
        }

        public void OutputChat(string message, Brush color, bool bold, string cardSymbols)
        {
            OutputChat(message, color, bold, new string[] { cardSymbols }, null, null);
        }

        public void OutputChat(string message, Brush color, bool bold, string[] cardSymbols)
        {
            OutputChat(message, color, bold, cardSymbols, null, null);
        }
        
        /// <summary>
        /// Builds one TextBlock from message by cutting it at each CARDSYMBOLS marker. Text before
        /// a marker becomes a Span, and the text after the last marker becomes a Run. After each
        /// piece, the next unused entry of cardSymbols, if any, is rendered by OutputCardSymbols.
        /// Example: "abc^card_symbols^def" with {"Ah Kd"} gives Span "abc", the card span for Ah
        /// and Kd, then Run "def".
        /// </summary>
        public void OutputChat(string message, Brush color, bool bold, string[] cardSymbols, ICommand linkCommand, object linkCommandParameter)
        {
            // A null ChatLines or an empty message writes nothing at all, not even an empty line.
            if (this.ChatLines == null || string.IsNullOrEmpty(message))
            {
                return;
            }

            // Wrapping is fixed here from EnableWordWrap when the line is created, and is never
            // updated later.
            var line = new TextBlock {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                TextAlignment = TextAlignment.Left,
                TextWrapping = (this.EnableWordWrap ? TextWrapping.Wrap : TextWrapping.NoWrap)
            };

            // iCardSymbols indexes the next unused entry of cardSymbols. iCardSymbols2 is the
            // position of the next marker in what remains of message, or -1 once none is left.
            int iCardSymbols = 0;
            int iCardSymbols2;
            do
            {
                // Each pass searches the shortened remainder, so N markers give N+1 passes and use
                // at most N+1 card strings. Surplus entries in cardSymbols are ignored, and
                // markers without a matching entry only split the text.
                iCardSymbols2 = message.IndexOf(ChatOutputControl2.CARDSYMBOLS);
                if (iCardSymbols2 > -1)
                {
                    // Text before a marker gets the bold and colour settings but never link
                    // styling. Only the final piece of the message can become a link.
                    var line2 = new Span();
                    if (bold)
                    {
                        line2.FontWeight = FontWeights.Bold;
                    }
                    if (color != null)
                    {
                        line2.Foreground = color;
                    }
                    // Substring(0, index) takes the text up to the marker. At index 0 it adds an
                    // empty string, as with a message that starts with a marker.
                    line2.Inlines.Add(message.Substring(0, iCardSymbols2));
                    line.Inlines.Add(line2);
                }
                else
                {
                    Run line2;
                    if (linkCommand != null)
                    {
                        // A link line shows the translated ClickForDetails prefix and then the
                        // message, underlined in red with a hand cursor. The colour argument is
                        // not applied here. The click handler and a CommandHolder are attached to
                        // the whole TextBlock, so a click anywhere on the line runs the command.
                        line2 = new Run(string.Format("{0}: {1}", new TranslatedText(TranslationId.ClickForDetails), message));
                        line2.TextDecorations = TextDecorations.Underline;
                        line2.Cursor = Cursors.Hand;
                        line2.Foreground = Brushes.Red;
                        line.MouseLeftButtonDown += new MouseButtonEventHandler(link_MouseLeftButtonDown);
                        line.Tag = new CommandHolder(linkCommand, linkCommandParameter);
                        line.Cursor = Cursors.Hand;
                    }
                    else
                    {
                        // A plain final piece keeps the caller's colour, or the inherited one when
                        // color is null.
                        line2 = new Run(message);
                        if (color != null)
                        {
                            line2.Foreground = color;
                        }
                    }

                    if (bold)
                    {
                        line2.FontWeight = FontWeights.Bold;
                    }
                    line.Inlines.Add(line2);
                }
                // This runs after both branches, so the final piece also gets a card string when
                // one is left. Player public-card chat relies on this: its marker, text, marker,
                // text layout with {"s","s"} puts a spade icon after the first two pieces and none
                // after the last.
                if (cardSymbols != null && cardSymbols.Length > iCardSymbols)
                {
                    // Always add cards as a special chat line
                    line.Inlines.Add(OutputCardSymbols(cardSymbols[iCardSymbols++], 0));
                }

                // With the marker at 3 in "abc^card_symbols^def" (length 20), 3+14=17 <= 20, so
                // message becomes "def". When no marker was found, -1+14=13 is tested instead, but
                // the loop ends anyway because iCardSymbols2 is -1.
                if ((iCardSymbols2 + ChatOutputControl2.CARDSYMBOLS.Length) <= message.Length)
                {
                    message = message.Substring(iCardSymbols2 + ChatOutputControl2.CARDSYMBOLS.Length);
                }
            }
            while (iCardSymbols2 > -1);

            // Finally add whole line
            this.ChatLines.Add(line);

            // Example: adding the 501st line removes the 15 oldest and leaves 486. Trimming
            // happens again only when the count next goes past 500.
            if (this.ChatLines.Count > ChatOutputControl2.MAXCHATLINES)
            {
                // Remove few at once for speed
                for (int i = 0; (i < ChatOutputControl2.REMOVECHATLINES) && (this.ChatLines.Count > 0); i++)
                {
                    // Removing at index 0 drops the oldest lines first. The Count test in the loop
                    // condition stops it on an empty list.
                    this.ChatLines.RemoveAt(0);
                }
            }

            // Do we want to scroll chat window on arrival of new text?
            if (EnableAutoScroll && m_ListBox.Items.Count > 0)
            {
                // Makes the last item of the list box current and brings it into view, so the
                // newest line stays visible.
                object newestItem = m_ListBox.Items[m_ListBox.Items.Count - 1];
                m_ListBox.Items.MoveCurrentTo(newestItem);
                m_ListBox.ScrollIntoView(newestItem);
            }
        }

        /// <summary>
        /// Opens the control's own context menu at the mouse position. Nothing happens when no
        /// ContextMenu is set.
        /// </summary>
        public void ShowContextMenu()
        {
            if (this.ContextMenu != null)
            {
                this.ContextMenu.PlacementTarget = this;
                this.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
                this.ContextMenu.IsOpen = true;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A linear scan that returns the index of the first occurrence of character in builder, or
        /// -1 if there is none. Example: "ab,c" with ',' returns 2.
        /// </summary>
        private static int FindIndex(StringBuilder builder, char character)
        {
            for (int i = 0; i < builder.Length; i++)
            {
                if (builder[i] == character)
                    return i;
            }

            return -1;
        }

        #region Event Handling

        /// <summary>
        /// Copies each stored option back through its property when the menu opens. A setter raises
        /// PropertyChanged only when the value it sees differs from the stored one.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            this.DealerChatModeOption = this.GameOptions.DealerChatMode;
            this.EnableTournamentChat = this.GameOptions.EnableTournamentChat;
            this.EnablePlayerChat = this.GameOptions.EnablePlayerChat;
            this.EnableObserverChat = this.GameOptions.EnableObserverChat;
        }

        /// <summary>
        /// Gives the least DealerChatMode that shows a dealer chat type. The listed types need only
        /// Summary; every other type, such as PlayerCalls, PlayerPosts or PlayerChecks, needs
        /// Everything. OnReceivedDealerChat shows a notice when the current mode is greater than or
        /// equal to this level, so the result depends on the numeric order of the enum.
        /// </summary>
        private DealerChatMode GetChatMode(DealerChatType chatType)
        {
            switch (chatType)
            {
                case DealerChatType.PlayerAway:
                case DealerChatType.HandPlayerWinsNoShow:
                case DealerChatType.DealerRefreezeTable:
                case DealerChatType.TableWillFormSoon:
                case DealerChatType.TournamentTableFormed:
                case DealerChatType.DealerNotifyToBalanceTable:
                case DealerChatType.DealerBalanceTable:
                case DealerChatType.PlayerFinishes:
                case DealerChatType.DealerSatelliteTournamentWinner:
                case DealerChatType.HandPlayerWins:
                case DealerChatType.HandPlayerWinsSausage:
                case DealerChatType.FormTournamentTable:
                case DealerChatType.DealerOutOfTime:
                case DealerChatType.DealerBreakFtTable:
                case DealerChatType.DealerRefreezeTableChange:
                case DealerChatType.DealerAutoReload:
                case DealerChatType.ForfeitTournament:
                case DealerChatType.TournamentTableWillFormSoon:
                case DealerChatType.DealerBreakTable:
                case DealerChatType.AutoDoSitOut:
                case DealerChatType.ResumeGame:
                case DealerChatType.OpenTable:
                case DealerChatType.ClosedTable:
                case DealerChatType.TournamentTableWillFormSoonlyBlinds:
                case DealerChatType.PlayerBets:
                case DealerChatType.PlayerFolds:
                case DealerChatType.PlayerAllIn:
                case DealerChatType.PlayerShows:
                    return DealerChatMode.Summary;
                default:
                    return DealerChatMode.Everything;
            }
        }

        /// <summary>
        /// Sizes both brush arrays by the number of Suit values and fills only the first four slots
        /// from the asset lists; any further slot stays null. OutputCardSymbols indexes these
        /// arrays by (int)suit, so the asset order has to follow Suit's numbering.
        /// </summary>
        private static void LoadCardIcons()
        {
            s_CardBrushes = new CommonUI.Controls.SkinBrushWrapper[Enum.GetValues(typeof(Suit)).Length];
            s_FourColorCardBrushes = new CommonUI.Controls.SkinBrushWrapper[Enum.GetValues(typeof(Suit)).Length];
            for (int i = 0; i < ChatOutputControl2.s_CardAssets.Length; i++)
            {
                s_CardBrushes[i] = new CommonUI.Controls.SkinBrushWrapper();
                s_CardBrushes[i].AssetId = s_CardAssets[i];

                s_FourColorCardBrushes[i] = new CommonUI.Controls.SkinBrushWrapper();
                s_FourColorCardBrushes[i].AssetId = s_FourColorCardAssets[i];
            }
        }

        /// <summary>
        /// Accepts a Hyperlink or a TextBlock as sender and takes the CommandHolder from its Tag;
        /// OutputChat tags TextBlocks. Another sender type, a missing Tag or a Tag of another type
        /// ends without running anything.
        /// </summary>
        private void link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommandHolder holder;
            var hyperlink = sender as Hyperlink;
            if ((hyperlink == null) || (hyperlink.Tag == null))
            {
                var line2 = sender as TextBlock;
                if (line2 == null || line2.Tag == null)
                {
                    return;
                }
                holder = line2.Tag as CommandHolder;
            }
            else
            {
                holder = hyperlink.Tag as CommandHolder;
            }

            if (holder == null)
            {
                return;
            }

            // Execute is called directly with the parameter stored alongside the command.
            holder.Command.Execute(holder.CommandParameter);
        }

        /// <summary>
        /// Clear chat output.
        /// </summary>
        private void OnClearChat_Click(object sender, RoutedEventArgs e)
        {
            if (m_ChatInlines != null)
                m_ChatInlines.Clear();
            // The text buffer and the line counter are reset along with ChatLines, so a clear
            // starts all three from empty.
            m_ChatLines.Remove(0, m_ChatLines.Length);
            this.m_ChatLineCount = 0;
            this.ChatLines.Clear();
        }

        private static void OnEnableAutoScrollChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (((bool)e.NewValue) == true)
            {
                var chatControl = (ChatOutputControl2)d;
            }
        }

        /// <summary>
        /// Runs on every change of EnableWordWrap. Lines already in ChatLines keep the wrapping
        /// they were created with.
        /// </summary>
        private static void OnEnableWordWrapChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chatControl = (ChatOutputControl2)d;
            chatControl.UpdateWordWrap();
        }

        /// <summary>
        /// Runs whenever GameView changes. The binding's source is the control itself, with path
        /// GameView.Zone, passed through InstanceOfConverter and applied one way to TableProperty,
        /// which then raises OnTableChanged.
        /// </summary>
        private static void OnGameViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var binding = new Binding("GameView.Zone");
            binding.Source = d;
            binding.BindsDirectlyToSource = true;
            binding.Converter = ValueConverters.InstanceOfConverter;
            binding.Mode = BindingMode.OneWay;
            // SetBinding replaces any earlier binding on TableProperty, so repeated GameView
            // changes do not stack bindings.
            BindingOperations.SetBinding(d, ChatOutputControl2.TableProperty, binding).UpdateSource();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Inside the designer nothing is read from the options service, and wrapping is left
            // as it is.
            if (!DesignMode.IsDesignMode)
            {
                UpdateWordWrap();
                RestoreChatOptions();
            }
        }

        /// <summary>
        /// Handles dealer notices from the current table. A notice is ignored when Parameters is
        /// null or when its GetChatMode level is above the current mode; otherwise the switch
        /// formats it by type. Parameters are strings: amounts are parsed invariantly and formatted
        /// in the table's currency.
        /// </summary>
        private void OnReceivedDealerChat(object sender, PokerDealerChatArgs args)
        {
            // Check if chat mode is enabled
            if ((args.Parameters != null) && (this.GameOptions.DealerChatMode >= GetChatMode(args.ChatType)))
            {
                // Most cases read fields by index. The AssertIndex calls name the indices a case
                // uses, and a short array shows up as an exception that the catch below handles.
                var fields = args.Parameters;

                try
                {
                    // Output text depending on chat type (parameters may vary)
                    switch (args.ChatType)
                    {
                        // HandReturn prints its first field unchanged.
                        case DealerChatType.HandReturn:
                            OutputChat(fields[0]);
                            break;

                        case DealerChatType.PlayerCalls:
                            // These three insert the marker into the translated text and pass
                            // fields[0] as the card string, so OutputChat puts card icons where
                            // the marker lands.
                            OutputChat(string.Format(Translator.Translate(TranslationId.CallsChatNoArgs), ChatOutputControl2.CARDSYMBOLS), fields[0]);
                            break;

                        case DealerChatType.PlayerPosts:
                            OutputChat(string.Format(Translator.Translate(TranslationId.PostsChatNoArgs), ChatOutputControl2.CARDSYMBOLS), fields[0]);
                            break;

                        case DealerChatType.PlayerChecks:
                            OutputChat(string.Format(Translator.Translate(TranslationId.ChecksChatNoArgs), ChatOutputControl2.CARDSYMBOLS), fields[0]);
                            break;

                        case DealerChatType.DealerRefreezeTable:
                            OutputChat(Translator.Translate(TranslationId.DealerRefreezeTable));
                            break;

                        case DealerChatType.DealerRefreezeTableChange:
                            // Uses fields 1 and 2 as the two format arguments of the translated
                            // text; field 0 is not read.
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            OutputChat(string.Format(Translator.Translate(TranslationId.DealerRefreezeTableChange), fields[1], fields[2]));
                            break;

                        case DealerChatType.DealerRefreezeTableChangeFixlimitCouldNotBeCalculated:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(string.Format(Translator.Translate(TranslationId.DealerRefreezeTableChangeFixlimitCouldNotBeCalculated), fields[1]));
                            break;

                        case DealerChatType.DealerFreezeTable:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            // fields[2], for example "12.5", is parsed with the invariant culture
                            // whatever the user's locale, then formatted in the table's currency.
                            string freezeText = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.PlayerFreezeTable, fields[1], freezeText));
                            break;

                        case DealerChatType.DealerFrequentlyBagMoney:
                            // This notice is shown only at tournament tables while
                            // EnableTournamentChat is set; the early break leaves the switch
                            // without output. The other tournament cases follow the same pattern.
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            // Shown in green and bold, with fields 1 and 2 passed straight to the
                            // translation.
                            OutputChat(Translator.Translate(TranslationId.DealerFrequentlyBagMoney, fields[1], fields[2]), Brushes.Green, true);
                            break;

                        case DealerChatType.DealerBalanceTable:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            OutputChat(Translator.Translate(TranslationId.DealerBalanceTable), Brushes.Green);
                            break;

                        case DealerChatType.DealerNotifyToBalanceTable:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 0);
                            // fields[0] is a number of seconds. For example, "90" becomes a 1 min
                            // 30 s TimeSpan, which FormatUtil formats.
                            TimeSpan waitTime = TimeSpan.FromSeconds(ConvertUtil.ToIntInvariant(fields[0]));
                            OutputChat(Translator.Translate(TranslationId.DealerNotifyToBalanceTable, FormatUtil.FormatTimeSpan(waitTime)), Brushes.Green);
                            break;

                        // BringsInChat shares RaisesChat's text: fields[1] and the amount
                        // formatted from fields[2].
                        case DealerChatType.RaisesChat:
                        case DealerChatType.BringsInChat:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            string raiseToText = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.RaisesChat, fields[1], raiseToText));
                            break;

                        case DealerChatType.ShowsPublicCard:
                            DebugUtil.AssertIndex(fields, 1);
                            string cardText;
                            // With a third field the amount is formatted and included; otherwise
                            // the variant without an amount is used.
                            if (fields.Length > 2)
                            {
                                cardText = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                                OutputChat(Translator.Translate(TranslationId.ShowsPublicCard, fields[1], cardText));
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.ShowsPublicCardNone, fields[1]));
                            }
                            break;

                        case DealerChatType.DealerBreakTable:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            OutputChat(Translator.Translate(TranslationId.DealerBreakTable), Brushes.Green);
                            break;

                        case DealerChatType.DealerAnnounceNewStakeGlobal:
                            // Prints a fixed translated text and reads no field.
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_980));
                            break;

                        case DealerChatType.PlayerTimedOut:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(string.Format(Translator.Translate(TranslationId.PlayerTimedOut), fields[1]));
                            break;

                        case DealerChatType.DealerSatelliteTournamentWinner:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            // An unparsable fields[2] falls back to -1. "3" picks the
                            // congratulation text with fields 1 and 2, while "x" picks the generic
                            // NextRound text.
                            if (ConvertUtil.ToIntInvariant(fields[2], -1) > -1)
                            {
                                OutputChat(Translator.Translate(TranslationId.CongratulationAdvnaceToNextRound, fields[1], fields[2]), Brushes.Green, true);
                            }
                            else
                            {
                                OutputChat(new TranslatedText(TranslationId.NextRound).ToString(), Brushes.Green, true);
                            }
                            break;

                        case DealerChatType.DealerBreakTableTimeOut:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.DealerBreakTableTimeOut, fields[1]));
                            break;

                        case DealerChatType.DealerLeaveTableTimeOut:
                            DebugUtil.AssertIndex(fields, 1);
                            // When the site supports this feature code the notice is dropped;
                            // otherwise it is printed.
                            if (BaseTORRILORService<TORRILOR.Lobby.GameLobby>.FromService.IsFeatureSupportedForSite(TORRILOR.Lobby.FeatureCode.VALDARIA_4657))
                            {
                                break;
                            }

                            OutputChat(Translator.Translate(TranslationId.DealerLeaveTableTimeOut, fields[1]));
                            break;

                        case DealerChatType.FormTournamentTable:
                            if ((this.Table.IsTournament) && (this.EnableTournamentChat))
                            {
                                // The header is read as a TournamentHeader. Satellites get the
                                // two-minute text, and all other tournaments get the five-minute
                                // text.
                                TournamentHeader headerTournament = ((PokerGameHeader)this.Table.Game.Header) as TournamentHeader;
                                if (headerTournament.IsSatellite)
                                {
                                    OutputChat(Translator.Translate(TranslationId.GameWillStartInTwoMinute), Brushes.Green);
                                }
                                else
                                {
                                    OutputChat(Translator.Translate(TranslationId.GameWillStartInFiveMinute), Brushes.Green);
                                }
                            }
                            break;

                        case DealerChatType.TournamentTableWillFormSoon:
                            // Printed at any table type, with no check of EnableTournamentChat.
                            OutputChat(Translator.Translate(TranslationId.GameWillStartSoon), Brushes.Green);
                            break;

                        case DealerChatType.TournamentTableWillFormSoonlyBlinds:
                            if ((this.Table.IsTournament) && (this.EnableTournamentChat))
                            {
                                OutputChat(Translator.Translate(TranslationId.GameWillStartInFiveMinute), Brushes.Green);
                            }
                            break;

                        case DealerChatType.DealerContinueGame:
                            OutputChat(Translator.Translate(TranslationId.ContinueGame));
                            break;

                        case DealerChatType.PlayerBack:
                            DebugUtil.AssertIndex(fields, 1);
                            // At tournament tables the notice respects EnableTournamentChat and is
                            // green. At other tables it is always printed in the default colour.
                            if (this.Table.IsTournament)
                            {
                                if (!this.EnableTournamentChat)
                                {
                                    break;
                                }
                                OutputChat(Translator.Translate(TranslationId.TournamentPlayerBack, fields[1]), Brushes.Green);
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.PlayerBack, fields[1]));
                            }
                            break;

                        case DealerChatType.PlayerReturn:
                            DebugUtil.AssertIndex(fields, 1);
                            if (this.Table.IsTournament)
                            {
                                if (!this.EnableTournamentChat)
                                {
                                    break;
                                }
                                OutputChat(Translator.Translate(TranslationId.TournamentPlayerReturn, fields[1]), Brushes.Green);
                            }
                            else
                            {
                                // Unlike PlayerBack, the non-tournament text is filled with
                                // string.Format using fields[1].
                                OutputChat(string.Format(Translator.Translate(TranslationId.PlayerReturn), fields[1]));
                            }
                            break;

                        case DealerChatType.PlayerLeft:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerLeft, fields[1]));
                            break;

                        case DealerChatType.MakeForcedBet:
                            if ((this.Table.IsTournament) && (this.EnableTournamentChat))
                            {
                                DebugUtil.AssertIndex(fields, 0);
                                DebugUtil.AssertIndex(fields, 1);
                                DebugUtil.AssertIndex(fields, 2);
                                // fields[1] is passed twice, then fields[2] and fields[0],
                                // together with the table's display currency. The resulting Stake
                                // is formatted using the game header's Limit.
                                String stake = FormatUtil.FormatStake(new Stake(ConvertUtil.ToDecimalInvariant(fields[1]), ConvertUtil.ToDecimalInvariant(fields[1]), ConvertUtil.ToDecimalInvariant(fields[2]), ConvertUtil.ToDecimalInvariant(fields[0]), this.Table.DisplayCurrency), ((PokerGameHeader)this.Table.Game.Header).Limit);
                                OutputChat(Translator.Translate(TranslationId.BlindTimeUpdated, stake), Brushes.Green);
                            }
                            break;

                        case DealerChatType.TableWillFormSoon:
                            OutputChat(Translator.Translate(TranslationId.GameWillStartSoon));
                            break;

                        case DealerChatType.DealerOutOfTime:
                            if ((this.Table.IsTournament) && (this.EnableTournamentChat))
                            {
                                OutputChat(Translator.Translate(TranslationId.BlindsTimeIsOver), Brushes.Green);
                            }
                            break;

                        case DealerChatType.PlayerSitOut:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            // Uses fields[1] and the amount from fields[2], formatted in the
                            // table's currency, with no tournament check.
                            string blindAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.PlayerSitOut, fields[1], blindAmount));
                            break;

                        case DealerChatType.PlayerJoined:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerJoined, fields[1]));
                            break;

                        case DealerChatType.PlayerRebought:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerRebought, fields[1]));
                            break;

                        case DealerChatType.PlayerBought:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerBought, fields[1]));
                            break;

                        case DealerChatType.DealerDroppedPlayer:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            // The dropped-player and dropped-observer notices share one layout:
                            // fields[1] plus the currency-formatted amount from fields[2].
                            string amountDropPlayer = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.DealerDroppedPlayer, fields[1], amountDropPlayer));
                            break;

                        case DealerChatType.DealerDroppedObserver:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            string amountDropObserver = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.DealerDroppedObserver, fields[1], amountDropObserver));
                            break;

                        case DealerChatType.DealerAutoReload:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            string refillAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            // Same layout as the drop notices, but green.
                            OutputChat(Translator.Translate(TranslationId.DealerAutoReload, fields[1], refillAmount), Brushes.Green);
                            break;

                        case DealerChatType.OpenTable:
                            OutputChat(Translator.Translate(TranslationId.OpenTable), Brushes.Green);
                            break;

                        case DealerChatType.ClosedTable:
                            OutputChat(Translator.Translate(TranslationId.ClosedTable), Brushes.Green);
                            break;

                        case DealerChatType.PlayerBets:
                            // These actions print their translated text alone; fields are not
                            // read. The types still pass the Summary check in GetChatMode.
                            OutputChat(string.Format(Translator.Translate(TranslationId.BetsChatNoArgs)));
                            break;

                        case DealerChatType.PlayerAllIn:
                            OutputChat(string.Format(Translator.Translate(TranslationId.AllInChatNoArgs)));
                            break;

                        case DealerChatType.PlayerFolds:
                            OutputChat(string.Format(Translator.Translate(TranslationId.FoldsChatNoArgs)));
                            break;

                        case DealerChatType.PlayerShows:
                            // fields[0] is the card string that OutputChat places at the marker
                            // inside the ShowsChatNoArgs text.
                            OutputChat(string.Format(Translator.Translate(TranslationId.ShowsChatNoArgs), ChatOutputControl2.CARDSYMBOLS), fields[0]);
                            break;

                        case DealerChatType.TournamentTableFormed:
                            OutputChat(Translator.Translate(TranslationId.TournamentTableFormed));
                            break;

                        case DealerChatType.DealerBreakFtTable:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            // Tournament-only, green, and no field is read.
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_8225), Brushes.Green);
                            break;

                        case DealerChatType.DealerReload:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            string reloadAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            OutputChat(Translator.Translate(TranslationId.DealerReload, fields[1], reloadAmount));
                            break;

                        case DealerChatType.PlayerShowsHand:
                            DebugUtil.AssertIndex(fields, 1);
                            if (fields.Length > 2)
                            {
                                // fields[0] goes into the text, and fields[1] is the card string
                                // placed at the marker. Fields from index 2 on feed the hand
                                // description when there are more than two fields.
                                OutputChat(Translator.Translate(TranslationId.ShowsHand, fields[0], ChatOutputControl2.CARDSYMBOLS, HandInfo.ShowHandInfo(fields, 2)), fields[1]);
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.ShowsHandNoInfo, fields[0], ChatOutputControl2.CARDSYMBOLS), fields[1]);
                            }
                            break;

                        case DealerChatType.PlayerAway:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerAway, fields[1]));
                            break;

                        case DealerChatType.PlayerObserved:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.PlayerObserved, fields[1]));
                            break;

                        case DealerChatType.DealerFtSwitchTable:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_8198, fields[1]), Brushes.Green);
                            break;

                        case DealerChatType.DealerFtSwitchTableBlindsUp:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_8199, fields[1]), Brushes.Green);
                            break;

                        case DealerChatType._24HourNoticeOfWaitingListClosure:
                            // At satellite tournament tables the notice respects
                            // EnableTournamentChat and is green. At all other tables it is always
                            // printed.
                            if ((this.Table.IsTournament) && (((PokerGameHeader)this.Table.Game.Header as TournamentHeader).IsSatellite))
                            {
                                if (!this.EnableTournamentChat)
                                {
                                    break;
                                }
                                // fields[0] is parsed with a default of 0. A value under 30,
                                // including unparsable input, picks the short notice. Otherwise
                                // the value is integer-divided by 60, so 150 gives 2 and 45 gives
                                // 0.
                                if (ConvertUtil.ToIntInvariant(fields[0], 0) < 30)
                                {
                                    OutputChat(Translator.Translate(TranslationId._24HourNoticeOfWaitingListClosure_SpecialTournamentLessThan30Minutes), Brushes.Green);
                                }
                                else
                                {
                                    DebugUtil.AssertIndex(fields, 1);
                                    OutputChat(Translator.Translate(TranslationId.Translated_LateRegistrationClosedInMinutes, (ConvertUtil.ToIntInvariant(fields[0], 0) / 60)), Brushes.Green);
                                }
                            }
                            else
                            {
                                if (ConvertUtil.ToIntInvariant(fields[0], 0) < 30)
                                {
                                    OutputChat(Translator.Translate(TranslationId._24HourNoticeOfWaitingListClosure_LessThan30Minutes));
                                }
                                else
                                {
                                    DebugUtil.AssertIndex(fields, 1);
                                    OutputChat(Translator.Translate(TranslationId._24HourNoticeOfWaitingListClosure, (ConvertUtil.ToIntInvariant(fields[0], 0) / 60)));
                                }
                            }
                            break;

                        case DealerChatType.ResumeGame:
                            // With more than one field, the generic ResumeGame text is used with
                            // fields[1]. With exactly one field and chat not disabled, a code from
                            // "2" to "9" picks a text, and any other code prints nothing.
                            if ((fields != null) && (fields.Length > 1))
                            {
                                OutputChat(Translator.Translate(TranslationId.ResumeGame, fields[1]), Brushes.Green);
                            }
                            else if ((fields != null) && (fields.Length == 1) && (!this.Table.IsChatDisabled))
                            {
                                string resumeGameText = null;
                                switch (fields[0])
                                {
                                    case "2":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame2);
                                        break;

                                    case "3":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame3);
                                        break;

                                    case "4":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame4);
                                        break;

                                    case "5":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame5);
                                        break;

                                    case "6":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame6);
                                        break;

                                    case "7":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame7);
                                        break;

                                    case "8":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame8);
                                        break;

                                    case "9":
                                        resumeGameText = Translator.Translate(TranslationId.ResumeGame9);
                                        break;
                                }

                                if (!string.IsNullOrEmpty(resumeGameText))
                                {
                                    OutputChat(resumeGameText, Brushes.Green);
                                }
                            }
                            // Set after every ResumeGame notice, whatever was printed. Later
                            // single-field ResumeGame notices stay silent until AutoDoSitOut or a
                            // new hand clears the flag.
                            Table.IsChatDisabled = true;
                            break;

                        case DealerChatType.AutoDoSitOut:
                            if (fields != null && fields.Length > 0)
                            {
                                // Codes "0" to "2" pick a text, and any other code prints nothing.
                                // An empty parameter array falls through to the SitOut0 text.
                                switch (fields[0])
                                {
                                    case "0":
                                        OutputChat(Translator.Translate(TranslationId.SitOut0), Brushes.Green);
                                        break;

                                    case "1":
                                        OutputChat(Translator.Translate(TranslationId.SitOut1), Brushes.Green);
                                        break;

                                    case "2":
                                        OutputChat(Translator.Translate(TranslationId.SitOut2), Brushes.Green);
                                        break;
                                }
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.SitOut0), Brushes.Green);
                            }
                            // Clears the flag, which lets the single-field ResumeGame texts print
                            // again.
                            Table.IsChatDisabled = false;
                            break;

                        case DealerChatType.VALDARIA_905:
                            if ((this.Table.IsTournament) && (this.EnableTournamentChat))
                            {
                                DebugUtil.AssertIndex(fields, 0);
                                DebugUtil.AssertIndex(fields, 1);
                                DebugUtil.AssertIndex(fields, 2);
                                // fields[0] is parsed and increased by one before formatting, so
                                // "0" is shown as 1.
                                OutputChat(Translator.Translate(TranslationId.VALDARIA_905, fields[1], fields[2], ConvertUtil.ToIntInvariant(fields[0]) + 1), Brushes.Green);
                            }
                            break;


                        case DealerChatType.HandContinue:
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.HandContinue, fields[1]));
                            break;

                        case DealerChatType.ForfeitTournament:
                            DebugUtil.AssertIndex(fields, 1);
                            // Checks only EnableTournamentChat, not IsTournament. With three or
                            // more fields, both fields 1 and 2 are used.
                            if (!this.EnableTournamentChat)
                            {
                                break;
                            }
                            if (fields.Length > 2)
                            {
                                OutputChat(Translator.Translate(TranslationId.VALDARIA_8195, fields[1], fields[2]));
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.VALDARIA_8196, fields[1]));
                            }
                            break;

                        case DealerChatType.HandPlayerWins:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            string potAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            // Five or more fields add a hand description built from index 4 on,
                            // and fewer use the NoInfo text. Winner lines are bold in the default
                            // colour.
                            if (fields.Length >= 5)
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWins, fields[1], potAmount, HandInfo.ShowHandInfo(fields, 4)), null, true);
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWinsNoInfo, fields[1], potAmount), null, true);
                            }
                            break;

                        case DealerChatType.HandPlayerWinsSausage:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            potAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            // The fallback keeps the same text but passes fields[3] as its third
                            // argument, so this branch reads a fourth field.
                            if (fields.Length > 4)
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWinsSausage, fields[1], potAmount, HandInfo.ShowHandInfo(fields, 4)), null, true);
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWinsSausage, fields[1], potAmount, fields[3]), null, true);
                            }
                            break;

                        case DealerChatType.HandPlayerWinsNoShow:
                            DebugUtil.AssertIndex(fields, 1);
                            DebugUtil.AssertIndex(fields, 2);
                            potAmount = this.Table.FormatCurrency(ConvertUtil.ToDecimalInvariant(fields[2]));
                            // Same rule as HandPlayerWins: five or more fields add the hand
                            // description from index 4, and otherwise the NoInfo variant is used.
                            if (fields.Length >= 5)
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWinsNoShow, fields[1], potAmount, HandInfo.ShowHandInfo(fields, 4)), null, true);
                            }
                            else
                            {
                                OutputChat(Translator.Translate(TranslationId.HandPlayerWinsNoShowNoInfo, fields[1], potAmount), null, true);
                            }
                            break;

                        case DealerChatType.PlayerOut:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_8200, fields[1]), Brushes.Green, true);
                            break;

                        case DealerChatType.PlayerFinishes:
                            if (!this.Table.IsTournament || !this.EnableTournamentChat)
                            {
                                break;
                            }
                            DebugUtil.AssertIndex(fields, 1);
                            OutputChat(Translator.Translate(TranslationId.VALDARIA_8201, fields[1]), Brushes.Green, true);
                            break;

                        #region no handling

                        // No handling
                        case DealerChatType.PotShareDistribute:
                        // These types pass the mode check but deliberately print nothing.
                        case DealerChatType.PotShareNoop:
                        case DealerChatType.PotShareBlock:
                        case DealerChatType.PlayerSitOutPostBlind:
                        case DealerChatType.PlayerAutoDemote:
                            break;

                        #endregion


                        default:
                            string parms = string.Empty;
                            // The fallback for types not handled above joins the fields with no
                            // separator and writes null as "<null> ". Example: {"a", null, "b"}
                            // prints the type name followed by ": a<null> b".
                            foreach (string f in fields)
                            {
                                if (f != null)
                                    parms += f;
                                else
                                    parms += "<null> ";
                            }
                            OutputChat(String.Format("{0}: {1}", args.ChatType, parms));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from parsing, indexing, lookup or formatting is logged and
                    // this notice is dropped; the handler returns normally.
                    TORRILOR.Util.Log.Error(ex, "OutputChat(" + fields + "), failed: " + ex.Message);
                }
            }
        }
        
        /// <summary>
        /// Handles player chat from the current table, and ignores empty messages. Colour and
        /// visibility depend on the chat type: PLR is blue unless disabled or ignored, OBS is gray
        /// when enabled, SUP is red whatever the options, and team messages use the default colour.
        /// </summary>
        private void OnReceivedPlayerChat(object sender, PokerPlayerChatArgs args)
        {
            if (!string.IsNullOrEmpty(args.ChatMessage))
            {
                try
                {
                    switch (args.ChatType)
                    {
                        case PlayerChatType.PLR: // Blue
                            if (this.EnablePlayerChat)
                            {
                                // Check if player is blocked/ignored
                                TORRILOR.Game.Common.PlayerNote note = ServiceLocator.Get<TORRILOR.Game.Common.PlayerNotesManager>().Find(Table.FindPlayer(args.PlayerName).PlayerID);
                                // The player is looked up by name on the table and the note by
                                // PlayerID. A missing note, or one without Ignore set, lets the
                                // line through.
                                if (note == null || !note.Ignore)
                                {
                                    OutputChat(args.PlayerName + ": " + args.ChatMessage, Brushes.Blue);
                                }
                            }
                            break;

                        case PlayerChatType.OBS: // Gray
                            if (this.EnableObserverChat)
                            {
                                // The translated Observer label follows the name with no space,
                                // then comes a space and the message.
                                OutputChat(args.PlayerName + Translator.Translate(TranslationId.Observer) + " " + args.ChatMessage, Brushes.Gray, false);
                            }
                            break;

                        case PlayerChatType.SUP: // Red
                            OutputChat(args.PlayerName + Translator.Translate(TranslationId.Staff) + " " + args.ChatMessage, Brushes.Red);
                            break;

                        case PlayerChatType.ValdaRiaTeam:
                            OutputChat(Translator.Translate(TranslationId.ValdaRiaTeam) + " " + args.ChatMessage);
                            break;

                        case PlayerChatType.ShowsPublicCardType1: // Purple
                        case PlayerChatType.ShowsPublicCardType2: // Purple
                            // The text starts with a marker and holds a second one, and the card
                            // array has two "s" entries. So a spade icon appears at the very start
                            // and again after the UseHasShown text; the whole line is purple and
                            // bold.
                            OutputChat(ChatOutputControl2.CARDSYMBOLS + Translator.Translate(TranslationId.UseHasShown) + "^card_symbols^ " + args.PlayerName + ": " + args.ChatMessage, Brushes.Purple, true, new string[] { "s", "s" });
                            break;

                        default:
                            // Unknown types print "Type: name message" followed by a newline.
                            OutputChat(string.Format("{0}: {1} {2}", args.ChatType.ToString(), args.PlayerName, args.ChatMessage) + System.Environment.NewLine);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Errors such as a failed player or note lookup are logged, and that single
                    // message is dropped.
                    TORRILOR.Util.Log.Error(ex, "OnReceivedPlayerChat(" + args.ChatMessage + "), failed: " + ex.Message);
                }
            }
        }
       
        private void OnReceivedTableHandStart(object sender, PokerTableHandArgs args)
        {
            // Skipped when no table is attached or the dealer chat mode is Silent.
            if ((this.Table != null) && (this.GameOptions.DealerChatMode != DealerChatMode.Silent))
            {
                // It is safe to assume that a new hand will unblock table chat

                this.Table.IsChatDisabled = false;
                // Routes an AutoDoSitOut notice through the dealer handler with null as its
                // parameter argument. After that, the hand-start line with the hand id is printed.
                this.OnReceivedDealerChat(args.Zone, new PokerDealerChatArgs(args.Zone, DealerChatType.AutoDoSitOut, null));

                OutputChat(Translator.Translate(TranslationId.HandStart, args.HandId));
            }
        }

        private void OnRestoreOptions_Click(object sender, RoutedEventArgs e)
        {
            RestoreChatOptions();
        }

        /// <summary>
        /// Passes the previous and new values to SetTable so it can move the subscriptions.
        /// </summary>
        private static void OnTableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chatControl = (ChatOutputControl2)d;
            chatControl.SetTable(e.OldValue as PokerTableZone, e.NewValue as PokerTableZone);
        }

        /// <summary>
        /// Turns a space-separated card string into a Span. The last character of each token picks
        /// the suit icon, the part before it is written as text, and tokens are separated by ", ".
        /// Example: "10h Kd" gives "10", heart icon, ", ", "K", diamond icon. offset is only
        /// checked to be non-negative.
        /// </summary>
        private Span OutputCardSymbols(string cardSymbols, int offset)
        {
            Span line = null;

            DebugUtil.Assert(offset >= 0, "Invalid index");
            try
            {
                line = new Span();
                string comma = string.Empty;
                // Splitting on single spaces leaves empty tokens wherever spaces repeat. The
                // length check skips them, just as it skips an empty input string.
                foreach (string card in cardSymbols.Trim().Split(' '))
                {
                    if (card.Length >= 1)
                    {
                        // Add comma for separation readability
                        line.Inlines.Add(comma);
                        // comma is empty before the first token, so the separator appears only
                        // between cards.
                        comma = ", ";

                        // A one-character token such as "s" writes no text, only the icon.
                        char suitChar = card[0];
                        if (card.Length > 1)
                        {
                            line.Inlines.Add(card.Substring(0, card.Length - 1));
                            suitChar = card[card.Length - 1];
                        }

                        // Add card symbol
                        if (card.Length >= 1)
                        {
                            // Any character other than d, s, c or h leaves Invalid, so the token's
                            // text is written without an icon.
                            var suit = Suit.Invalid;
                            switch (suitChar)
                            {
                                case 'd':
                                    suit = Suit.Diamonds;
                                    break;

                                case 's':
                                    suit = Suit.Spades;
                                    break;

                                case 'c':
                                    suit = Suit.Clubs;
                                    break;

                                case 'h':
                                    suit = Suit.Hearts;
                                    break;
                            }

                            var cardBrushes = s_CardBrushes;
                            // A deck whose name contains "Four Color" switches to the four-colour
                            // icon set.
                            if (this.GameView != null && this.GameView is BasePokerTableView && ((BasePokerTableView)GameView).CurrentDeckName.ContainsText("Four Color"))
                            {
                                cardBrushes = s_FourColorCardBrushes;
                            }
                            if ((suit != Suit.Invalid) && (cardBrushes[(int)suit] != null))
                            {
                                var rect = new System.Windows.Shapes.Rectangle();
                                // The icon is at most 6 by 7, or smaller if the source image is
                                // smaller.
                                rect.Width = Math.Min(6, cardBrushes[(int)suit].SourceSize.Width);
                                rect.Height = Math.Min(7, cardBrushes[(int)suit].SourceSize.Height);
                                rect.Fill = cardBrushes[(int)suit].Brush;
                                line.Inlines.Add(rect);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Failures, such as a null cardSymbols, are logged and the Span built so far is
                // returned, so OutputChat still gets an element to add.
                Log.Error(ex, "OutputCardSymbols in chat, failed. " + ex.Message);
            }

            return line;
        }

        /// <summary>
        /// Copies the stored options back into the properties, and does nothing when no
        /// GameOptionsManager is registered.
        /// </summary>
        private void RestoreChatOptions()
        {
            if (GameOptions == null) { return; }

            this.EnableObserverChat = this.GameOptions.EnableObserverChat;
            this.EnablePlayerChat = this.GameOptions.EnablePlayerChat;
            this.EnableTournamentChat = this.GameOptions.EnableTournamentChat;
            this.DealerChatModeOption = this.GameOptions.DealerChatMode;
        }

        /// <summary>
        /// Passing the same table twice returns early, so handlers are not attached twice. Handlers
        /// are removed from the old table before being attached to the new one, so only the current
        /// table's events reach this control. Removal works because delegates for the same method
        /// and target compare equal.
        /// </summary>
        private void SetTable(PokerTableZone oldValue, PokerTableZone newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            if (oldValue != null)
            {
                var chatService = oldValue as PokerTableZone;
                if (chatService != null)
                {
                    chatService.ReceivedPlayerChat -= new EventHandler<PokerPlayerChatArgs>(this.OnReceivedPlayerChat);
                    chatService.ReceivedDealerChat -= new EventHandler<PokerDealerChatArgs>(this.OnReceivedDealerChat);
                    chatService.ReceivedTableHandStart -= new EventHandler<PokerTableHandArgs>(this.OnReceivedTableHandStart);
                }
            }

            if (newValue == null)
            {
                return;
            }

            var chatService2 = newValue as PokerTableZone;
            if (chatService2 != null)
            {
                chatService2.ReceivedPlayerChat += new EventHandler<PokerPlayerChatArgs>(this.OnReceivedPlayerChat);
                chatService2.ReceivedDealerChat += new EventHandler<PokerDealerChatArgs>(this.OnReceivedDealerChat);
                chatService2.ReceivedTableHandStart += new EventHandler<PokerTableHandArgs>(this.OnReceivedTableHandStart);

                // Each newly attached table announces itself with a bold black status line that
                // holds its header title.
                OutputChat((string)new TranslatedText(TranslationId.Status) + chatService2.Header.Title, Brushes.Black, true);
            }
        }

        private void UpdateWordWrap()
        {
            bool wordWrap = this.EnableWordWrap;
        }

        #endregion

        #endregion

        #region Private and Protected Fields & Constants

        /// <summary>
        /// OutputChat replaces this marker in message text with card icons. Its 14 characters are
        /// the length skipped when the remainder is cut.
        /// </summary>
        private const string CARDSYMBOLS = "^card_symbols^";
        private const int MAXCHATLINES = 500; // Max chat lines before old chat lines are removed
        private const int REMOVECHATLINES = 15; // Number of old chat lines removed at a time (for speed)

        /// <summary>
        /// The order is spade, heart, diamond, club. OutputCardSymbols indexes the brush arrays by
        /// suit value, so entry i must belong to the Suit whose value is i. The four-colour list
        /// follows the same order.
        /// </summary>
        private static readonly string[] s_CardAssets = { "Icons/ChatSpadeIcon", "Icons/ChatHeartIcon", "Icons/ChatDiamondIcon", "Icons/ChatClubIcon" };
        private static readonly string[] s_FourColorCardAssets = { "Icons/ChatSpade4ColorIcon", "Icons/ChatHeart4ColorIcon", "Icons/ChatDiamond4ColorIcon", "Icons/ChatClub4ColorIcon" };
        private int m_ChatLineCount = 0;
        private int m_ChatAppendRefresh = 0;
        private readonly InlineCollection m_ChatInlines = null;
        private readonly WeakEvent<PropertyChangedEventArgs> m_PropertyChanged = new WeakEvent<PropertyChangedEventArgs>();
        private readonly StringBuilder m_ChatLines = new StringBuilder();

        /// <summary>
        /// Shared by all instances and filled once by the static constructor. A null slot is
        /// skipped when icons are drawn.
        /// </summary>
        private static CommonUI.Controls.SkinBrushWrapper[] s_CardBrushes = null;
        private static CommonUI.Controls.SkinBrushWrapper[] s_FourColorCardBrushes = null;
        
        #endregion

        /// <summary>
        /// Each read fetches the GameOptionsManager from ServiceLocator and calls
        /// CreateProfile&lt;PokerGameOptions&gt;(), or returns null when no manager is registered.
        /// The option properties use the result directly, so they rely on a registered manager;
        /// RestoreChatOptions checks for null first.
        /// </summary>
        private TORRILOR.Game.Poker.PokerGameOptions GameOptions
        {
            get
            {
                var gameOptionsManager = ServiceLocator.Get<TORRILOR.Game.Common.GameOptionsManager>();
                return ((gameOptionsManager != null) ? gameOptionsManager.CreateProfile<TORRILOR.Game.Poker.PokerGameOptions>() : null);
            }
        }
    }
}
