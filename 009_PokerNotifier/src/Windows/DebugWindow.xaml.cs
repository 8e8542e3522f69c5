/*
 * Buttons push sample notifications through the application's PostNotification: a plain text one,
 * one from the text box, a random tournament after a delay, and a calendar reminder alongside a
 * random calendar item. Another button empties the notification list, deletes two named stores and
 * clears the calendar. Random tournaments come from CreateRandomTournamentNotification, which
 * draws from one static Random.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CommonUI.Windows;
using TORRILOR;
using TORRILOR.IO;
using TORRILOR.Util;
using PokerNotifier.Model;
using PokerNotifier.Views;

namespace PokerNotifier.Windows
{
    /// <summary>
    /// Interaction logic for DebugWindow.xaml
    /// </summary>
    public partial class DebugWindow : CustomFrameWindow
    {
        public DebugWindow()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            ((NotifierApp)TORRILORApplication.Current).PostNotification(new GenericStringNotification("This is a test: " + DateTime.Now)
            { ReceivedDateTimeUtc = DateTime.UtcNow});
        }

  
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Post delayed notification
            System.Threading.ThreadPool.QueueUserWorkItem(DelayPost);
        }

        /// <summary>
        /// Runs on a thread-pool thread and waits ten seconds, then passes PostOnUIThread to
        /// EventHelper.Raise wrapped in a UIAction instead of posting from the pool thread.
        /// </summary>
        private void DelayPost(object ignored)
        {
            System.Threading.Thread.Sleep(10000);
            EventHelper.Raise(new UIAction(PostOnUIThread));
        }

        private void PostOnUIThread()
        {
            ((NotifierApp)TORRILORApplication.Current).PostNotification(CreateRandomTournamentNotification());
        }

        private TournamentPopupNotification CreateRandomTournamentNotification()
        {
            TournamentPopupNotification t = new TournamentPopupNotification(string.Empty);
            t.ReceivedDateTimeUtc = DateTime.UtcNow;
            t.TournamentID = m_Random.Next();
            // NextDouble lies in [0, 1), so the buy-in falls in [0, 80) with unrounded fractions;
            // 0.25 gives 20, which ToString("C") shows in the current culture's currency format.
            t.BuyIn = (decimal)(m_Random.NextDouble() * 80);
            t.TournamentName = "Tournament with buy-in of " + t.BuyIn.ToString("C");
            // Each flag below has an even chance. Rebuy/addon always gets an explicit value, so
            // IsFreezeout is its opposite, while IsFreeroll stays false.
            if (m_Random.Next(2) == 0)
            {
                t.IsRebuyAddonsAllowed = true;
                t.TournamentName += "; R&A";
            }
            else
            {
                t.IsRebuyAddonsAllowed = false;
                t.TournamentName += "; Freezeout";
            }

            if (m_Random.Next(2) == 0)
            {
                t.IsScheduled = true;
                t.TournamentName += "; Scheduled";
            }

            if (m_Random.Next(2) == 0)
            {
                t.IsTurbo = true;
                t.TournamentName += "; Turbo";
            }

            if (m_Random.Next(2) == 0)
            {
                t.IsBounty = true;
                t.TournamentName += "; Bounty";
            }

            if (m_Random.Next(2) == 0)
            {
                t.IsShootout = true;
                t.TournamentName += "; Shootout";
            }

            if (m_Random.Next(2) == 0)
            {
                t.IsSatellite = true;
                t.TournamentName += "; Satellite";
            }
            return t;
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            ((NotifierApp)TORRILORApplication.Current).Notifications.Clear();
            // These store names are passed to StorageProviderFactory directly rather than through
            // LocalPersistence.
            StorageProviderFactory.Instance.Create("NOTIFICATIONS").Delete();
            StorageProviderFactory.Instance.Create("TOURNEYCALENDAR").Delete();
            CalendarControl.ClearAllAppointments();
            MessageBox.Show("All clear!");
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            ((NotifierApp)TORRILORApplication.Current).PostNotification
                (new GenericStringNotification(this.textBox1.Text)
                             { ReceivedDateTimeUtc = DateTime.UtcNow });
        }

        // For calendar testing
        private void button6_Click(object sender, RoutedEventArgs e)
        {
            string[] colorNames = new string[] { "Blue", "Orange", "Red", "Yellow", "Purple", "Green" };
            CalendarItem ci = new CalendarItem();
            ci.ID = m_Random.Next();
            // The item starts two minutes from now and lasts thirty minutes, with a colour picked
            // from the six names above.
            ci.StartTime = DateTime.Now.AddMinutes(2);
            ci.Subject = "Random tournament " + m_Random.Next();
            ci.Duration = TimeSpan.FromMinutes(30);
            ci.ColorName = colorNames[m_Random.Next(colorNames.Length)];
            CalendarControl.AddCalendarItem(ci);

            TournamentPopupNotification notification = CreateRandomTournamentNotification();
            notification.PopupType = TournamentPopupNotification.TournamentPopupType.ReminderAdded;
            // The random name is overwritten, so the reminder shows a fixed text while keeping the
            // random ID, buy-in and flags.
            notification.TournamentName = "Tournament added to your calendar.";

            ((NotifierApp)TORRILORApplication.Current).PostNotification(notification);
        }

        /// <summary>
        /// Static, so every DebugWindow and the delayed post share one generator.
        /// </summary>
        static Random m_Random = new Random();
    }
}
