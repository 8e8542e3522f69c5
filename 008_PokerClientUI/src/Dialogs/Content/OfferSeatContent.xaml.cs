/*
 * Dialog listing the seat offers held by SeatReservationManager, letting the user take or decline
 * each one, or accept or decline them all. Per-row buttons raise routed commands that carry an
 * OfferedSeatRecord as their parameter. The list is bound through the Records dependency property,
 * which is filled when the control loads. Each take, decline and all action closes the dialog once
 * the manager has no offers left. Not yet closes the dialog and starts a shared static timer that
 * reopens it modelessly 15 seconds later.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using TORRILOR.Game;
using TORRILOR.Threading;
using TORRILOR.Util;
using TORRILOR.Util.Collections;
using TORRILOR.Util.Patterns;
using TORRILOR.View;
using CommonUI.Dialogs.Content;

namespace PokerClient.UI.Dialogs.Content {

  // Create static command objects to be used by xaml and sending methods
  public static class OfferSeatContentCommands {
    public readonly static ICommand TakeSeatCommand = new RoutedCommand("TakeSeat", typeof(OfferSeatContentCommands));
    public readonly static ICommand DeclineSeatCommand = new RoutedCommand("DeclineSeat", typeof(OfferSeatContentCommands));
  }

  public partial class OfferSeatContent : DialogContentBase {

    public OfferSeatContent() {
      // Binds the two routed commands to handlers on this control, so command sources inside the
      // dialog route here.
      CommandBindings.Add(new CommandBinding(OfferSeatContentCommands.TakeSeatCommand, ExecuteTakeSeatCommand));
      CommandBindings.Add(new CommandBinding(OfferSeatContentCommands.DeclineSeatCommand, ExecuteDeclineSeatCommand));
      Loaded += OnLoaded;
      InitializeComponent();
    }

    private void OnLoaded(object sender, RoutedEventArgs e) {
      SeatReservationManager seatManager = TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>();
      // Records is assigned on Loaded, not in the constructor, and refers to the manager's
      // OffererSeats list itself.
      Records = seatManager.OffererSeats;
    }

    public ReadOnlyBindableList<OfferedSeatRecord> Records {
      get {
        return (ReadOnlyBindableList<OfferedSeatRecord>)GetValue(RecordsProperty);
      }
      set {
        SetValue(RecordsProperty, value);
      }
    }

    public static readonly DependencyProperty RecordsProperty = DependencyProperty.Register(
        "Records",
        typeof(ReadOnlyBindableList<OfferedSeatRecord>),
        typeof(OfferSeatContent)
        );

    private void ExecuteTakeSeatCommand(object sender, ExecutedRoutedEventArgs e) {
      // A command parameter that is not an OfferedSeatRecord is ignored, and the dialog stays
      // open.
      OfferedSeatRecord info = e.Parameter as OfferedSeatRecord;
      if(info == null) {
        return;
      }
      TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>().Accept(info);
      this.CloseIfNoOffers();
    }

    private void ExecuteDeclineSeatCommand(object sender, ExecutedRoutedEventArgs e) {
      OfferedSeatRecord info = e.Parameter as OfferedSeatRecord;
      if(info == null) {
        return;
      }
      TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>().Decline(info);
      this.CloseIfNoOffers();
    }

    private void OnAcceptAllClick(object sender, RoutedEventArgs e) {
      SeatReservationManager manager = TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>();
      foreach(OfferedSeatRecord record in manager.OffererSeats) {
        manager.Accept(record);
      }
      this.CloseIfNoOffers();
    }

    private void OnDeclineAllClick(object sender, RoutedEventArgs e) {
      SeatReservationManager manager = TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>();
      foreach(OfferedSeatRecord record in manager.OffererSeats) {
        manager.Decline(record);
      }
      this.CloseIfNoOffers();
    }

    private void OnNotYetClick(object sender, RoutedEventArgs e) {
      // One static timer is shared by all instances: any earlier pending timer is disabled and
      // disposed before a new one replaces it.
      if(s_NotYetTimer != null) {
        s_NotYetTimer.Enable = false;
        s_NotYetTimer.Dispose();
        s_NotYetTimer = null;
      }
      s_NotYetTimer = new GenericSafeTimer("Not Yet Timer", OnNotYetDone, TimeSpan.FromSeconds(15));
      s_NotYetTimer.Behaviour = SafeTimer.ReentrantBehaviour.CancelNext;
      Close(PDialogResult.OK);
    }

    private static SafeTimer s_NotYetTimer;

    [UISynchronizationRequired]
    private static void OnNotYetDone(object state) {
      // Clears the shared timer first, so each tick shows the dialog again just once and a later
      // Not yet starts fresh.
      if(s_NotYetTimer != null) {
        s_NotYetTimer.Enable = false;
        s_NotYetTimer.Dispose();
        s_NotYetTimer = null;
      }
      TORRILOR.TORRILORApplication.Current.GetService<TORRILOR.View.IDefaultDialogServices>().ShowDialog<OfferSeatContent>(PDialogModalMode.Modeless);
    }

    private void cancelButton_Click(object sender, RoutedEventArgs e) {
      // Cancel discards any pending Not yet reminder, so the dialog does not reopen.
      if(s_NotYetTimer != null) {
        s_NotYetTimer.Enable = false;
        s_NotYetTimer.Dispose();
        s_NotYetTimer = null;
      }
      this.Close(PDialogResult.Cancel);
    }

    private void CloseIfNoOffers() {
      // When no offers remain, the dialog closes with Cancel, while Not yet closes with OK.
      if(TORRILOR.Service.ServiceLocator.Get<SeatReservationManager>().OffererSeats.Count > 0) {
        return;
      }
      this.Close(PDialogResult.Cancel);
    }

  }

}
