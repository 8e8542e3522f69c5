/*
 * A dialog for choosing the stakes, table size, game type and limit of a ring-game table
 * description (`BasicTable`) that is passed in and edited in place. The constructor stores the
 * table and then fills the stakes combo from the lobby's game list, preselecting the stake that
 * matches the table's current one. Each radio-button click and each combo selection writes
 * straight into `Table`, so nothing is copied back when the dialog closes. `Close` then marks the
 * table modified.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Service;
using CommonUI.Dialogs.Content;
using CommonUI.Layouts;
using PokerClient.UI.LobbyViews;

namespace PokerClient.UI.Dialogs.Content
{
    /// <summary>
    /// Lógica de interacción para QuickSeatRingGamesConfigurationContent.xaml
    /// </summary>
    public partial class QuickSeatRingGamesConfigurationContent : DialogContentBase
    {
        /// <summary>
        /// Created once per dialog. It is refilled by `FillStakesCollection` and exposed read-only
        /// through `AvailableStakes`.
        /// </summary>
        private StakesTable availableStakes = new StakesTable();

        public static readonly DependencyProperty TableProperty =
            DependencyProperty.Register(
                "Table",
                typeof(BasicTable),
                typeof(QuickSeatRingGamesConfigurationContent),
                new PropertyMetadata(null, OnTablePropertyChanged));

        /// <summary>
        /// `Table` must be assigned before `FillStakesCollection`, because that method reads
        /// `Table.Stakes`. Setting the combo's selection there can also raise `SelectionChanged`,
        /// which writes back to `Table`.
        /// </summary>
        public QuickSeatRingGamesConfigurationContent(BasicTable table)
            : base(new WindowLayoutIdentifier("QuickSeatRingGamesConfigurationContent", true))
        {
            InitializeComponent();
            Table = table;
            FillStakesCollection();
        }

        public override void Close(TORRILOR.View.PDialogResult result)
        {
            // The filter is marked modified on every close, whatever the result, because each
            // choice has already been written to it; before the close is announced (DialogClosed).
            Table.MarkAsModified();
            base.Close(result);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close(TORRILOR.View.PDialogResult.OK);
        }

        public override bool AllowMultipleInstances
        {
            get
            {
                // Returning false tells the dialog base that this content does not allow multiple
                // instances.
                return false;
            }
        }

        public BasicTable Table
        {
            get
            {
                return (BasicTable)GetValue(TableProperty);
            }

            set
            {
                SetValue(TableProperty, value);
            }
        }

        private static void OnTablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #region Stakes section

        public StakesTable AvailableStakes
        {
            get
            {
                return this.availableStakes;
            }
        }

        /// <summary>
        /// `Games(null)` fetches the lobby's game list, and the predicate `x =&gt; true` keeps
        /// every game. `BeginUpdate` and `EndUpdate` bracket the clear and refill so the stakes
        /// table is rebuilt as one batch.
        /// </summary>
        private void FillStakesCollection()
        {
            GameLobby driver = ServiceLocator.Get<GameLobby>();

            GameList list = driver.Games(null);

            availableStakes.BeginUpdate();
            availableStakes.Clear();
            availableStakes.Update(list, x => true);
            availableStakes.EndUpdate();

            // The combo lists every stake except those in the `Token` currency.
            StakesCombo.ItemsSource = availableStakes.Items.Where(s => s.Currency != CurrencyCode.Token);

            // With no stored stake, the combo is left with no selection.
            if (Table.Stakes == null)
            {
                return;
            }

            // A stake with zero blinds but a non-zero ante is matched by ante and currency; any
            // other stake is matched on both blinds, the ante and the currency.
            if (Table.Stakes.Low == 0m && Table.Stakes.High == 0m && Table.Stakes.Ante != 0m)
            {
                // For example, a stored stake with `Low` 0, `High` 0 and `Ante` 0.5 picks the
                // first record with ante 0.5 in the same currency, whatever its blinds.
                // `FirstOrDefault` yields null when nothing matches, leaving the combo unselected.
                StakesCombo.SelectedItem = availableStakes.Items.Where(s => s.Ante == Table.Stakes.Ante && s.Currency == Table.Stakes.Currency).FirstOrDefault();
            }
            else
            {
                StakesCombo.SelectedItem = availableStakes.Items.Where(s => s.Low == Table.Stakes.Low && s.High == Table.Stakes.High && s.Ante == Table.Stakes.Ante && s.Currency == Table.Stakes.Currency).FirstOrDefault();
            }
        }

        private void StakesCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selection = (StakeRecord)(StakesCombo.SelectedItem);
            // The selected record is turned into a new `Stake` on the table at once.
            // `selection.Low` is passed both as the first and as the fourth argument.
            Table.Stakes = new Stake(selection.Low, selection.High, selection.Ante, selection.Low, selection.Currency);
        }

        #endregion

        /// <summary>
        /// Forcing `IsChecked` to true means clicking an already-checked button cannot clear it.
        /// The button's name then selects the table size; an unknown name leaves `Table` unchanged.
        /// </summary>
        private void ChkTableSize_OnClick(object sender, RoutedEventArgs e)
        {
            (sender as CommonUI.Controls.SkinRadioButton).IsChecked = true;
            switch ((sender as CommonUI.Controls.SkinRadioButton).Name)
            {
                case "chkTrnTableSizeHeadsUp":
                    Table.TableSize = TableSize.TableSize2;
                    break;
                case "chkTrnTableSize6Max":
                    Table.TableSize = TableSize.TableSize6;
                    break;
                case "chkTrnTableSize9Max":
                    Table.TableSize = TableSize.TableSize9;
                    break;
                default:
                    break;
            }
        }

        private void ChkGameGroup_OnClick(object sender, RoutedEventArgs e)
        {
            (sender as CommonUI.Controls.SkinRadioButton).IsChecked = true;
            // Same pattern as the table-size handler: the button name picks the game type.
            // `chkGameTelesina` maps to `PokerGameType.Courchevel`.
            switch ((sender as CommonUI.Controls.SkinRadioButton).Name)
            {
                case "chkGameHoldem":
                    Table.GameType = PokerGameType.TexasHoldem;
                    break;
                case "chkGameOmaha":
                    Table.GameType = PokerGameType.Omaha;
                    break;
                case "chkGameOmahaHighLow":
                    Table.GameType = PokerGameType.OmahaHiLo;
                    break;
                case "chkGameTelesina":
                    Table.GameType = PokerGameType.Courchevel;
                    break;
                default:
                    break;
            }
        }

        private void ChkLimit_OnClick(object sender, RoutedEventArgs e)
        {
            (sender as CommonUI.Controls.SkinRadioButton).IsChecked = true;
            // Same pattern again, mapping each limit button's name to a `PokerLimitType`.
            // Unrecognised names fall through without changing `Table.Limit`.
            switch ((sender as CommonUI.Controls.SkinRadioButton).Name)
            {
                case "chkNoLimit":
                    Table.Limit = PokerLimitType.NoLimit;
                    break;
                case "chkPotLimit":
                    Table.Limit = PokerLimitType.PotLimit;
                    break;
                case "chkFixedLimit":
                    Table.Limit = PokerLimitType.FixedLimit;
                    break;
                default:
                    break;
            }
        }
    }
}
