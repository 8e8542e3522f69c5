/*
 * Shows recorded poker sessions loaded through PlayerStats in a filterable, sortable list, and
 * turns the hands of the selected sessions into two statistics grids. Window_Loaded loads the
 * sessions and binds the list. It attaches FilterSessions to the list's default collection view,
 * restores the saved filter settings and builds empty grids. The Analyze button copies the
 * selected sessions' hands into m_HandList. ActionsAnaliyze then counts actions per street into
 * m_ActionGrid, and CardsAnaliyze counts hands and wins per hole-card combination into the 13x13
 * m_CardGrid. The public Get* methods turn single cells into text, tooltip parts, brushes and
 * resource keys, using m_LessInfo and the filter radio buttons. Sessions can be exported to and
 * imported from a file that holds a FileHeader followed by PlayerSession objects, and the filter
 * settings are saved to GameOptionsManager when the window unloads.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Data;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR.Game.Common;
using TORRILOR.Game.Poker;
using TORRILOR.Localization;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.View;

using CommonUI.Dialogs.Content;

using PokerClient.UI.Dialogs.Content;

#endregion

namespace PokerClient.UI.Windows
{
	/// <summary>
	/// Interaction logic for PlayerStatsWindow.xaml
	/// </summary>
	public partial class PlayerStatsWindow : DialogContentBase, INotifyPropertyChanged
	{
        #region Command Declarations

        /// <summary>
        /// Routed commands that the constructor binds to the Execute* handlers below; any element
        /// in this window that raises one of them reaches the matching handler.
        /// </summary>
        public static readonly ICommand OpenCommand = new RoutedUICommand("OpenCommand", "OpenCommand", typeof(PlayerStatsWindow));
        public static readonly ICommand ImportCommand = new RoutedUICommand("ImportCommand", "ImportCommand", typeof(PlayerStatsWindow));
        public static readonly ICommand ExportCommand = new RoutedUICommand("ExportCommand", "ExportCommand", typeof(PlayerStatsWindow));
        public static readonly ICommand ExitCommand = new RoutedUICommand("ExitCommand", "ExitCommand", typeof(PlayerStatsWindow));

        #endregion

        #region Constants

        /// <summary>
        /// Number of ActionData cells in each action grid row (indices 0 to 18). Column 0 holds the
        /// street count, and the full-view columns reach 18 when a Raise follows a Raise (14 + 4).
        /// </summary>
        private const int ACTION_COL = 19;
        /// <summary>
        /// Number of action grid rows, one per street slot. Deal/BringIn use row 0,
        /// Flop/ThirdStreet row 1, Turn/FourthStreet row 2, River/FifthStreet row 3 and Vela row 4.
        /// </summary>
        private const int ACTIONS_ROW = 5;
        /// <summary>
        /// Rank count for the 13x13 hole-card grid. A rank value r maps to index |r - 12|, so rank
        /// 12 lands in row or column 0.
        /// </summary>
        private const int CARDS_COUNT = 13;
        /// <summary>
        /// Highest column used by the condensed ("less info") view; columns 1 to 6 are the only
        /// ones that carry Count2 values.
        /// </summary>
        private const int ACTIONSMALLGRID_COL = 6;

        #endregion

        #region Local Variables

        /// <summary>
        /// When true, cells read Count2 and BckgBrush2 (the condensed view) instead of Count and
        /// BckgBrush. It is set by the Less/More info handlers and restored by HandleUserSettings.
        /// </summary>
        private bool m_LessInfo = false;
        /// <summary>
        /// Set to true for the duration of a header-click sort and reset afterwards.
        /// </summary>
        private bool m_Sorting = false;
        /// <summary>
        /// Static handle to the open window. The constructor sets it, Window_Unloaded clears it,
        /// and GetRankColor resolves its brushes through it.
        /// </summary>
        private static PlayerStatsWindow m_This;

        /// <summary>
        /// Owns the loaded SessionList. The list stays null when Load fails, and several handlers
        /// check for that before touching it.
        /// </summary>
        private PlayerStats m_PlayerStats;
        /// <summary>
        /// Showdown counters, reset by ActionClearData and raised per Showdown/Win action in
        /// ActionsAnalyzePlayerHand. A Win counts toward both totals.
        /// </summary>
        private int         m_ShowdownTotal;
        private int         m_ShowdownWinTotal;
        /// <summary>
        /// Default view of the session list's ItemsSource; it carries the FilterSessions predicate
        /// and the CurrentChanged hook set in Window_Loaded.
        /// </summary>
        private ListCollectionView m_CurrentListView;
        /// <summary>
        /// Sort state: clicking the same header again flips m_LastDirection, while a different
        /// header starts at Ascending and loses its arrow template.
        /// </summary>
        private GridViewColumnHeader m_LastHeaderClicked = null;
        private ListSortDirection m_LastDirection = ListSortDirection.Ascending;
        /// <summary>
        /// Trace window, created only when PlayerStats.ShowRecordedActionInTestWindow is set; every
        /// use below checks the same flag first.
        /// </summary>
        private TestWnd m_TestWnd;

        #endregion

        /// <summary>
        /// Raised through OnPropertyChanged by the two hand-count properties, which totalHands and
        /// selectedHands read once Window_Loaded points their DataContext at this window.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public static PlayerStatsWindow This  { get { return m_This; } }

        private int m_HandsTotalCount;
        /// <summary>
        /// Total of PlayerHandList.Count over the sessions that pass the filter. CurrentViewChanged
        /// and RefreshButton_Click recompute it, and DeleteButton_Click subtracts the deleted
        /// hands.
        /// </summary>
        public int HandsTotalCount  
        {
            get
            {
                return m_HandsTotalCount; 
            }
            set 
            {
                m_HandsTotalCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HandsTotalCount")); 
            } 
        }
        private int m_HandsSelectedCount;
        /// <summary>
        /// Hands in the currently selected sessions. Each assignment, including every += in
        /// SessionList_SelectionChanged, raises a change notification.
        /// </summary>
        public int HandsSelectedCount
        {
            get
            {
                return m_HandsSelectedCount;
            }
            set
            {
                m_HandsSelectedCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HandsSelectedCount"));
            }
        }


        /// <summary>
        /// Passes through the PlayerStats list, so it is null until Load succeeds.
        /// </summary>
        public ObservableCollection<PlayerSession>
			PlayerSessionList
        {
			get
            {
				return m_PlayerStats.SessionList;
			}
		}

        /// <summary>
        /// Action statistics, ACTIONS_ROW rows of ACTION_COL cells. ShowEmptyActionGrid allocates
        /// the cells; ActionClearData and the analysis only index into them, so the grid must be
        /// built first.
        /// </summary>
        private ObservableCollection<ObservableCollection<ActionData>> m_ActionGrid = new ObservableCollection<ObservableCollection<ActionData>>();
        /// <summary>
        /// Hole-card statistics, 13 rows of 13 CardData. Cells above the diagonal (row index &lt;
        /// column index) are suited, cells below it are offsuit, and the diagonal holds pairs.
        /// </summary>
        private ObservableCollection<ObservableCollection<CardData>> m_CardGrid = new ObservableCollection<ObservableCollection<CardData>>();
        /// <summary>
        /// Hands taken from the selected sessions by LoadSelectedHands. Both analyses and the
        /// position/round check box handlers work from this list without re-reading the selection.
        /// </summary>
        private ObservableCollection<PlayerHand> m_HandList = new ObservableCollection<PlayerHand>();

        #endregion

        #region PlayerStatsWindow Interface

        public PlayerStatsWindow()
            : base(new CommonUI.Layouts.WindowLayoutIdentifier("PlayerStatsWindow", true))
		{
			this.InitializeComponent();

            // The window publishes itself before anything else so that the static This is usable
            // while the rest of the window is set up.
            m_This = this;
            // The PlayerStats instance starts without sessions; LoadSessions fills it when the
            // window loads.
            m_PlayerStats = new PlayerStats(false);

            // The trace window must exist before Window_Loaded shows it and before the analysis
            // writes to it, which is why it is created here under the same flag.
            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
               m_TestWnd = new TestWnd();
            }

            // 1. Declare the bindings
            this.CommandBindings.Add(new CommandBinding(OpenCommand, ExecuteOpenCommand));
            this.CommandBindings.Add(new CommandBinding(ImportCommand, ExecuteImportCommand));
            this.CommandBindings.Add(new CommandBinding(ExportCommand, ExecuteExportCommand));
            this.CommandBindings.Add(new CommandBinding(ExitCommand, ExecuteExitCommand));
		}

        /// <summary>
        /// Text for one action cell. In column 0, row 0 shows the raw number of hands dealt, and
        /// rows 1 to 4 show the share of dealt hands that reached that street. Other columns show
        /// the share of the row's column-0 count. Example: 40 dealt and 10 reaching the flop gives
        /// "25%" in row 1, column 0; 3 flop checks then give "30%". A zero count yields an empty
        /// string.
        /// </summary>
        public String GetActionCellData(ActionData ad)
        {
            String sPlayers = String.Empty;
            Int32 iCount = ad.Count;

            if (ad.col == 0)
            {
                if (ad.row == 0)
                {
                    if (iCount != 0)
                    {
                        sPlayers = iCount.ToString();
                    }
                }
                else
                {
                    if (iCount != 0)
                    { 
                        // The denominator for street rows is the dealt-hands count in row 0,
                        // column 0.
                        double d = m_ActionGrid[0][0].Count;
                        double PlayerPercent = (iCount/d) * 100;
                        Int32 i = (Int32)PlayerPercent;

                        // Percentages whose fraction is under 0.05 print with no decimals and all
                        // others with one, using the invariant culture. For example, 25.02 prints
                        // as "25%" and 33.33 as "33.3%".
                        if (PlayerPercent-i < 0.05)
                        {
                            sPlayers = String.Format("{0}%", PlayerPercent.ToString("0", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sPlayers = String.Format("{0}%", PlayerPercent.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            else
            {
                // In the condensed view only columns 1 to 6 have Count2 data. Columns 7 and up get
                // a count of 0 and render as an empty cell.
                if( m_LessInfo )
                {
                    iCount = 0;
                    if (ad.col >= 0 && ad.col <= ACTIONSMALLGRID_COL)
                    {
                        iCount = ad.Count2;
                    }
                }

                if (iCount != 0)
                { 
                    // Off column 0, the denominator is the count of hands that reached this row's
                    // street.
                    double d = m_ActionGrid[ad.row][0].Count;
                    double PlayerPercent = (iCount / d) * 100;
                    Int32 i = (Int32)PlayerPercent;

                    if (PlayerPercent - i < 0.05)
                    {
                        sPlayers = String.Format("{0}%", PlayerPercent.ToString("0", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        sPlayers = String.Format("{0}%", PlayerPercent.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }

            return sPlayers;
        }

        /// <summary>
        /// Tooltip pieces for an action cell, asked for one part at a time: part 1 is the count,
        /// part 2 is "/", and any other part is the denominator. For example, 3 of 10 yields "3",
        /// "/" and "10". The cell in row 0, column 0 returns only part 1, and a zero count returns
        /// empty for every part.
        /// </summary>
        public String GetActionCellTooltip(ActionData ad, int part)
        {
            String text = String.Empty;
            Int32 iCount = ad.Count;

            if( m_LessInfo )
            {
                // The condensed view swaps in Count2 before the zero test. In column 0, Count2
                // rises together with Count, so that cell reads the same in both views.
                iCount = ad.Count2;
            }

            if (iCount == 0)
            {
                return text;
            }

            if (ad.col == 0)
            {
                if (ad.row == 0)
                {
                        text = String.Format("{0}", iCount.ToString());
                        if( part == 1 )
                        {
                            return iCount.ToString();
                        }
                        else
                        {
                            return String.Empty;
                        }
                }
                else
                {
                    // For rows 1 to 4 in column 0, the denominator is the dealt-hands count, as in
                    // GetActionCellData.
                    Int32 i = m_ActionGrid[0][0].Count;

                    if (part == 1)
                    {
                        return iCount.ToString();
                    }
                    else if (part == 2)
                    {
                        return "/";
                    }
                    else
                    {
                        return i.ToString();
                    }
                }
            }
            else
            {
                if (m_LessInfo)
                {
                    iCount = 0;
                    if (ad.col >= 0 && ad.col <= ACTIONSMALLGRID_COL)
                    {
                        iCount = ad.Count2;
                    }
                }

                // For other columns, the denominator is the street count in column 0 of the same
                // row.
                Int32 i = m_ActionGrid[ad.row][0].Count;

                if (part == 1)
                {
                    return iCount.ToString();
                }
                else if (part == 2)
                {
                    return "/";
                }
                else
                {
                    return i.ToString();
                }
            }
        }

        /// <summary>
        /// Picks the background for the current view; ShowEmptyActionGrid assigns both brushes per
        /// column.
        /// </summary>
        public Brush GetActionCellColor(ActionData ad)
        {
            if (m_LessInfo)
            {
                return ad.BckgBrush2;
            }
            return ad.BckgBrush;
        }

        /// <summary>
        /// Colors the rank label: a pair when the first two characters of HoleCards match,
        /// otherwise suited or offsuit by the Suited flag. This relies on SetHoleCards having put
        /// at least two rank characters into HoleCards.
        /// </summary>
        public SolidColorBrush GetRankColor(CardData cd)
        {
            char[] ar1 = cd.HoleCards.ToCharArray();
            if (ar1[0] == ar1[1])
            {
                return (SolidColorBrush)This.FindResource("rankPairColor");
            }

            else if (cd.Suited == true)
            {
                return (SolidColorBrush)This.FindResource("rankSuitedColor");
            }

            return (SolidColorBrush)This.FindResource("rankOffsuitColor");
        }

        /// <summary>
        /// Maps the win ratio of a visible cell to a background resource key in quarter steps and
        /// stores that key in cd.ImagePath as it returns it. For example, 3 wins in 8 hands is
        /// 0.375, which gives the Win50 key. Cells hidden by IsCardCellVisible get the Win0 key.
        /// </summary>
        public String GetCardCellColor(CardData cd)
        {
            if (IsCardCellVisible( cd ))
            {
                double d = (double)(cd.WinCount) / (double)(cd.Count);

                if (d < 0.25)
                {
                    cd.ImagePath = "DialogTemplate/DataWin25PanelBackgroundBrush";
                    return cd.ImagePath;
                }
                else if (d < 0.50)
                {
                    cd.ImagePath = "DialogTemplate/DataWin50PanelBackgroundBrush";
                    return cd.ImagePath;
                }
                else if (d < 0.75)
                {
                    cd.ImagePath = "DialogTemplate/DataWin75PanelBackgroundBrush";
                    return cd.ImagePath;
                }
                else if (d >= 0.75)
                {
                    cd.ImagePath = "DialogTemplate/DataWin100PanelBackgroundBrush";
                    return cd.ImagePath;
                }
            }

            return "DialogTemplate/DataWin0PanelBackgroundBrush";
        }

        /// <summary>
        /// Same quarter-step buckets as GetCardCellColor, but it returns value-text style keys and
        /// writes nothing back to the cell.
        /// </summary>
        public String GetCardValueFont(CardData cd)
        {
            if (IsCardCellVisible(cd))
            {
                double d = (double)(cd.WinCount) / (double)(cd.Count);

                if (d < 0.25)
                {
                    return "DialogTemplate/DataWin25PanelValue";
                }
                else if (d < 0.50)
                {
                    return "DialogTemplate/DataWin50PanelValue";
                }
                else if (d < 0.75)
                {
                    return "DialogTemplate/DataWin75PanelValue";
                }
                else if (d >= 0.75)
                {
                    return "DialogTemplate/DataWin100PanelValue";
                }
            }

            return "DialogTemplate/DataWin0PanelValue";
        }

        /// <summary>
        /// Chooses the rank-label style key by win ratio and by pair or non-pair, without checking
        /// visibility. With Count 0, 0.0/0.0 is NaN, every comparison below is false, and control
        /// reaches the Win0 keys at the end.
        /// </summary>
        public String GetCardFont(CardData cd)
        {
            {
                double d = (double)(cd.WinCount) / (double)(cd.Count);

                if (d < 0.25)
                {
                    if (!cd.IsPair)
                    {
                        return "DialogTemplate/DataWin25PanelNormal";
                    }
                    else
                    {
                        return "DialogTemplate/DataWin25PanelPair";
                    }
                }
                else if (d < 0.50)
                {
                    if (!cd.IsPair)
                    {
                        return "DialogTemplate/DataWin50PanelNormal";
                    }
                    else
                    {
                        return "DialogTemplate/DataWin50PanelPair";
                    }
                }
                else if (d < 0.75)
                {
                    if (!cd.IsPair)
                    {
                        return "DialogTemplate/DataWin75PanelNormal";
                    }
                    else
                    {
                        return "DialogTemplate/DataWin75PanelPair";
                    }
                }
                else if (d >= 0.75)
                {
                    if (!cd.IsPair)
                    {
                        return "DialogTemplate/DataWin100PanelNormal";
                    }
                    else
                    {
                        return "DialogTemplate/DataWin100PanelPair";
                    }
                }
            }

            if (!cd.IsPair)
            {
               return "DialogTemplate/DataWin0PanelNormal";
            }
           return "DialogTemplate/DataWin0PanelPair";
        }

        /// <summary>
        /// Builds the win-percentage tooltip for a visible cell with the same under-0.05 rounding
        /// rule as the action grid; for example, 1 win of 3 gives "33.3%". A WinCount of 0 yields
        /// "0%" directly. The method also rewrites cd.ImagePath from d before returning.
        /// </summary>
        public String GetCardCellTooltip(CardData cd)
        {
            if (IsCardCellVisible(cd))
            {
                double d = 0;
                String PlayerPercentStr = String.Empty;

                if (cd.Count != 0)
                {
                    if (cd.WinCount == 0)
                    {
                        PlayerPercentStr = "0%";
                    }
                    else
                    {
                        d = ((double)(cd.WinCount) / (double)(cd.Count)) * 100;
                        Int32 i = (Int32)d;

                        if( d-i < 0.05 )
                        {
                            PlayerPercentStr = String.Format("{0}%", d.ToString("0", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            PlayerPercentStr = String.Format("{0}%", d.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }
                }

                if (cd.Count == 0)
                {
                    cd.ImagePath = "DialogTemplate/DataWin0PanelBackgroundBrush";
                    return PlayerPercentStr;
                }
                else if (d < 0.25)
                {
                    cd.ImagePath = "DialogTemplate/DataWin25PanelBackgroundBrush";
                    return PlayerPercentStr;
                }
                else if (d < 0.50)
                {
                    cd.ImagePath = "DialogTemplate/DataWin50PanelBackgroundBrush";
                    return PlayerPercentStr;
                }
                else if (d < 0.75)
                {
                    cd.ImagePath = "DialogTemplate/DataWin75PanelBackgroundBrush";
                    return PlayerPercentStr;
                }
                else if (d >= 0.75)
                {
                    cd.ImagePath = "DialogTemplate/DataWin100PanelBackgroundBrush";
                    return PlayerPercentStr;
                }
            }

             return String.Empty;
        }

        /// <summary>
        /// Splits the win figure into two displayed parts for a visible cell: part 1 is the win
        /// count and any other part is "/" followed by the hand count. For example, 3 wins of 8
        /// yields "3" and "/8". Hidden or empty cells yield an empty string.
        /// </summary>
        public String GetCardCellData(CardData cd, int part)
        {
            String text = String.Empty;

            if (IsCardCellVisible(cd))
            {
                if (cd.Count != 0)
                {
                    if (part == 1)
                    {
                        text = cd.WinCount.ToString();
                    }
                    else
                    {
                        text = String.Format("/{1}", cd.WinCount, cd.Count);
                    }
                }
            }

            return text;
        }

        #endregion

        #region Command Handlers

        private void ExecuteOpenCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Implements Import command
        /// </summary>
        private void ExecuteImportCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Asks for a file, confirms the import, then reads it. If an exception occurs partway
            // through, it is only logged: sessions already handed to PlayerStats.ImportSession
            // remain imported, and the list is not reloaded.
            try 
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Title = new TranslatedText(TranslationId.PstatImportFileTitle).ToString();
                // An OpenFileDialog filter is a "description|pattern" pair; only *.sts files are
                // offered.
                fileDialog.Filter = "Player Stats File |*.sts";

                if (fileDialog.ShowDialog() == true && fileDialog.FileName != String.Empty)
                {
                    String caption = new TranslatedText(TranslationId.PstatImportTitle).ToString();
                    // Answering No leaves the stored sessions untouched.
                    if ( MessageBox.Show ( new TranslatedText(TranslationId.PstatImportQuestion).ToString(), caption, MessageBoxButton.YesNo ) == MessageBoxResult.No )
                    {
                        return;
                    }

                    ImportSessions(fileDialog.FileName);
                }
            }
            catch(Exception ex) 
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Implements Export command
        /// </summary>
        private void ExecuteExportCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Export writes only the sessions selected in the list; with no selection it shows a
            // message and stops before any file dialog opens.
            try 
            {
                String caption = new TranslatedText(TranslationId.PstatExportTitle).ToString();
                if (sessionList.SelectedItems.Count < 1)
                {
                    MessageBox.Show(new TranslatedText(TranslationId.LobbyPstatNoSelection).ToString(), caption);
                    return;
                }

                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Title = new TranslatedText(TranslationId.PstatExportFileTitle).ToString();
                fileDialog.Filter = "Player Stats File |*.sts";
                
                if(fileDialog.ShowDialog() == true && fileDialog.FileName != String.Empty)
                {
                    List<PlayerSession> sessions = new List<PlayerSession>();
                    // The selection is copied into a plain list so ExportSessions receives a fixed
                    // set of sessions.
                    foreach(PlayerSession ps in sessionList.SelectedItems)
                    {
                        sessions.Add(ps);
                    }
                    ExportSessions(sessions, fileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Implements Exit command
        /// </summary>
        private void ExecuteExitCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The Exit command closes the dialog with an OK result.
            this.Close(PDialogResult.OK);
        }

        /// <summary>
        /// Reads the .sts layout that ExportSessions writes: one FileHeader object, then
        /// PlayerSession objects back to back until the end of the stream. Each session goes to the
        /// static PlayerStats.ImportSession, and the list is reloaded once the file is closed.
        /// </summary>
        private void ImportSessions(String filePath)
        {
            FileStream fs;
            PlayerSession ps;
            BinaryFormatter formatter;
            FileHeader fh;

            fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                formatter = new BinaryFormatter();
                // Simple assembly style lets the formatter load types without requiring the exact
                // assembly version that was serialized; the binder from BasicLobbyView decides how
                // type names are resolved.
                formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                formatter.Binder = new PokerClient.UI.LobbyViews.BasicLobbyView.QuickSeatBinder();

                // The header is read first so the loop starts at the first session object.
                fh = (FileHeader)formatter.Deserialize(fs);

                // The loop stops at end of stream, or earlier if a deserialized session is null.
                while (fs.Position < fs.Length)
                {
                    ps = (PlayerSession)formatter.Deserialize(fs);
                    if (ps == null)
                    {
                        break;
                    }
                    PlayerStats.ImportSession(ps);
                }
            }
            finally
            {
                // The file is closed even when deserialization throws, but the refresh below runs
                // only after a complete read.
                fs.Close();
            }
            // Reloads the sessions and re-selects those that were selected before the import.
            RefreshSessionList();
        }

        /// <summary>
        /// Writes a FileHeader stamped with PlayerStats.FileVersion and the current time as both
        /// start and end date, then each session in list order, which is the order ImportSessions
        /// reads them back. FileMode.Create replaces an existing file.
        /// </summary>
        private void ExportSessions(List<PlayerSession> sessions, String filePath)
        {
            FileStream              fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            BinaryFormatter         formatter = new BinaryFormatter();
            FileHeader              fh = new FileHeader();

            fh.FileVersion = PlayerStats.FileVersion;
            fh.StartDate = DateTime.Now;
            fh.EndDate = DateTime.Now;

            formatter.Serialize(fs, fh);

            foreach (PlayerSession ps in sessions)
            {
                formatter.Serialize(fs, ps);
            }
            formatter = null;

            fs.Flush();
            fs.Close();
         }

        #endregion
        #region View Events
        
        /// <summary>
        /// Load event for this view
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The hand-count text elements bind to this window's HandsTotalCount and
            // HandsSelectedCount.
            totalHands.DataContext = this;
            selectedHands.DataContext = this;

            // A null list after loading means Load failed; LoadSessions has already shown a
            // message and disabled the controls, so no bindings or filters are set up.
            LoadSessions();
            if (m_PlayerStats.SessionList == null)
            {
                return;
            }

            // An empty but loaded list dims the main grid and shows the message, but setup
            // continues so a later refresh can fill it.
            if (m_PlayerStats.SessionList.Count < 1)
            {
                mainGrid.Opacity = 0.2;
                msgTextBlock.Visibility = Visibility.Visible;
            }

            // PlayerStats calls this static delegate when its stored sessions change. Assigning it
            // replaces any earlier target, and Window_Unloaded clears it.
            PlayerStats.Refresh = new PlayerStats.RefreshDelegate(this.RefreshEvent);
            sessionList.DataContext = m_PlayerStats.SessionList;

			// Now apply our filter to the session list.

            m_CurrentListView = CollectionViewSource.GetDefaultView(sessionList.ItemsSource) as ListCollectionView;
            // GetDefaultView returns the same view object for the same source collection, so this
            // filter and the sort descriptions set by the header handler apply wherever this file
            // refreshes that view.
            m_CurrentListView.Filter = new Predicate<object>(FilterSessions);
            // When the view's current item changes, the total hand count is recomputed from the
            // filtered items.
            m_CurrentListView.CurrentChanged += new EventHandler(CurrentViewChanged);

            // Restores combo, check box and radio selections from GameOptionsManager before the
            // grids are built.
            HandleUserSettings(false);

            // Allocates the grid cells that ActionClearData, CardsClearData and the analysis later
            // index into.
            ShowEmptyActionGrid();
            ShowEmptyCardGrid();

            // The tips dialog opens on load unless the player has turned it off.
            if (!ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatDonShowTipsDlg)
            {
                ShowDidYouKnowDialog(false);
            }

            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
                m_TestWnd.Show();
            }
		}

        /// <summary>
        /// Loads sessions behind a wait cursor that the finally block resets even if Load throws. A
        /// null list shows the load-issue message and disables the filters with empty grids. An
        /// empty list disables them, and a non-empty list enables them and undims the grid.
        /// </summary>
        private void LoadSessions()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                m_PlayerStats.Load();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
          
            if (m_PlayerStats.SessionList == null)
            {
                MessageBox.Show(new TranslatedText(TranslationId.LobbyPstatLoadIssue).ToString());
                EnableControls(false, true);
                return;
            }

            if (m_PlayerStats.SessionList.Count == 0)
            {
                EnableControls(false, true);
            }
            else
            {
                EnableControls(true, true);
                mainGrid.Opacity = 1;
                msgTextBlock.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Unload event for this view
        /// </summary>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Teardown: the settings are saved only when a list was loaded. The list is emptied,
            // the PlayerStats refresh hook is detached, and the static This is cleared so no stale
            // window is reachable.
            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
                m_TestWnd.Close();
            }
            if (m_PlayerStats.SessionList != null)
            {
                HandleUserSettings(true);
                m_PlayerStats.SessionList.Clear();
            }
            PlayerStats.Refresh = null;

			m_This = null;
        }

        /// <summary>
        /// BeginInvoke queues the reload on this window's dispatcher, so RefreshButton_Click always
        /// runs on the UI thread. The null event args are never read there.
        /// </summary>
        public void RefreshEvent()
        {
            // Raised by PlayerStats after the stored sessions change, also from a table's thread:
            // reloads as the Refresh button does.
            Dispatcher.BeginInvoke(new System.Action(() => this.RefreshButton_Click(this, null)));
        }

        /// <summary>
        /// Sorting, when a gridviewcolumn header is clicked
        /// </summary>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Sorting runs only when more than one session is shown; a single item leaves headers
            // and sort descriptions unchanged.
            if (sessionList.Items.Count > 1)
            {
                m_Sorting = true;

                GridViewColumnHeader headerClick = e.OriginalSource as GridViewColumnHeader;
                if (headerClick != null && headerClick.Role != GridViewColumnHeaderRole.Padding)
                {
                    ListSortDirection direction;

                    // The first click on a header sorts ascending, and each further click on the
                    // same header toggles the direction.
                    if (headerClick != m_LastHeaderClicked)
                    {
                        direction = ListSortDirection.Ascending;
                    }
                    else
                    {
                        if (m_LastDirection == ListSortDirection.Ascending)
                        {
                            direction = ListSortDirection.Descending;
                        }
                        else
                        {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    // The clicked header's text is matched against the translated column titles to
                    // find the property path. Headers that match none of the titles, such as the
                    // padding header, do not sort.
                    String sObjectValue = headerClick.Column.Header.ToString();
                    String sdataMember = String.Empty;

                    if (sObjectValue == new TranslatedText( TranslationId.LobbyPstatTable).ToString())
                    {
                        sdataMember = "TableDesc";
                    }
                    else if (sObjectValue == new TranslatedText(TranslationId.LobbyPstatHandTime).ToString())
                    {
                        sdataMember = "StartTime";
                    }
                    else if (sObjectValue == new TranslatedText(TranslationId.LobbyPstatBuyIn).ToString())
                    {
                        sdataMember = "BuyIn";
                    }
                    else if (sObjectValue == new TranslatedText(TranslationId.LobbyPstatCountHandPlayed).ToString())
                    {
                        // A dotted property path, so sessions sort by the size of their hand list.
                        sdataMember = "PlayerHandList.Count";
                    }

                    if (sdataMember != String.Empty)
                    {
                        ICollectionView dataView = CollectionViewSource.GetDefaultView(sessionList.ItemsSource);
                        // Only one sort key is kept at a time; Refresh re-sorts the view
                        // immediately.
                        dataView.SortDescriptions.Clear();
                        SortDescription sd = new SortDescription(sdataMember, direction);
                        dataView.SortDescriptions.Add(sd);
                        dataView.Refresh();

                        if (direction == ListSortDirection.Ascending)
                        {
                            // The arrow templates come from this window's resources, and the
                            // previously sorted header loses its arrow so only one header shows
                            // one.
                            headerClick.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                        }
                        else
                        {
                            headerClick.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                        }

                        if (m_LastHeaderClicked != null && m_LastHeaderClicked != headerClick)
                        {
                            m_LastHeaderClicked.Column.HeaderTemplate = null;
                        }

                        m_LastHeaderClicked = headerClick;
                        m_LastDirection = direction;
                    }
                }
                m_Sorting = false;
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the count properties when anything is subscribed.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Filter the session list
        /// </summary>
        private void FilterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns when sessionList hasn't been assigned yet, so the filter steps below never
            // run without the list.
            if (sessionList == null)
            {
                return;
            }

            // Changing the format rebuilds the buy-in choices: index 0 offers only "Any", index 1
            // offers three ring options, and any other index offers six tournament options. The
            // saved buy-in index for that format is then restored.
            if (formatType == sender)
            {
                // Clearing the items also drops buyinType's selection to -1, and the -1 guard
                // below keeps that from overwriting the saved choice.
                buyinType.Items.Clear();
                if (formatType.SelectedIndex == 0) // Any
                {
                    buyinType.Items.Add(new TranslatedText(TranslationId.WordAny).ToString());
                    buyinType.SelectedIndex = 0;
                }
                else if (formatType.SelectedIndex == 1) // Ring
                {
                    buyinType.Items.Add(new TranslatedText(TranslationId.WordAny).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatRingUSD).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatRingPlayMoney).ToString());

                    buyinType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRingCurrencyType;
                }
                else
                {
                    buyinType.Items.Add(new TranslatedText(TranslationId.WordAny).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatTourUSDMelrozo).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatTourPlayMoneyMelrozo).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatTourUSDOther).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatTourPlayMoneyOther).ToString());
                    buyinType.Items.Add(new TranslatedText(TranslationId.PstatTourCasinoPoints).ToString());

                    buyinType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsTourCurrencyType;
                }
            }
            else if (buyinType == sender)
            {
                // A buy-in choice is stored per format (ring at index 1, tournament at index 2),
                // so each format remembers its own currency filter.
                if (buyinType.SelectedIndex != -1)
                {
                    if (formatType.SelectedIndex == 1)
                    {
                        ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRingCurrencyType = buyinType.SelectedIndex;
                    }
                    else if (formatType.SelectedIndex == 2)
                    {
                        ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsTourCurrencyType = buyinType.SelectedIndex;
                    }
                }
            }

            ICollectionView dataView = CollectionViewSource.GetDefaultView(sessionList.ItemsSource);

            if (dataView != null)
            {
                // Refreshing the view re-runs FilterSessions on every session with the new combo
                // values.
                dataView.Refresh();
            }

            // The game type may have changed, so the position check boxes and the action row
            // labels are updated for Telesina.
            ShowHidePositionPanel();
            UpdateActionGridForTelesinaIfNeeded();
        }

        /// <summary>
        /// Filter the session list
        /// </summary>
        private bool FilterSessions(object item)
        {
            // A session stays visible only when it passes every active filter below; index 0 of
            // the format, limit, buy-in and max-players combos means "any" and skips that test.
            PlayerSession ps = (PlayerSession)item;
            PokerEventType EventTYpe = default(PokerEventType);

            if (formatType.SelectedIndex > 0)
            {
                // The format index is used directly as the PokerEventType value, so index 1 must
                // equal PokerEventType.Ring for the currency test below to pick the ring mapping.
                EventTYpe = (PokerEventType)formatType.SelectedIndex;

                if (ps.EventType != EventTYpe)
                {
                    return false;
                }
            }

            // The game type is always tested, with no "any" option: index 0 is Texas Hold'em, 1
            // Omaha, 2 Omaha Hi-Lo, 3 Telesina, and anything else also falls back to Texas
            // Hold'em.
            PokerGameType GameType = PokerGameType.TexasHoldem;
            if (gameType.SelectedIndex == 1)
            {
                GameType = PokerGameType.Omaha;
            }
            else if (gameType.SelectedIndex == 2)
            {
                GameType = PokerGameType.OmahaHiLo;
            }
            else if (gameType.SelectedIndex == 3 )
            {
                GameType = PokerGameType.Telesina;
            }

            if (ps.GameType != GameType)
            {
                return false;
            }

            if (limitType.SelectedIndex > 0)
            {
                // The limit combo has "any" first, so the enum value is the index minus one; for
                // example, index 2 becomes PokerLimitType value 1.
                PokerLimitType Limit = (PokerLimitType)(limitType.SelectedIndex - 1);
                if (ps.LimitType != Limit)
                {
                    return false;
                }
            }

            // The buy-in index maps to PokerCurrencyType differently per format: ring subtracts
            // one and tournament adds one. For example, tournament index 1 gives currency value 2,
            // and ring index 1 gives value 0.
            if (formatType.SelectedIndex > 0 && buyinType.SelectedIndex > 0)
            {
                PokerCurrencyType CurrType;
                if (EventTYpe == PokerEventType.Ring)
                {
                    CurrType = (PokerCurrencyType)(buyinType.SelectedIndex - 1);
                }
                else
                {
                    CurrType = (PokerCurrencyType)(buyinType.SelectedIndex + 1);
                }
                if (ps.CurrencyType != CurrType)
                {
                    return false;
                }
            }

            if (maxPlayersType.SelectedIndex > 0)
            {
                // Max-players indices map to table sizes 2, 4, 6, 8 and 9; any other positive
                // index means 10.
                int iMaxPlayers = 10;

                switch (maxPlayersType.SelectedIndex)
                {
                    case 1: iMaxPlayers = 2;
                        break;
                    case 2: iMaxPlayers = 4;
                        break;
                    case 3: iMaxPlayers = 6;
                        break;
                    case 4: iMaxPlayers = 8;
                        break;
                    case 5: iMaxPlayers = 9;
                        break;
                    default: break;
                }

                if (ps.MaxPlayersPerTable != iMaxPlayers)
                {
                    return false;
                }
            }

            return true;
        }

        private void CurrentViewChanged(object sender, EventArgs e)
        {
            // Zeroing first raises a notification, and the final assignment raises another with
            // the sum over sessionList.Items, the filtered and sorted items.
            HandsTotalCount = 0;
            Int32 iHandsTot = 0;
            foreach (PlayerSession ps in sessionList.Items)
            {
                iHandsTot += ps.PlayerHandList.Count;
            }
            HandsTotalCount = iHandsTot;
        }

        /// <summary>
        /// Checbox click for less info
        /// </summary>
        private void LessInfo_Checked(object sender, RoutedEventArgs e)
        {
            // Switching views only changes which counts and columns are shown; the counts
            // themselves are not recomputed.
            m_LessInfo = true;
            UpdateActionGrid();
        }

        /// <summary>
        /// Checbox click for more info
        /// </summary>
        private void MoreInfo_Checked(object sender, RoutedEventArgs e)
        {
            m_LessInfo = false;
            UpdateActionGrid();
        }

        private void SessionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Recomputed from scratch on each selection change, summing the hand counts of every
            // selected session.
            HandsSelectedCount = 0;
            foreach (PlayerSession ps in sessionList.SelectedItems)
            {
                HandsSelectedCount += ps.PlayerHandList.Count;
            }
        }
        
        private void DidYouKnowButton_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled keeps the click from bubbling further up the element tree.
            ShowDidYouKnowDialog(true);
            e.Handled = true;
        }

        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Deletes the selected sessions through the static PlayerStats.DeleteSessions after an
        /// OK/Cancel warning. When the list becomes empty, the filters are disabled without
        /// rebuilding the grids. The deleted hands are subtracted from the total, and the selection
        /// is cleared whether or not the user confirmed.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            String caption = new TranslatedText(TranslationId.LobbyPstatDeleteTitle).ToString();
            if (sessionList.SelectedItems.Count < 1)
            {
                MessageBox.Show(new TranslatedText(TranslationId.LobbyPstatNoSelection).ToString(), caption);
                return;
            }

            String sMessage = new TranslatedText(TranslationId.LobbyPstatDeleteQuestion).ToString();
            MessageBoxButton button = MessageBoxButton.OKCancel;

            if (MessageBox.Show(sMessage, caption, button, MessageBoxImage.Warning) == MessageBoxResult.OK)
            {
                int iHands = 0;
                List<PlayerSession> sessions = new List<PlayerSession>();
                foreach (PlayerSession ps in sessionList.SelectedItems)
                {
                    sessions.Add(ps);
                    iHands += ps.PlayerHandList.Count;
                }

                PlayerStats.DeleteSessions(sessions);
                if (m_PlayerStats.SessionList.Count == 0)
                {
                    EnableControls(false, false);
                }

                HandsTotalCount -= iHands;
            }
            sessionList.SelectedIndex = -1;
        }

        /// <summary>
        /// Remembers the selection, reloads, and re-selects the remembered sessions that the
        /// reloaded list contains. Contains uses the items' equality, so sessions return selected
        /// only if the reloaded list holds matching items. The total is then recomputed over the
        /// visible items.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            List<PlayerSession> sessions = new List<PlayerSession>();
            foreach (PlayerSession ps in sessionList.SelectedItems)
            {
                sessions.Add(ps);
            }
            LoadSessions();
            if (sessions.Count > 0)
            {
                foreach (PlayerSession ps in sessions)
                {
                    if (sessionList.Items.Contains(ps))
                    {
                        sessionList.SelectedItems.Add(ps);
                    }
                }
            }

            int iHandsTot = 0;
            foreach (PlayerSession ps in sessionList.Items)
            {
                iHandsTot += ps.PlayerHandList.Count;
            }
            HandsTotalCount = iHandsTot;
        }

        private void AnaliyzeButton_Click(object sender, RoutedEventArgs e)
        {
            // The selected sessions' hands are copied into m_HandList first; with no hands the
            // user is told to select sessions and neither grid changes.
            if (LoadSelectedHands() < 1)
            {
                MessageBox.Show(new TranslatedText(TranslationId.LobbyPstatNoSelection).ToString());
                return;
            }
            ActionsAnaliyze();
            CardsAnaliyze();
        }

        private void ActionPositionCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Position check boxes re-run one analysis over the hands already in m_HandList rather
            // than re-reading the selection.
            ActionsAnaliyze();
        }

        private void CardPositionCheckBox_Click(object sender, RoutedEventArgs e)
        {
            CardsAnaliyze();
        }

        private void CardRoundRadioButton_Click(object sender, RoutedEventArgs e)
        {
            CardsAnaliyze();
        }

        private void WinFilterRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // The win-filter buttons change only which card cells IsCardCellVisible lets through,
            // so refreshing the view is enough and no counts are recomputed.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(cardDataGrid.ItemsSource);

            if (dataView != null)
            {
                dataView.Refresh();
            }
        }

        #endregion
        #region Cards Events

        /// <summary>
        /// Recounts the hole-card grid from m_HandList. It does nothing unless the game combo is at
        /// index 0 (Texas Hold'em in FilterSessions), so for other games the grid keeps its last
        /// contents.
        /// </summary>
        private void CardsAnaliyze()
        {
            if (gameType.SelectedIndex != 0)
            {
                return;
            }

            
            // Counts are zeroed on the existing cells before the hands are recounted; an empty
            // hand list rebuilds the empty grid instead.
            CardsClearData();

            if (m_HandList.Count < 1)
            {
                ShowEmptyCardGrid();
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            foreach (PlayerHand hand in m_HandList)
            {
                CardsAnalyzePlayerHand(hand);
            }

            ICollectionView dataView = CollectionViewSource.GetDefaultView(cardDataGrid.ItemsSource);
            if (dataView != null)
            {
                dataView.Refresh();
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }

        private void CardsAnalyzePlayerHand(PlayerHand hand)
        {
            // A hand is counted only if it passes the position and deciding-round filters of the
            // card tab.
            if(IsHandVisibleInCardGrid(hand))
            {
                SetCardData(hand);
            }
        }

        /// <summary>
        /// Places a hand in the rank grid. Suited hands use the higher rank as the row and offsuit
        /// hands use it as the column, so suited combos land above the diagonal and offsuit ones
        /// below it. Example: ranks 12 and 10 suited give row |12-12|=0 and column |10-12|=2, a
        /// cell ShowEmptyCardGrid labels "s". The same ranks offsuit give row 2, column 0. Rank
        /// values must lie in 0 to 12 to fit the grid.
        /// </summary>
        private CardData SetCardData(PlayerHand hand)
        {
            int rowRank = 0;
            int colRank = 0;
    
            int c1= (int)hand.HoleCard[0];
            int c2= (int)hand.HoleCard[1];
    
            if (hand.Suited == 1)
            {
                if (c1 > c2)
                {
                    rowRank = c1;
                    colRank = c2;
                }

                else
                {
                    rowRank = c2;
                    colRank = c1;
                }
            }

            else
            {
                if (c1 > c2)
                {
                    rowRank = c2;
                    colRank = c1;
                }
                else if (c2 > c1)
                {
                    rowRank = c1;
                    colRank = c2;
                }
                else
                {
                    rowRank = c1;
                    colRank = c2;
                }
            }

            int row = Math.Abs(rowRank - CARDS_COUNT + 1);
            int col = Math.Abs(colRank - CARDS_COUNT + 1);
            m_CardGrid[row][col].Count++;
            // Every counted hand raises Count, and WinCount rises as well when IsWinningHand is
            // true.
            bool isWin = IsWinningHand(hand);
            if (isWin)
            {
                m_CardGrid[row][col].WinCount++;
            }
            return null;
    }

        /// <summary>
        /// A hand counts as won when its last recorded action is Muck or Win.
        /// </summary>
        private bool IsWinningHand(PlayerHand hand)
        {
            if (hand.PlayerActionList[hand.PlayerActionList.Count - 1] == PokerActionType.Muck ||
                hand.PlayerActionList[hand.PlayerActionList.Count - 1] == PokerActionType.Win)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A cell is visible when it has hands and its win ratio falls in a checked bucket, or when
        /// "show all" is checked. The buckets are under 0.25, 0.25 to under 0.5, 0.5 to under 0.75,
        /// and 0.75 or more. For example, 2 wins of 8 is 0.25 and belongs to the 25-to-50 bucket.
        /// </summary>
        private bool IsCardCellVisible(CardData cd)
        {
            if (cd.Count > 0)
            {
                double d = (double)(cd.WinCount) / (double)(cd.Count);
                if (d < 0.25 && (winFilter25Less.IsChecked == true || winFilterShawAll.IsChecked == true))
                {
                    return true;
                }
                else if (d >= 0.25 && d < 0.5 && (winFilter25to50.IsChecked == true || winFilterShawAll.IsChecked == true))
                {
                    return true;
                }
                else if (d >= 0.5 && d < 0.75 && (winFilter50to75.IsChecked == true || winFilterShawAll.IsChecked == true))
                {
                    return true;
                }
                else if (d >= 0.75 && (winFilter75Plus.IsChecked == true || winFilterShawAll.IsChecked == true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the actions from the end and returns the round of the first street marker, Win or
        /// Showdown it meets. Example: Deal, Call, Flop, Check, Fold returns Flop, because Fold and
        /// Check are skipped. A list without any marker gives Unknown.
        /// </summary>
        private RoundType FindDecidingRound(PlayerHand hand)
        {
            for (int i = hand.PlayerActionList.Count - 1; i >= 0; i--)
            {
                if (hand.PlayerActionList[i] == PokerActionType.Win)
                {
                    return RoundType.Showdown;
                }
                if (hand.PlayerActionList[i] == PokerActionType.Showdown)
                {
                    return RoundType.Showdown;
                }
                if (hand.PlayerActionList[i] == PokerActionType.River)
                {
                    return RoundType.River;
                }
                if (hand.PlayerActionList[i] == PokerActionType.Turn)
                {
                    return RoundType.Turn;
                }
                if (hand.PlayerActionList[i] == PokerActionType.Flop)
                {
                    return RoundType.Flop;
                }
                if (hand.PlayerActionList[i] == PokerActionType.Deal)
                {
                    return RoundType.PreFlop;
                }
                if (hand.PlayerActionList[i] == PokerActionType.BringIn)
                {
                    return RoundType.BringIn;
                }
                if (hand.PlayerActionList[i] == PokerActionType.ThirdStreet)
                {
                    return RoundType.ThirdStreet;
                }
                if (hand.PlayerActionList[i] == PokerActionType.FourthStreet)
                {
                    return RoundType.FourthStreet;
                }
                if (hand.PlayerActionList[i] == PokerActionType.FifthStreet)
                {
                    return RoundType.FifthStreet;
                }
                if (hand.PlayerActionList[i] == PokerActionType.Vela)
                {
                    return RoundType.Vela;
                }
            }

            return RoundType.Unknown;
        }

        /// <summary>
        /// Zeroes counts and resets backgrounds in place. It indexes all 13x13 cells, so
        /// ShowEmptyCardGrid must have built them.
        /// </summary>
        private void CardsClearData()
        {
            for (int i = 0; i < CARDS_COUNT; i++)
            {
                for (int l = 0; l < CARDS_COUNT; l++)
                {
                    m_CardGrid[i][l].Count = 0;
                    m_CardGrid[i][l].WinCount = 0;
                    m_CardGrid[i][l].ImagePath = "DialogTemplate/DataWin0PanelBackgroundBrush";
                }
            }
        }

        /// <summary>
        /// Rebuilds the card grid from scratch and rebinds it. The outer loop runs rank j from 12
        /// down to 0 into row |j-12|, and the inner loop runs k from 12 down to 0, so each row
        /// reads from the highest rank to the lowest.
        /// </summary>
        private void ShowEmptyCardGrid()
        {
            m_CardGrid.Clear();
            for (int j = CARDS_COUNT - 1; j >= 0; j--)
            {
                m_CardGrid.Add(new ObservableCollection<CardData>());
                for (int k = 12; k >= 0; k--)
                {
                    CardData cd = new CardData();
                    cd.Count = 0;
                    cd.WinCount = 0;
                    SetHoleCards(ref cd, j, k);
                    if (k < j)
                    {
                        cd.Suited = true;
                    }
                    cd.ImagePath = "DialogTemplate/DataWin0PanelBackgroundBrush";
                    int num = Math.Abs(j - (CARDS_COUNT - 1));
                    m_CardGrid[num].Add(cd);
                }
            }
            cardDataGrid.ItemsSource = m_CardGrid;
        }

        /// <summary>
        /// Labels a cell from the two ranks: row rank above column rank gives an "s" suffix and
        /// Suited, below gives "o", and equal ranks mark a pair with no suffix. The rank text
        /// itself comes from PlayerStats.ConvertRankToString.
        /// </summary>
        private void SetHoleCards(ref CardData cd, int row, int col)
        {
            String suited = String.Empty;
            if (row < col)
            {
                suited = "o";
                cd.Suited = false;
            }
            else if (row > col)
            {
                suited = "s";
                cd.Suited = true;
            }
            else if (row == col)
            {
                cd.IsPair = true;
            }

            String sStr = m_PlayerStats.ConvertRankToString(row, col);
            cd.HoleCards = String.Format("{0}{1}", sStr, suited);
        }

        #endregion

        #region Actions Events

		/// <summary>
		/// Recounts the action grid from m_HandList. Only hands whose position check box (set 1) is
		/// checked are analyzed, and the showdown cells, row labels and grid view are updated
		/// afterwards.
		/// </summary>
		private void ActionsAnaliyze()
		{
            ActionClearData();
			
			if( m_HandList.Count < 1 )
			{
				ShowEmptyActionGrid();
				return;
			}

			Mouse.OverrideCursor = Cursors.Wait;

            // Each hand that passes the position filter is walked once; its position is written to
            // the trace window first when tracing is on.
            foreach (PlayerHand hand in m_HandList)
			{
                if (IsHandVisibleInActionGrid(hand))
                {
                    if (PlayerStats.ShowRecordedActionInTestWindow)
                    {
                        m_TestWnd.AddAction(String.Format("\t\t{0}", hand.PlayerPosition.ToString()));
                    }
                    ActionsAnalyzePlayerHand(hand);
                }
			}

            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
                m_TestWnd.DisplayActions();
            }
            // The first showdown cell shows the translated label with a trailing space. The other
            // two show wins and "/total", for example "3" and "/5" for 3 wins in 5 showdowns.
            wonCell1.Text = String.Format("{0} ", new TranslatedText(TranslationId.WordShowdown).ToString(), m_ShowdownWinTotal, m_ShowdownTotal);
            wonCell2.Text = m_ShowdownWinTotal.ToString();
            wonCell3.Text = String.Format("/{0}", m_ShowdownTotal);

            UpdateActionGridForTelesinaIfNeeded();

            ICollectionView dataView = CollectionViewSource.GetDefaultView(actionDataGrid.ItemsSource);
            if (dataView != null)
            {
                dataView.Refresh();
            }

			Mouse.OverrideCursor = Cursors.Arrow;
		}

        /// <summary>
        /// Walks one hand's actions in order. Street markers set the current stage and raise that
        /// row's column-0 counts. Showdown and Win feed the showdown totals, and every other action
        /// is classified with its neighbouring actions. Once a Muck, Showdown, Win or Fold has been
        /// processed, the loop stops at the next action. Example: Deal, Call, Flop, Check, Fold
        /// counts dealt and flop hands, a preflop Call, and a flop Fold-after-Check.
        /// </summary>
        private void ActionsAnalyzePlayerHand(PlayerHand hand)
		{
            PokerStageType StageType = PokerStageType.PreFlop;
            bool bSeenFlop = false;

            for (int j = 0; j < hand.PlayerActionList.Count; j++)
            {
                PokerActionType PrevAction = PokerActionType.Unknown;
                PokerActionType NextAction = PokerActionType.Unknown;

                PokerActionType Action = hand.PlayerActionList[j];

                // This check runs before the current action is processed, so the terminal action
                // itself is still counted and only what follows it is skipped.
                if (bSeenFlop)
                {
                    break;
                }
                if (Action == PokerActionType.Muck ||
                    Action == PokerActionType.Showdown ||
                    Action == PokerActionType.Win ||
                    Action == PokerActionType.Fold)
                {
                    bSeenFlop = true;
                }

                TestingAddAction(Action, hand);

                switch (Action)
                {
                    case PokerActionType.Deal:
                        StageType = PokerStageType.PreFlop;
                        m_ActionGrid[0][0].Count++;
                        m_ActionGrid[0][0].Count2++;
                        break;

                    case PokerActionType.Flop:
                        StageType = PokerStageType.Flop;
                        m_ActionGrid[1][0].Count++;
                        m_ActionGrid[1][0].Count2++;
                        break;

                    case PokerActionType.Turn:
                        StageType = PokerStageType.Turn;
                        m_ActionGrid[2][0].Count++;
                        m_ActionGrid[2][0].Count2++;
                        break;

                    case PokerActionType.River:
                        StageType = PokerStageType.River;
                        m_ActionGrid[3][0].Count++;
                        m_ActionGrid[3][0].Count2++;
                        break;

                    case PokerActionType.BringIn:
                        StageType = PokerStageType.BringIn;
                        m_ActionGrid[0][0].Count++;
                        m_ActionGrid[0][0].Count2++;
                        break;

                    case PokerActionType.ThirdStreet:
                        StageType = PokerStageType.ThirdStreet;
                        m_ActionGrid[1][0].Count++;
                        m_ActionGrid[1][0].Count2++;
                        break;

                    case PokerActionType.FourthStreet:
                        StageType = PokerStageType.FourthStreet;
                        m_ActionGrid[2][0].Count++;
                        m_ActionGrid[2][0].Count2++;
                        break;

                    case PokerActionType.FifthStreet:
                        StageType = PokerStageType.FifthStreet;
                        m_ActionGrid[3][0].Count++;
                        m_ActionGrid[3][0].Count2++;
                        break;

                    case PokerActionType.Vela:
                        StageType = PokerStageType.Vela;
                        m_ActionGrid[4][0].Count++;
                        m_ActionGrid[4][0].Count2++;
                        break;

                    case PokerActionType.Showdown:
                        m_ShowdownTotal++;
                        break;

                    case PokerActionType.Win:
                        m_ShowdownTotal++;
                        m_ShowdownWinTotal++;
                        break;

                    // Muck and betting actions reach this branch. Prev/next default to Unknown at
                    // the list ends, which IsBettingAction treats as non-betting.
                    default:
                        if (j > 0)
                        {
                            PrevAction = hand.PlayerActionList[j - 1];
                        }
                        if (j < hand.PlayerActionList.Count - 1)
                        {
                            NextAction = hand.PlayerActionList[j + 1];
                        }

                        ActionsAnalyzePlayerAction(StageType, Action, PrevAction, NextAction);
                        break;
                }
            }

            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
                m_TestWnd.AddAction("----------------------------------");
            }
        }

        /// <summary>
        /// Adds one action to the grid row of its street, with two column indices per action. The
        /// full-view column (named row) is 1, 7 or 13 for Muck/Check/Bet and 2, 8 or 14 for
        /// Fold/Call/Raise. The condensed column (named col) is 1 to 6. Fold, Call and Raise after
        /// a betting action move the full-view column right by 1 for Check, 2 for Call, 3 for Bet
        /// and 4 for Raise; the condensed column stays put. Example: a Raise after a Call on the
        /// turn adds to [2][16].Count and [2][6].Count2.
        /// </summary>
        private void ActionsAnalyzePlayerAction(PokerStageType stage, PokerActionType action, PokerActionType prevAction, PokerActionType nextAction)
        {
            switch (action)
            {
                case PokerActionType.Muck:
                case PokerActionType.Check:
                case PokerActionType.Bet:
                    Int32 row = -1;
                    Int32 col = -1;
                    Int32 actionType = -1;
                    if (action == PokerActionType.Muck)
                    {
                        row = 1;
                        col = 1;
                        actionType = 0;
                    }
                    else if (action == PokerActionType.Check)
                    {
                        row = 7;
                        col = 3;
                    }
                    else if (action == PokerActionType.Bet)
                    {
                        row = 13;
                        col = 5;
                    }

                    // The stage picks the grid row. Stud-style streets share rows with their
                    // hold'em counterparts, and Vela uses row 4.
                    switch (stage)
                    {
                        case PokerStageType.PreFlop:
                            actionType = 0;
                            break;

                        case PokerStageType.Flop:
                            actionType = 1;
                            break;

                        case PokerStageType.Turn:
                            actionType = 2;
                            break;

                        case PokerStageType.River:
                            actionType = 3;
                            break;

                        case PokerStageType.BringIn:
                            actionType = 0;
                            break;

                        case PokerStageType.ThirdStreet:
                            actionType = 1;
                            break;

                        case PokerStageType.FourthStreet:
                            actionType = 2;
                            break;

                        case PokerStageType.FifthStreet:
                            actionType = 3;
                            break;

                        case PokerStageType.Vela:
                            actionType = 4;
                            break;
                    }

                    if (action == PokerActionType.Check || action == PokerActionType.Bet)
                    {
                      
                        // A Check or Bet followed by another betting action is left uncounted, and
                        // that later action is counted instead; a Muck is always counted.
                        if (!IsBettingAction(nextAction))
                        {
                            m_ActionGrid[actionType][row].Count++;
                            m_ActionGrid[actionType][col].Count2++;
                        }
                    }
                    else
                    {
                        m_ActionGrid[actionType][row].Count++;
                        m_ActionGrid[actionType][col].Count2++;
                    }

                    break;

                case PokerActionType.Fold:
                case PokerActionType.Call:
                case PokerActionType.Raise:
                    Int32 row1 = -1;
                    Int32 col1 = -1;
                    Int32 actionType1 = -1;
                    if (action == PokerActionType.Fold)
                    {
                        row1 = 2;
                        col1 = 2;
                        actionType1 = 0;
                    }
                    else if (action == PokerActionType.Call)
                    {
                        row1 = 8;
                        col1 = 4;
                    }
                    else if (action == PokerActionType.Raise)
                    {
                        row1 = 14;
                        col1 = 6;
                    }

                    switch (stage)
                    {
                        case PokerStageType.PreFlop:
                            actionType1 = 0;
                            break;

                        case PokerStageType.Flop:
                            actionType1 = 1;
                            break;

                        case PokerStageType.Turn:
                            actionType1 = 2;
                            break;

                        case PokerStageType.River:
                            actionType1 = 3;
                            break;

                        case PokerStageType.BringIn:
                            actionType1 = 0;
                            break;

                        case PokerStageType.ThirdStreet:
                            actionType1 = 1;
                            break;

                        case PokerStageType.FourthStreet:
                            actionType1 = 2;
                            break;

                        case PokerStageType.FifthStreet:
                            actionType1 = 3;
                            break;

                        case PokerStageType.Vela:
                            actionType1 = 4;
                            break;
                    }

                    // A previous Fold counts as a betting action but has no shift case, so the
                    // base column is used.
                    if (IsBettingAction(prevAction))
                    {
                        switch (prevAction)
                        {
                            case PokerActionType.Check:
                                row1 += 1;
                                break;

                            case PokerActionType.Call:
                                row1 += 2;
                                break;

                            case PokerActionType.Bet:
                                row1 += 3;
                                break;

                            case PokerActionType.Raise:
                                row1 += 4;
                                break;
                        }

                        m_ActionGrid[actionType1][row1].Count++;
                        m_ActionGrid[actionType1][col1].Count2++;
                    }
                    else if (!IsBettingAction(nextAction))
                    {
                        m_ActionGrid[actionType1][row1].Count++;
                        m_ActionGrid[actionType1][col1].Count2++;
                    }
                    break;
            }
        }
        /// <summary>
        /// Zeroes both counts of every action cell and the showdown totals, and clears the trace
        /// window when tracing is on. The cells must already exist.
        /// </summary>
        private void ActionClearData()
        {
            for (Int32 i = 0; i < ACTIONS_ROW; i++)
            {
                for (Int32 j = 0; j < ACTION_COL; j++)
                {
                    m_ActionGrid[i][j].Count = 0;
                    m_ActionGrid[i][j].Count2 = 0;
                }
            }
            m_ShowdownTotal = 0;
            m_ShowdownWinTotal = 0;

            if (PlayerStats.ShowRecordedActionInTestWindow)
            { 
                m_TestWnd.ClearData();
            }
        }

        /// <summary>
        /// These five actions count as betting actions for the neighbour rules in
        /// ActionsAnalyzePlayerAction; street markers, Muck, Showdown, Win and Unknown don't.
        /// </summary>
        private bool IsBettingAction(PokerActionType action)
        {
            if( action == PokerActionType.Fold ||
                action == PokerActionType.Check ||
                action == PokerActionType.Call ||
                action == PokerActionType.Bet || 
                action == PokerActionType.Raise )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Allocates a fresh 5x19 action grid and applies the current view through
        /// UpdateActionGrid. The full-view colours follow the column mapping of
        /// ActionsAnalyzePlayerAction: 2-6 folds, 7 check, 8-12 calls, 13 bets and 14-18 raises. In
        /// the condensed view, columns 2-6 are coloured as fold, check, call, bet and raise.
        /// </summary>
        private void ShowEmptyActionGrid()
        {
            m_ActionGrid.Clear();
            for (int i = 0; i < ACTIONS_ROW; i++)
            {
                m_ActionGrid.Add(new ObservableCollection<ActionData>());
                for (int j = 0; j < ACTION_COL; j++)
                {
                    ActionData ad = new ActionData();
                    ad.Count = 0;
                    ad.Count2 = 0;
                    ad.row = i;
                    ad.col = j;
                    // Columns 0 and 1 (street count and muck) get the same white background in
                    // both views.
                    if (j < 2)
                    {
                        ad.BckgBrush2 = ad.BckgBrush = (SolidColorBrush)this.FindResource("whiteBgColor");
                    }
                    else if (j < ACTIONSMALLGRID_COL+1 )
                    {
                        if (j == 2)
                        {
                            ad.BckgBrush2 = (SolidColorBrush)this.FindResource("actionFoldsColor");
                        }
                        else if (j == 3)
                        {
                            ad.BckgBrush2 = (SolidColorBrush)this.FindResource("actionCheckColor");
                        }
                        else if (j == 4)
                        {
                            ad.BckgBrush2 = (SolidColorBrush)this.FindResource("actionCallsColor");
                        }
                        else if (j == 5)
                        {
                            ad.BckgBrush2 = (SolidColorBrush)this.FindResource("actionBetsColor");
                        }
                        else if (j == ACTIONSMALLGRID_COL)
                        {
                            ad.BckgBrush2 = (SolidColorBrush)this.FindResource("actionRaisesColor");
                        }

                        ad.BckgBrush = (SolidColorBrush)this.FindResource("actionFoldsColor");
                    }
                    else if (j == 7 )
                    {
                        ad.BckgBrush = (SolidColorBrush)this.FindResource("actionCheckColor");
                    } 
                    else if (j < 13 )
                    {
                        ad.BckgBrush = (SolidColorBrush)this.FindResource("actionCallsColor");
                    }
                    else if (j == 13 )
                    {
                        ad.BckgBrush = (SolidColorBrush)this.FindResource("actionBetsColor");
                    }
                    else if (j > CARDS_COUNT)
                    {
                        ad.BckgBrush = (SolidColorBrush)this.FindResource("actionRaisesColor");
                    }

                    m_ActionGrid[i].Add(ad);
                }
            }

            UpdateActionGrid();
        }


        #endregion

        #region Private and Utilities

        /// <summary>
        /// Reloads the sessions and restores the previous selection the same way
        /// RefreshButton_Click does, without recomputing HandsTotalCount.
        /// </summary>
        private void RefreshSessionList()
        {
            List<PlayerSession> sessions = new List<PlayerSession>();

            foreach (PlayerSession ps in sessionList.SelectedItems)
            {
                sessions.Add(ps);
            }
            LoadSessions();
            if (sessions.Count > 0)
            {
                foreach (PlayerSession ps in sessions)
                {
                    if (sessionList.Items.Contains(ps))
                    {
                        sessionList.SelectedItems.Add(ps);
                    }
                }
            }
        }

        /// <summary>
        /// Saves (true) or restores (false) every filter control through GameOptionsManager. Round
        /// radios are stored as 0 all, 1 showdown, 2 river, 3 turn, 4 flop, 5 preflop. Win-filter
        /// radios are stored as 0 all, 1 75+, 2 50-75, 3 25-50, 4 under 25.
        /// </summary>
        private void HandleUserSettings(Boolean saveSettings)
        {
            if (saveSettings)
            {
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEventType = formatType.SelectedIndex;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsGameType = gameType.SelectedIndex;

                // The buy-in index is saved only for ring (1) or tournament (2), matching the
                // per-format storage in FilterSelectionChanged.
                if (formatType.SelectedIndex == 1 )
                {
                    ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRingCurrencyType = buyinType.SelectedIndex;
                }
                else if (formatType.SelectedIndex == 2 )
                {
                    ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsTourCurrencyType = buyinType.SelectedIndex;
                }

                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLimitType = limitType.SelectedIndex;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsMaxPlayersType = maxPlayersType.SelectedIndex;

                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLessInfoButton = m_LessInfo;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEarlyCheckBox1 = earlyCheckBox1.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLateCheckBox1 = lateCheckBox1.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsCutoffCheckBox1 = cutoffCheckBox1.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsDealerCheckBox1 = dealerCheckBox1.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsSmallBlindCheckBox1 = smallBlindCheckBox1.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsBigBlindCheckBox1 = bigBlindCheckBox1.IsChecked.Value;

                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEarlyCheckBox2 = earlyCheckBox2.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLateCheckBox2 = lateCheckBox2.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsCutoffCheckBox2 = cutoffCheckBox2.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsDealerCheckBox2 = dealerCheckBox2.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsSmallBlindCheckBox2 = smallBlindCheckBox2.IsChecked.Value;
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsBigBlindCheckBox2 = bigBlindCheckBox2.IsChecked.Value;

                if (roundShawAll.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 0;
                else if (roundShowdown.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 1;
                else if (roundRiver.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 2;
                else if (roundTurn.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 3;
                else if (roundFlop.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 4;
                else if (roundPreflop.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw = 5;

                if (winFilterShawAll.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw = 0;
                else if (winFilter75Plus.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw = 1;
                else if (winFilter50to75.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw = 2;
                else if (winFilter25to50.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw = 3;
                else if (winFilter25Less.IsChecked == true) ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw = 4;
            }
            else
            {
                formatType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEventType;

                // A negative saved game type restores to index 0, since FilterSessions always
                // reads the game combo.
                if (ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsGameType < 0)
                {
                    gameType.SelectedIndex = 0;
                }
                else
                {
                    gameType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsGameType;
                }

                if (formatType.SelectedIndex == 1 )
                {
                    buyinType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRingCurrencyType;
                }
                else if (formatType.SelectedIndex == 2 )
                {
                    buyinType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsTourCurrencyType;
                }
                else
                {
                    // Format "Any" offers only one buy-in choice, so index 0 is the only valid
                    // selection.
                    buyinType.SelectedIndex = 0; // Any
                }

                limitType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLimitType;
                maxPlayersType.SelectedIndex = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsMaxPlayersType;

                if (ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLessInfoButton)
                {
                    m_LessInfo = true;
                }
                else
                {
                    m_LessInfo = false;
                }

                // Both radio buttons are set so exactly one reflects the restored m_LessInfo.
                lessInfoButton.IsChecked = m_LessInfo;
                moreInfoButton.IsChecked = !m_LessInfo;

                earlyCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEarlyCheckBox1;
                lateCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLateCheckBox1;
                cutoffCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsCutoffCheckBox1;
                dealerCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsDealerCheckBox1;
                smallBlindCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsSmallBlindCheckBox1;
                bigBlindCheckBox1.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsBigBlindCheckBox1;

                earlyCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsEarlyCheckBox2;
                lateCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLateCheckBox2;
                cutoffCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsCutoffCheckBox2;
                dealerCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsDealerCheckBox2;
                smallBlindCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsSmallBlindCheckBox2;
                bigBlindCheckBox2.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsBigBlindCheckBox2;

                // A stored value outside 0 to 5 leaves every round radio as it was.
                switch (ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsRoundShaw)
                {
                    case 0:
                        roundShawAll.IsChecked = true;
                        break;
                    case 1:
                        roundShowdown.IsChecked = true;
                        break;
                    case 2:
                        roundRiver.IsChecked = true;
                        break;
                    case 3:
                        roundTurn.IsChecked = true;
                        break;
                    case 4:
                        roundFlop.IsChecked = true;
                        break;
                    case 5:
                        roundPreflop.IsChecked = true;
                        break;
                }

                switch (ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsWinFilterShaw)
                {
                    case 0:
                        winFilterShawAll.IsChecked = true;
                        break;
                    case 1:
                        winFilter75Plus.IsChecked = true;
                        break;
                    case 2:
                        winFilter50to75.IsChecked = true;
                        break;
                    case 3:
                        winFilter25to50.IsChecked = true;
                        break;
                    case 4:
                        winFilter25Less.IsChecked = true;
                        break;
                }
            }
        }

        private void ShowDidYouKnowDialog(Boolean userInitiated)
        {
            DidYouKnowContent content;
            content = new DidYouKnowContent();
            content.UserInitiated = userInitiated;
            content.Owner = this;
            // The tips dialog is shown modally, owned by this window; userInitiated tells it
            // whether the button or window load opened it.
            View.GetService<IDialogServices>().ShowDialog(content, PDialogModalMode.Modal);
        }

        /// <summary>
        /// Uses the first set of position check boxes (action tab). Positions outside the six
        /// listed are excluded. The boxes are read even while ShowHidePositionPanel hides them for
        /// Telesina.
        /// </summary>
        private bool IsHandVisibleInActionGrid(PlayerHand hand)
        {
            switch (hand.PlayerPosition)
            {
                case PlayerPositionType.Early:
                    return earlyCheckBox1.IsChecked.Value;
                case PlayerPositionType.Late:
                    return lateCheckBox1.IsChecked.Value;
                case PlayerPositionType.Cutoff:
                    return cutoffCheckBox1.IsChecked.Value;
                case PlayerPositionType.Dealer:
                    return dealerCheckBox1.IsChecked.Value;
                case PlayerPositionType.SmallBlind:
                    return smallBlindCheckBox1.IsChecked.Value;
                case PlayerPositionType.BigBlind:
                    return bigBlindCheckBox1.IsChecked.Value;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the second set of position check boxes (card tab) and excludes a hand only when its
        /// box is explicitly unchecked, so other positions pass. It then applies the round radios:
        /// "show all" passes everything, otherwise the hand's deciding round must match the checked
        /// radio.
        /// </summary>
        private bool IsHandVisibleInCardGrid(PlayerHand hand)
        {
            switch (hand.PlayerPosition)
            {
                case PlayerPositionType.Early:
                    if (earlyCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
                case PlayerPositionType.Late:
                    if (lateCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
                case PlayerPositionType.Cutoff:
                    if (cutoffCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
                case PlayerPositionType.Dealer:
                    if (dealerCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
                case PlayerPositionType.SmallBlind:
                    if (smallBlindCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
                case PlayerPositionType.BigBlind:
                    if (bigBlindCheckBox2.IsChecked == false)
                    {
                        return false;
                    }
                    break;
            }

            if( roundShawAll.IsChecked == true )
            {
                return true;
    	    }

            RoundType round = FindDecidingRound(hand);
            if( roundPreflop.IsChecked == true && round == RoundType.PreFlop)
            {
                return true;
            }
            else if (roundFlop.IsChecked == true && round == RoundType.Flop)
            {
                return true;
            }
            else if (roundTurn.IsChecked == true && round == RoundType.Turn)
            {
                return true;
            }
            else if (roundRiver.IsChecked == true && round == RoundType.River)
            {
                return true;
            }
            else if (roundShowdown.IsChecked == true && round == RoundType.Showdown )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Flattens the hands of every selected session into m_HandList in selection order and
        /// returns how many there are; zero means nothing is selected or the selected sessions have
        /// no hands.
        /// </summary>
        private Int32 LoadSelectedHands()
        {
            m_HandList.Clear();
            foreach (Object o in sessionList.SelectedItems)
            {
                PlayerSession ps = (PlayerSession)o;

                foreach (PlayerHand ph in ps.PlayerHandList)
                {
                    m_HandList.Add(ph);
                }
            }

            return m_HandList.Count;
        }

        /// <summary>
        /// Enables or disables every filter control. When disabling with showEmptyGrids, the
        /// existing cells are cleared and fresh empty grids are built. The Count guards avoid
        /// indexing grids that were never allocated. When enabling, the grids are left as they are.
        /// </summary>
        private void EnableControls(bool enable, Boolean showEmptyGrids)
        {
            if (enable == false)
            {
                if (showEmptyGrids)
                {
                    if (m_ActionGrid.Count > 0)
                    {
                        ActionClearData();
                    }

                    if (m_CardGrid.Count > 0)
                    {
                        CardsClearData();
                    }
                    ShowEmptyActionGrid();
                    ShowEmptyCardGrid();
                }
            }

            formatType.IsEnabled = enable;
            gameType.IsEnabled = enable;

            limitType.IsEnabled = enable;
            buyinType.IsEnabled = enable;
            maxPlayersType.IsEnabled = enable;

            earlyCheckBox1.IsEnabled = enable;
            lateCheckBox1.IsEnabled = enable;
            cutoffCheckBox1.IsEnabled = enable;
            dealerCheckBox1.IsEnabled = enable;
            smallBlindCheckBox1.IsEnabled = enable;
            bigBlindCheckBox1.IsEnabled = enable;

            earlyCheckBox2.IsEnabled = enable;
            lateCheckBox2.IsEnabled = enable;
            cutoffCheckBox2.IsEnabled = enable;
            dealerCheckBox2.IsEnabled = enable;
            smallBlindCheckBox2.IsEnabled = enable;
            bigBlindCheckBox2.IsEnabled = enable;

            roundShawAll.IsEnabled = enable;
            roundShowdown.IsEnabled = enable;
            roundRiver.IsEnabled = enable;
            roundTurn.IsEnabled = enable;
            roundFlop.IsEnabled = enable;
            roundPreflop.IsEnabled = enable;

            winFilterShawAll.IsEnabled = enable;
            winFilter75Plus.IsEnabled = enable;
            winFilter50to75.IsEnabled = enable;
            winFilter25to50.IsEnabled = enable;
            winFilter25Less.IsEnabled = enable;

            ShowHidePositionPanel();
            // Position visibility and row labels follow the game combo whether the controls were
            // enabled or disabled.
            UpdateActionGridForTelesinaIfNeeded();
        }

        /// <summary>
        /// Relabels the action grid rows for the chosen game. Telesina (index 3) uses the Telesina
        /// labels, shows the seventh grid row at 28 pixels and moves the info text to 205. Indices
        /// 0 to 2 restore the suit labels, collapse that row and use 190. An index of -1 changes
        /// nothing.
        /// </summary>
        private void UpdateActionGridForTelesinaIfNeeded()
        {
            if (gameType.SelectedIndex == 3)
            {
                secondRow.Text = new TranslatedText(TranslationId.Jacks).ToString();
                thirdRow.Text = new TranslatedText(TranslationId.Queens).ToString();
                fourthRow.Text = new TranslatedText(TranslationId.Kings).ToString();
                fifthRow.Text = new TranslatedText(TranslationId.Aces).ToString();
                sixthRow.Text = new TranslatedText(TranslationId.JokersAndDeuces).ToString();
                actionsGrid.RowDefinitions[6].Height = new GridLength(28);
                moreInfoTextBlock.Margin = new Thickness(moreInfoTextBlock.Margin.Left, 205, moreInfoTextBlock.Margin.Right, moreInfoTextBlock.Margin.Bottom);
            }
            else if (gameType.SelectedIndex >= 0 && gameType.SelectedIndex < 3)
            { 
                secondRow.Text = new TranslatedText(TranslationId.Spades).ToString();
                thirdRow.Text = new TranslatedText(TranslationId.Hearts).ToString();
                fourthRow.Text = new TranslatedText(TranslationId.Diamonds).ToString();
                fifthRow.Text = new TranslatedText(TranslationId.Clubs).ToString();
                actionsGrid.RowDefinitions[6].Height = new GridLength(0);
                moreInfoTextBlock.Margin = new Thickness(moreInfoTextBlock.Margin.Left, 190, moreInfoTextBlock.Margin.Right, moreInfoTextBlock.Margin.Bottom);
            }
        }

        /// <summary>
        /// Switches the layout grid between views. The condensed view collapses columns 4-7, 10-13
        /// and 16-19 to zero width, and the full view sets them to 41. Resetting ItemsSource to
        /// null and back makes the data grid regenerate every cell under the new m_LessInfo.
        /// </summary>
        private void UpdateActionGrid()
        {
            if (m_LessInfo)
            {
                lessInfoTextBlock.Visibility = Visibility.Visible;
                moreInfoTextBlock.Visibility = Visibility.Hidden;
                actionsGrid.ColumnDefinitions[4].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[5].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[6].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[7].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[10].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[11].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[12].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[13].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[16].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[17].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[18].Width = new GridLength(0);
                actionsGrid.ColumnDefinitions[19].Width = new GridLength(0);

                raiseActionBorder.BorderThickness = new Thickness(0.5, 0.5, 0.5, 0);
            }
            else
            {
                lessInfoTextBlock.Visibility = Visibility.Hidden;
                moreInfoTextBlock.Visibility = Visibility.Visible;
                actionsGrid.ColumnDefinitions[4].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[5].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[6].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[7].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[10].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[11].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[12].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[13].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[16].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[17].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[18].Width = new GridLength(41);
                actionsGrid.ColumnDefinitions[19].Width = new GridLength(41);

                raiseActionBorder.BorderThickness = new  Thickness(0.5, 0.5, 0, 0);
            }

            actionDataGrid.ItemsSource = null;
            actionDataGrid.ItemsSource = m_ActionGrid;
        }

        /// <summary>
        /// Hides the action-tab position check boxes and their label for Telesina (index 3) and
        /// shows them for every other index.
        /// </summary>
        private void ShowHidePositionPanel()
        {
            if (gameType.SelectedIndex == 3)
            {
                earlyCheckBox1.Visibility = Visibility.Hidden;
                lateCheckBox1.Visibility = Visibility.Hidden;
                cutoffCheckBox1.Visibility = Visibility.Hidden;
                dealerCheckBox1.Visibility = Visibility.Hidden;
                smallBlindCheckBox1.Visibility = Visibility.Hidden;
                bigBlindCheckBox1.Visibility = Visibility.Hidden;
                lblPositions.Visibility = Visibility.Hidden;
            }
            else
            {
                earlyCheckBox1.Visibility = Visibility.Visible;
                lateCheckBox1.Visibility = Visibility.Visible;
                cutoffCheckBox1.Visibility = Visibility.Visible;
                dealerCheckBox1.Visibility = Visibility.Visible;
                smallBlindCheckBox1.Visibility = Visibility.Visible;
                bigBlindCheckBox1.Visibility = Visibility.Visible;
                lblPositions.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Writes one trace line per action when tracing is on. Street markers, Showdown and Win
        /// are written bare. Deal and BringIn add the hole-card ranks with an "s" or "o" suffix.
        /// Other actions are indented with two spaces.
        /// </summary>
        private void TestingAddAction(PokerActionType action, PlayerHand hand)
        {
            if (PlayerStats.ShowRecordedActionInTestWindow)
            {
                String sAct;
                if (action == PokerActionType.Flop ||
                    action == PokerActionType.Turn ||
                    action == PokerActionType.River ||
                    action == PokerActionType.ThirdStreet ||
                    action == PokerActionType.FourthStreet ||
                    action == PokerActionType.FifthStreet ||
                    action == PokerActionType.Vela)
                {
                    sAct = String.Format("{0}", action.ToString());
                }
                else if (action == PokerActionType.Deal ||
                         action == PokerActionType.BringIn)
                {
                    String suited = String.Empty;
                    if (hand.Suited == 1)
                    {
                        suited = "s";
                    }
                    else
                    {
                        suited = "o";
                    }

                    String sCards = m_PlayerStats.ConvertRankToString((int)hand.HoleCard[0], (int)hand.HoleCard[1]);

                    if (action == PokerActionType.Deal)
                    {
                        sAct = String.Format("PreFlop\t{0}{1}", sCards, suited);
                    }
                    else
                    {
                        sAct = String.Format("BringIn\t{0}{1}", sCards, suited);
                    }
                }
                else if (action == PokerActionType.Showdown ||
                         action == PokerActionType.Win)
                {
                    sAct = String.Format("{0}", action.ToString());
                }
                else
                {
                    sAct = String.Format("  {0}", action.ToString());
                }

                m_TestWnd.AddAction(sAct);
            }
        }
        private void GoToCardsButtonClick(object sender, RoutedEventArgs e)
        {
            // Tab 1 is the cards tab and tab 0 the actions tab, matching the two Go-To buttons.
            tabCtrl.SelectedIndex = 1;
        }

        private void GoToActionsButtonClick(object sender, RoutedEventArgs e)
        {
            tabCtrl.SelectedIndex = 0;
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            // Selecting or clearing all rows raises SelectionChanged, which recomputes
            // HandsSelectedCount.
            sessionList.SelectAll();
        }
        private void SelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            sessionList.UnselectAll();
        }


        #endregion
	}
}
