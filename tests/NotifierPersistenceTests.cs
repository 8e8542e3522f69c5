namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using PokerNotifier.Filters;
    using PokerNotifier.IO;
    using PokerNotifier.Model;
    using TORRILOR;
    using TORRILOR.IO;
    using Xunit;

    /// <summary>
    /// The notifier's stores through LocalPersistence, as the notifier saves them and reads them at
    /// its next start. The notifications do not load under Mono: Notification's virtual
    /// HideOptionVisibility is a WPF Visibility, so the type's vtable cannot be set up without
    /// PresentationCore. The calendar is saved by CalendarControl, a WPF control, with the whole
    /// list of its appointments; SaveActiveFilters refreshes the WPF feed window after it saves.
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
        public void CalendarComesBackAsSavedAndADeletedEntryStaysDeleted()
        {
            DateTime start = DateTime.Now.AddHours(1);
            CalendarItem kept = new CalendarItem { ID = 42, Subject = "Sunday Special", StartTime = start, Duration = TimeSpan.FromMinutes(30), ColorName = "Red" };
            LocalPersistence.SaveCalendar(new List<CalendarItem> { kept, new CalendarItem { ID = 7, Subject = "Turbo", StartTime = start, Duration = TimeSpan.FromMinutes(30) } });

            // The calendar after DeleteAppointment(7), as its save writes it.
            LocalPersistence.SaveCalendar(new List<CalendarItem> { kept });

            CalendarItem item = Assert.Single(Assert.IsType<List<CalendarItem>>(LocalPersistence.LoadCalendar()));
            Assert.Equal(new object[] { 42, "Sunday Special", start, TimeSpan.FromMinutes(30), "Red" },
                new object[] { item.ID, item.Subject, item.StartTime, item.Duration, item.ColorName });
        }

        [Fact]
        public void ASavedFilterComesBack()
        {
            // Written as LocalPersistence saves the active filters.
            using (Stream stream = StorageProviderFactory.Instance.Create("FILTERS").Create())
            {
                new BinaryFormatter().Serialize(stream, new List<Filter> { new FreerollTournamentsFilter() });
            }

            Assert.IsType<FreerollTournamentsFilter>(Assert.Single(Assert.IsType<List<Filter>>(LocalPersistence.LoadActiveFilters())));
        }
    }
}
