/*
 * Stores three object graphs (active filters, notifications and calendar), each in its own named
 * store obtained from StorageProviderFactory, writing and reading them with BinaryFormatter. The
 * public load and save pairs only pick the store name; Load and Save do the stream work. Saving
 * filters also refreshes the first CollectionViewSource found among the open windows, so the view
 * reflects the new filters at once.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TORRILOR.IO;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PokerNotifier.IO
{
    static class LocalPersistence
    {
        // Files in which to store the _NotifierData
        private const string FILTERS = "FILTERS";
        private const string NOTIFICATIONS = "NOTIFICATIONS";
        private const string CALENDAR = "CALENDAR";

        internal static Object LoadActiveFilters()
        {
            Object retVal = Load(FILTERS);
            return retVal;
        }

        internal static void SaveActiveFilters(Object graph)
        {
            Save(FILTERS, graph);
            
            // Refresh the list - don't wait for test to come in again!
            foreach (Window window in Application.Current.Windows)
            {
                // Only the first window whose resource lookup under the key ViewSource yields a
                // CollectionViewSource is refreshed; the method returns right after.
                Object o = window.TryFindResource("ViewSource");
                if (o != null && o is CollectionViewSource)
                {
                    ((CollectionViewSource)o).View.Refresh();
                    return;
                }
            }
        }

        internal static Object LoadNotifications()
        {
            Object retVal = Load(NOTIFICATIONS);
            return retVal;
        }

        internal static void SaveNotifications(Object graph)
        {
            Save(NOTIFICATIONS, graph);
        }

        internal static Object LoadCalendar()
        {
            Object retVal = Load(CALENDAR);
            return retVal;
        }

        internal static void SaveCalendar(Object graph)
        {
            Save(CALENDAR, graph);
        }

        private static Object Load(string storeName)
        {
            using (Stream stream = StorageProviderFactory.Instance.Create(storeName).Open())
            {
                // An empty stream returns null without attempting deserialization, so callers must
                // handle null.
                if (stream.Length > 0)
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    return bf.Deserialize(stream);
                }
            }
            return null;
        }

        private static void Save(string storeName, Object graph)
        {
            // Save uses Create() where Load uses Open(), and each save writes the whole graph
            // again.
            using (Stream stream = StorageProviderFactory.Instance.Create(storeName).Create())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(stream, graph);
            }
        }
    }
}
