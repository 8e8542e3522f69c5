/*
 * Provides an in-app command console. A typed line is trimmed and stored in a history that the Up
 * and Down keys walk through. Its first word is then looked up, ignoring case, among registered
 * ConsoleCommand objects, and the matching command runs with the console as its IOutput. Echoes
 * and error notes go as red paragraphs into flowOutput, while AppendLine and AppendText write
 * plain text to txtOutput. RedirectLog listens on log channels and copies each entry into the
 * console, moving the write onto the UI thread when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;

using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using TORRILOR;
using TORRILOR.Util;

using System.Windows.Controls;
using System.Windows.Documents;
using CommonUI.Util;


namespace PokerClient.UI.Controls
{
    public partial class ConsoleCtrl : UserControl, IOutput, IComponentConnector
    {
        /// <summary>
        /// When true, each AppendLine and AppendText call scrolls txtOutput to its end.
        /// </summary>
        private bool m_bAutoScroll = true;
        private ScrollViewer m_ScrollViewer;

        private List<string> m_CommandHistory;
        /// <summary>
        /// Index of the history entry the next Up or Down key shows; after each command it points
        /// at the newest entry.
        /// </summary>
        private int m_HistoryIndex;
        /// <summary>
        /// Keys ignore case, so clear or CLEAR runs the Clear command; Dictionary.Add throws if a
        /// name is registered twice.
        /// </summary>
        private Dictionary<string, ConsoleCommand> m_CommandMap;

        public ConsoleCtrl()
        {
            m_HistoryIndex = 0;
            m_CommandHistory = new List<string>();
            m_CommandMap = new Dictionary<string, ConsoleCommand>(StringComparer.OrdinalIgnoreCase);

            InitializeComponent();
            AppendLine(PlatformUtil.GetClientInfoString(true));
            AppendLine(PlatformUtil.GetOSInfoString(true));
            txtBoxCommandLine.Focus();

            m_CommandMap.Add("Clear", new ClearCommand());
            m_CommandMap.Add("ListLog", new ListLogCommand());
            m_CommandMap.Add("RedirectLog", new RedirectLogCommand());

        }

        public void ParseCommand(string cmdline)
        {
            if (string.IsNullOrEmpty(cmdline))
            {
                return;
            }

            cmdline = cmdline.Trim();

            // Drops entries newer than the current history position before appending. Example:
            // history a, b, c with index 0 after two Up presses; entering d removes c and b,
            // leaving a, d with index 1.
            while (m_CommandHistory.Count - 1 > m_HistoryIndex)
            {
                m_CommandHistory.RemoveAt(m_CommandHistory.Count - 1);
            }
            m_CommandHistory.Add(cmdline);
            m_HistoryIndex = m_CommandHistory.Count - 1;

            string left, right;
            StringUtil.LeftAndRightOf(cmdline, " ", out left, out right);
            if (m_CommandMap.ContainsKey(left))
            {
                AppendBoldLine("exe> " + cmdline);
                var splits = right.Split(' ');
                // Each space-separated argument token is split on '=' into a key and a value, so
                // channel#=1 enable=true gives the keys channel# and enable.
                NamedArgumentList args = new NamedArgumentList(StringUtil.BuildKeyValuePairDictionary(splits, '='));
                m_CommandMap[left].Execute(args, this);
            }
            else
            {
                AppendBoldLine("!invalid command");
            }
        }

        /// <summary>
        /// Empties only flowOutput, where AppendBoldLine writes; text from AppendLine and
        /// AppendText lives in txtOutput.
        /// </summary>
        public void Clear()
        {
            flowOutput.Blocks.Clear();
        }

        /// <summary>
        /// Adds the text as a red run in its own paragraph of flowOutput, without auto-scrolling.
        /// </summary>
        public void AppendBoldLine(string text)
        {
            Paragraph h = new Paragraph();
            Run r = new Run(text);
            r.Foreground = Brushes.Red;
            h.Inlines.Add(r);

            flowOutput.Blocks.Add(h);
        }

        public void AppendLine(string text)
        {
            txtOutput.AppendText(text + Environment.NewLine);
            if (m_bAutoScroll)
            {
                ScrollToBottom();
            }
        }

        public void AppendText(string text)
        {
            txtOutput.AppendText(text);
            if (m_bAutoScroll)
            {
                ScrollToBottom();
            }
        }

        public void ScrollToBottom()
        {
            if (m_ScrollViewer == null)
            {
                m_ScrollViewer = VisualTreeSearch.GetScrollViewer(txtOutput) as ScrollViewer;
            }
            if (m_ScrollViewer != null)
            {
                m_ScrollViewer.ScrollToBottom();
            }
        }

        /// <summary>
        /// Handles the txtBoxCommandLine's KeyUp event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void txtBoxCommandLine_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ParseCommand(txtBoxCommandLine.Text);
                txtBoxCommandLine.Text = string.Empty;
                e.Handled = true;
            }
            else if (e.Key == Key.Up && m_CommandHistory.Count > 0) //History
            {
                // Shows the entry at the index, then steps back, stopping at 0. With history a, b,
                // c and index 2, Up shows c, then b, then a, and further Up presses keep showing
                // a.
                txtBoxCommandLine.Text = m_CommandHistory[m_HistoryIndex];
                m_HistoryIndex = Math.Max(0, m_HistoryIndex - 1);
                e.Handled = true;
            }
            else if (e.Key == Key.Down && m_CommandHistory.Count > 0) //History
            {
                // Shows the entry at the index, then steps forward, stopping at the last entry;
                // after Up presses have left index 0, Down shows a again, then b.
                txtBoxCommandLine.Text = m_CommandHistory[m_HistoryIndex];
                m_HistoryIndex = Math.Min(m_CommandHistory.Count - 1, m_HistoryIndex + 1);
                e.Handled = true;
            }
        }
    }

    public abstract class ConsoleCommand
    {
        public ConsoleCommand(string name)
        {
            Name = name;
        }

        public string Name
        {
            get;
            private set;
        }

        public abstract void Execute(NamedArgumentList args, IOutput output);
    }

    public class ClearCommand : ConsoleCommand
    {
        public ClearCommand()
            : base("Clear")
        {
        }

        public override void Execute(NamedArgumentList args, IOutput output)
        {
            output.Clear();
        }
    }

    public class ListLogCommand : ConsoleCommand
    {
        public ListLogCommand()
            : base("ListLog")
        {
        }

        public override void Execute(NamedArgumentList args, IOutput output)
        {
            // Prints each channel with its index, as (2) "Name"; that index is what RedirectLog
            // accepts as channel#.
            for (int i = 0; i < Log.ChannelCount; ++i)
            {
                output.AppendLine(string.Format("({0}) \"{1}\"", i, Log.GetChannelAt(i).Name));
            }
        }
    }

    /// <summary>
    /// Mirrors log entries into a console. A stop argument detaches from every channel in the map.
    /// Otherwise, channel names the channel and channel# gives its index when the name finds none;
    /// enable=true attaches, and any other enable value detaches.
    /// </summary>
    public class RedirectLogCommand : ConsoleCommand, ILogListener
    {
        public RedirectLogCommand()
            : base("RedirectLog")
        {
        }

        public override void Execute(NamedArgumentList args, IOutput output)
        {
            LogChannel ch;

            if (args.ContainsKey("stop"))
            {
                foreach (LogChannel channel in m_LogMap.Keys)
                {
                    channel.RemoveListener(this);
                }
            }
            else
            {
                ch = Log.Find(args.Get("channel", string.Empty));
                if (ch == null)
                {
                    // Falls back to the channel# index, parsed by ConvertUtil.ToInt, with 0 as the
                    // default.
                    ch = Log.GetChannelAt(ConvertUtil.ToInt(args.Get("channel#", "0")));
                }
                if (ch != null)
                {
                    if (ConvertUtil.ToBool(args.Get("enable", "false")))
                    {
                        if (!m_LogMap.ContainsKey(ch))
                        {
                            // All channels share one output; the output from the latest enable
                            // replaces the earlier one.
                            m_Output = output;
                            m_LogMap.Add(ch, output);
                            ch.AddListener(this);
                        }
                    }
                    else
                    {
                        ch.RemoveListener(this);
                        m_LogMap.Remove(ch);
                    }
                }
            }
            
        }

        public void Logged(LogEntry entry)
        {
            // Log entries may arrive on another thread. When m_Output is a WPF object not owned by
            // the calling thread, the append is queued on its dispatcher instead of running here.
            if (m_Output is DependencyObject && !((DependencyObject)m_Output).Dispatcher.CheckAccess())
            {
                DispatcherHelper.BeginInvoke(((DependencyObject)m_Output).Dispatcher, new TORRILOR.Util.Action(() => m_Output.AppendLine(entry.ToString())));
            }
            else
            {
                m_Output.AppendLine(entry.ToString());
            }
        }

        private IOutput m_Output;
        private Dictionary<LogChannel, IOutput> m_LogMap = new Dictionary<LogChannel, IOutput>();
    }
}
