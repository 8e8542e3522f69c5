namespace Tests
{
    using System;
    using System.Collections.Generic;
    using PokerNotifier.IO;
    using PokerNotifier.Model;
    using TORRILOR;
    using TORRILOR.IO;
    using Xunit;

    /// <summary>
    /// The notifier's stores through LocalPersistence, as the notifier saves them and reads them at
    /// its next start. The notifications and the filters (which take notifications) do not load
    /// under Mono: Notification's virtual HideOptionVisibility is a WPF Visibility, so the type's
    /// vtable cannot be set up without PresentationCore.
    /// </summary>
    [Collection("Application")]
    public class NotifierPersistenceTests
    {
        public NotifierPersistenceTests()
        {
            // The stores live in the application data folder of the running application's skin.
            if (TORRILORApplication.Current == null)
            {
                new TestApplication();
            }
        }

        [Fact]
        public void CalendarComesBackAsSaved()
        {
            DateTime start = DateTime.Now.AddHours(1);

            LocalPersistence.SaveCalendar(new List<CalendarItem> { new CalendarItem { ID = 42, Subject = "Sunday Special", StartTime = start, Duration = TimeSpan.FromMinutes(30), ColorName = "Red" } });

            CalendarItem item = Assert.Single(Assert.IsType<List<CalendarItem>>(LocalPersistence.LoadCalendar()));
            Assert.Equal(new object[] { 42, "Sunday Special", start, TimeSpan.FromMinutes(30), "Red" },
                new object[] { item.ID, item.Subject, item.StartTime, item.Duration, item.ColorName });
        }

        [Fact]
        public void AStoreNeverWrittenLoadsAsNothing()
        {
            StorageProviderFactory.Instance.Create("FILTERS").Delete();

            Assert.Null(LocalPersistence.LoadActiveFilters());
        }
    }
}
