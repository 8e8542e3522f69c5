/*
 * Builds a quick-seat lobby view whose table list comes from skin lobby items, reusing tables
 * saved earlier where their tracking ids match. Saved tables are read once in the constructor from
 * a file-system storage provider with BinaryFormatter, which resolves types only through the
 * nested binder's allow rules. Saving writes back only tables that report changes. Property
 * changes are raised through a weak event, and selection is tracked so that the UI can bind to the
 * current table.
 */
namespace PokerClient.UI.LobbyViews
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Runtime.Serialization.Formatters.Binary;
    using TORRILOR;
    using TORRILOR.Lobby;
    using TORRILOR.Service;
    using TORRILOR.IO;
    using TORRILOR.Skinning;
    using TORRILOR.Util;

    [Serializable]
    public class BasicLobbyView : BaseLobbyView, INotifyPropertyChanged
    {
        public const string QUICKSEAT_STORAGE_ID = "QUICKSEAT_CONFIG";
        /// <summary>
        /// Fields marked NonSerialized skip their initializers when the object is deserialized, so
        /// OnDeserialized recreates them; readTables is the only field here that is serialized.
        /// </summary>
        [NonSerialized]
        private WeakEvent<PropertyChangedEventArgs> m_PropertyChangedEvent = new WeakEvent<PropertyChangedEventArgs>();
        [NonSerialized]
        private ObservableCollection<BasicTable> basicTables;
        [NonSerialized]
        private BasicTable selectedTable;
        private BasicTableCollection readTables;

        public BasicLobbyView()
            : this(string.Empty, new List<SkinBasicLobbyItem>())
        {
        }

        public BasicLobbyView(string parentGame, IEnumerable<SkinBasicLobbyItem> items)
        {
            Type = LobbyViewType.Basic;
            ParentGame = parentGame;
            ShowRightPanel = true;

            // Must run before the loop because it fills readTables; if loading fails or no file
            // content exists, readTables stays null and every item gets a fresh table.
            LoadTablesFromStorage();

            basicTables = new ObservableCollection<BasicTable>();
            foreach (SkinBasicLobbyItem item in items)
            {
                BasicTable existing = null;
                if(readTables != null)
                {
                    // When several stored tables share a tracking id, FirstOrDefault keeps the
                    // first one.
                    existing = (from table in readTables where table.TrackingId == item.TrackingId select table).FirstOrDefault();
                }

                // A stored table with tracking id 0 is treated as unsaved and replaced by a table
                // built from the skin item, so an item whose id is 0 always starts fresh.
                if(existing == null || existing.TrackingId == 0)
                {
                    BasicTable basicTable = new BasicTable();
                    basicTable.Initialize(item);
                    basicTables.Add(basicTable);
                }
                else
                {
                    existing.InitializeFromStorage();
                    basicTables.Add(existing);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { m_PropertyChangedEvent.Add(value); }
            remove { m_PropertyChangedEvent.Remove(value); }
        }

        public override void PrepareForDisplay()
        {
            UpdateTables();
        }

        public ObservableCollection<BasicTable> BasicTables
        {
            get
            {
                return basicTables;
            }
        }

        public GameLobby Lobby
        {
            // Resolved from the service locator on each access rather than cached.
            get { return ServiceLocator.Get<GameLobby>(); }
        }

        public LobbyStats LobbyStats
        {
            get { return Lobby.Statistics; }
        }

        public BasicTable SelectedTable
        {
            get
            { 
                return selectedTable;
            }

            private set
            {
                // Notification fires only when the value differs by Equals from the current table;
                // with no current selection, any assignment raises it.
                if (selectedTable == null || !selectedTable.Equals(value))
                {
                    selectedTable = value;
                    RaisePropertyChanged("SelectedTable");
                }
            }
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            ShowRightPanel = true;
            // Listeners are not carried through serialization, so subscribers must attach again
            // after deserializing.
            m_PropertyChangedEvent = new WeakEvent<PropertyChangedEventArgs>();
            // The table collection starts empty here; only the constructor fills it from skin
            // items.
            basicTables = new ObservableCollection<BasicTable>();
        }

        public void UpdateTables()
        {
            // Each table refreshes itself first, then a single BasicTables notification tells
            // bindings to re-read the whole list.
            foreach (BasicTable basicTable in BasicTables)
            {
                basicTable.Update();
            }

            RaisePropertyChanged("BasicTables");
        }

        public void SelectTable(BasicTable table)
        {
            SelectedTable = table;
        }

        public void DeselectTable(BasicTable table)
        {
            // Clears the selection only when the given table is the one selected, so deselecting
            // some other table leaves the selection as it is.
            if (selectedTable != null && selectedTable.Equals(table))
            {
                SelectedTable = null;
            }
        }

        private void RaisePropertyChanged(string propertyName)
        {
            m_PropertyChangedEvent.Raise(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SaveTablesToStorage()
        {
            try
            {
                string key = QUICKSEAT_STORAGE_ID;
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(key, StorageProviderFactory.StorageType.FileSystem))
                {
                    using (Stream stream = provider.Create())
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        BasicTableCollection tables = new BasicTableCollection();
                        // Only tables with HasChanged set are written, so an unchanged table is
                        // rebuilt from its skin item on the next load.
                        foreach(BasicTable  table in basicTables)
                        {
                            if(table.HasChanged)
                            {
                                tables.Add(table);
                            }
                        }
                        bf.Serialize(stream, tables);
                        // Any exception while creating or writing the file is logged and
                        // swallowed, so a failed save never reaches the caller.
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "QuickSeat configuration save failed");
                ExceptionUtil.Swallow(ex);
            }
        }

        public void LoadTablesFromStorage()
        {
            try
            {
                string key = QUICKSEAT_STORAGE_ID;
                using (IStorageProvider provider = StorageProviderFactory.Instance.Create(key, StorageProviderFactory.StorageType.FileSystem))
                {
                    using (Stream stream = provider.Open())
                    {
                        // An empty stream means nothing was saved yet and is skipped, leaving
                        // readTables unchanged.
                        if (stream.Length > 0)
                        {
                            BinaryFormatter bf = new BinaryFormatter();
                            // Simple assembly style matches assemblies by name only, so data
                            // written by a build with another assembly version can still load.
                            bf.AssemblyFormat = FormatterAssemblyStyle.Simple;
                            bf.Binder = new QuickSeatBinder();
                            object obj = bf.Deserialize(stream) as object;
                            // A root object that is not a BasicTableCollection leaves readTables
                            // null.
                            readTables = obj as BasicTableCollection;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "QuickSeat configuration load failed");
                ExceptionUtil.Swallow(ex);
            }
        }

        /// <summary>
        /// Resolves each type named in the saved stream and throws SerializationException for any
        /// type outside the allowed set, which aborts the load and leads to the logged and
        /// swallowed error.
        /// </summary>
        internal sealed class QuickSeatBinder : SerializationBinder
        {
            private static readonly string[] allowedAssemblies = new string[]
            {
                "mscorlib",
                "System",
                "System.Core",
                typeof(BasicLobbyView).Assembly.GetName().Name,
                typeof(ServiceLocator).Assembly.GetName().Name
            };

            private static readonly string[] blockedTypes = new string[]
            {
                "System.DelegateSerializationHolder",
                "System.Security.Principal.WindowsIdentity",
                "System.Security.Claims.ClaimsIdentity",
                "System.Security.Claims.ClaimsPrincipal"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the short assembly name is compared, so version, culture and key token in
                // the stream are ignored.
                string name = new AssemblyName(assemblyName).Name;
                // Prefix matching also rejects nested or derived names that start with a blocked
                // type name.
                if (!allowedAssemblies.Contains(name) || blockedTypes.Any(blocked => typeName.StartsWith(blocked, StringComparison.Ordinal)))
                {
                    throw new SerializationException("Type not allowed in QuickSeat configuration: " + typeName);
                }

                // Only assemblies already loaded in the domain are searched, so a listed assembly
                // that is not yet loaded fails binding instead of being loaded.
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);
                Type type = assembly != null ? assembly.GetType(typeName, false) : null;
                if (type == null || !IsExpectedType(type))
                {
                    throw new SerializationException("Type not allowed in QuickSeat configuration: " + typeName);
                }

                return type;
            }

            /// <summary>
            /// Checks run in order: arrays defer to their element type, delegates are rejected, and
            /// every generic argument must pass before the assembly check, so a generic type from
            /// this program's own assemblies is still refused if it carries a disallowed argument.
            /// </summary>
            private static bool IsExpectedType(Type type)
            {
                if (type.IsArray)
                {
                    return IsExpectedType(type.GetElementType());
                }

                if (typeof(Delegate).IsAssignableFrom(type))
                {
                    return false;
                }

                // For example, List<BasicTable> passes because BasicTable comes from this assembly
                // and List<> belongs to System.Collections.Generic, while a generic type carrying
                // a delegate argument fails here.
                if (type.IsGenericType && !type.GetGenericArguments().All(IsExpectedType))
                {
                    return false;
                }

                if (type.Assembly == typeof(BasicLobbyView).Assembly || type.Assembly == typeof(ServiceLocator).Assembly)
                {
                    return true;
                }

                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                    type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(DateTimeOffset))
                {
                    return true;
                }

                // Nullable<T> arguments were already checked above, so any Nullable that reaches
                // this point is accepted.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    return true;
                }

                // Any other type from System.Collections, System.Collections.Generic or
                // System.Collections.ObjectModel is accepted; any other namespace is refused.
                return type.Namespace == "System.Collections" ||
                       type.Namespace == "System.Collections.Generic" ||
                       type.Namespace == "System.Collections.ObjectModel";
            }
        }
    }
}
