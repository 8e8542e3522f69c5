/*
 * Hosts the table's action buttons as a templated control and turns clicks on them into game calls
 * on the bound PokerTableZone. Buttons raise the routed HandleActionCommand with an ActionInfoBase
 * parameter. The command binding added in the constructor sends that command to
 * ExecuteHandleActionCommand, which does one of four things: performs the player action, asks for
 * confirmation before mucking, opens a rebuy dialog whose closing event completes the rebuy, or
 * toggles a pre-action. The Table property must be set and initialized before any command has an
 * effect, and template parts are picked up in OnApplyTemplate.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CommonUI.Util;

using TORRILOR.Util;
using TORRILOR.Util.Logging;

using TORRILOR.Localization;
using TORRILOR.Util.Patterns;
using TORRILOR.Game;
using TORRILOR.Game.Poker;
using TORRILOR.Game.Poker.Zones;
using TORRILOR.Game.Poker.Actors;
using TORRILOR.Game.Poker.Headers;

using CommonUI;

using PokerClient.UI.Dialogs.Content;
using TORRILOR.View;

namespace PokerClient.UI.Controls
{
    public class ActionsCtrl : Control
    {
        #region Fields

        /// <summary>
        /// Identifies the <see cref="ActionsCtrl.Table"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TableProperty =
                DependencyProperty.Register(
                        "Table",
                        typeof( PokerTableZone ),
                        typeof( ActionsCtrl ),
                        new FrameworkPropertyMetadata( null ) );

        /// <summary>
        /// Defines the HandleActionCommand for this scope.
        /// </summary>
        public static readonly ICommand HandleActionCommand = new RoutedUICommand( "HandleActionCommand", "HandleActionCommand", typeof( ActionsCtrl ) );

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Static constructors, sets the style of this control.
        /// This call overrides the inherited DefaultStyleKey property from PropertyMetadata.
        /// Call this method to override a property another Register call has already registered.
        /// </summary>
        static ActionsCtrl()
        {
            DefaultStyleKeyProperty.OverrideMetadata( typeof( ActionsCtrl ), new FrameworkPropertyMetadata( typeof( ActionsCtrl ) ) );
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionsCtrl"/> class.
        /// </summary>
        public ActionsCtrl()
        {
            // Because the binding is on the instance, the command is handled only when it is
            // raised from this control or from elements inside it.
            this.CommandBindings.Add( new CommandBinding( ActionsCtrl.HandleActionCommand, new ExecutedRoutedEventHandler( this.ExecuteHandleActionCommand ) ) );

        }
        #endregion // Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the Table.
        /// </summary>
        public PokerTableZone Table
        {
            get
            {
                return (PokerTableZone)this.GetValue( TableProperty );
            }
            set
            {
                this.SetValue( TableProperty, value );
            }
        }

        #endregion // Properties

        #region Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName combined with as leaves a field null when the template lacks the part or
            // the part is not a FrameworkElement.
            this.m_ActionButtonsPanel = this.Template.FindName( "PART_ActionsPanel", this ) as FrameworkElement;
            this.m_BetActionsPanel = this.Template.FindName( "PART_BetPanel", this ) as FrameworkElement;
        }

        #endregion
        #region Methods

        private FrameworkElement m_ActionButtonsPanel;
        private FrameworkElement m_BetActionsPanel;

        private void ExecuteHandleActionCommand( object sender, ExecutedRoutedEventArgs e )
        {
            // Commands are ignored until a table is bound and initialized, so clicks during setup
            // do nothing.
            if (this.Table == null || !this.Table.IsInitialized)
            {
                return;
            }

            // The pointer position is taken relative to the clicked element and truncated to whole
            // pixels for the game call.
            Point mousePosition = Mouse.GetPosition( e.OriginalSource as IInputElement );
            MousePosition p = new MousePosition( (int)mousePosition.X, (int)mousePosition.Y );

            if (e.Parameter is ActionInfoBase<PokerPlayerActions>)
            {
                ActionInfoBase<PokerPlayerActions> ai = (ActionInfoBase<PokerPlayerActions>)e.Parameter;

                if (ai.Action == PokerPlayerActions.Client_Muck)
                {
                    TranslatedText title = new TranslatedText( TranslationId.TITLE_SHOW_MUCK );
                    TranslatedText text = new TranslatedText( TranslationId.MESSAGE_SHOW_MUCK );
                    // Muck is sent only after the user confirms with OK; Cancel sends nothing.
                    if (this.GetParentDialogService().ShowMessage( title, text, PMessageBoxButton.OKCancel, true ).DialogContentResult == PDialogResult.OK)
                    {
                        Table.DoAction(PokerPlayerActions.Client_Muck, decimal.Zero);
                    }
                }
                else if (ai.Action == PokerPlayerActions.Client_Rebuy)
                {
                    // The rebuy mode is chosen by later checks overriding earlier ones, so
                    // unlimited rebuys win over the double option. For example, a hero with zero
                    // money, RebuyMaxCount 3 and unlimited rebuys gets RebuyMultiple. The dialog
                    // opens with a 60-second time span, and the rebuy itself is sent from
                    // OnTournamentBuyInViewClosed, not here.
                    PokerPlayer hero = this.Table.GetMe();
                    TournamentHeader htournament = this.Table.Game.Header as TournamentHeader;

                    // default to single rebuy option
                    TournamentBuyInMode rebuyMode = TournamentBuyInMode.RebuySingle;

                    // show double rebuy when money is zero and rebuy >= 2
                    if (hero.Money.Amount == decimal.Zero && htournament.RebuyMaxCount > 1)
                        rebuyMode = TournamentBuyInMode.RebuyDouble;

                    // show multiple rebuy when unlimited rebuy is allowed
                    if (htournament.Rebuy.RebuyUnlimited)
                        rebuyMode = TournamentBuyInMode.RebuyMultiple;

                    // show tournament buy in dialog view
                    var content = new TournamentBuyInContent( htournament, rebuyMode );

                    // wait for the closing event only
                 this.GetParentDialogService().ShowDialog(
                  content, PDialogModalMode.Modal, TimeSpan.FromSeconds( 60 ) ).DialogClosed += this.OnTournamentBuyInViewClosed;

                }
                else
                {
                    // All other actions go straight to the table with the bet amount and pointer
                    // position.
                    Table.DoAction( ai.Action, ai.Amount.Amount, p );
                }

                // remember sit in
                if (ai.Action == PokerPlayerActions.SitInNextHand)
                {
                    // no matter when this happens
                    this.ShowPlayerSettingsTabIfFirstTournamentSitIn();
                }
            }
            else if (e.Parameter is ActionInfoBase<PreActions>)
            {
                ActionInfoBase<PreActions> ai = (ActionInfoBase<PreActions>)e.Parameter;

                // Clicking the pre-action that is already active passes false and so switches it
                // off; any other pre-action is activated in its place.
                bool activate = Table.TableState.ActivePreAction != ai.Action;
                Table.ActivatePreAction( ai, activate );
            }
        }

        private void ShowPlayerSettingsTabIfFirstTournamentSitIn()
        {
            // The flag is cleared before the command runs, so the play-settings tab opens at most
            // once per control instance, and only at tournament tables.
            if (this.m_FirstSitIn && this.Table != null && this.Table.Header != null && this.Table.IsTournament)
            {
                this.m_FirstSitIn = false;

                var cmd = PokerApplicationCommands.ShowPlaySettingsTab as RoutedUICommand;
                if (cmd != null)
                {
                    // Executing with this control as the target lets the routed command travel
                    // from here to whichever ancestor binds it. The call is skipped if the command
                    // is not a RoutedUICommand.
                    cmd.Execute(null, this );
                }
            }
        }

        private void OnTournamentBuyInViewClosed(object sender, EventArgs e)
        {
            var view = sender as TournamentBuyInContent;
            DebugUtil.AssertNotNull(view);
            // A cancelled dialog sends no rebuy.
            if (view.DialogContentResult == PDialogResult.Cancel)
                return;

            // For example, DoubleRebuy true gives 2, but in RebuyMultiple mode the chosen
            // RebuyMultiple value, say 3, replaces it.
            int buyInCount = 1;
            if (view.DoubleRebuy) buyInCount = 2;
            if (view.BuyInMode == TournamentBuyInMode.RebuyMultiple)
                buyInCount = view.RebuyMultiple; // overrides double buy-in setting

            // execute rebuy action in conjunction with the decided buyInCount
            this.Table.DoAction( PokerPlayerActions.Client_Rebuy, 0, MousePosition.Empty, buyInCount,
              view.RedeemGoldCardString );
        }

        #endregion // Methods

        #region Data

        bool m_FirstSitIn = true; // need variable to show settings just on first sit in process

        #endregion // Data
    }
}
