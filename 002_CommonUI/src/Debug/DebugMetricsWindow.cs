using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORRILOR.Metrics;
using TORRILOR.Service;
using CommonUI.Markup;

namespace CommonUI.Debug
{
    /// <summary>
    /// Lists the metric names the open windows' elements report (Metrics.Report) and lets one be
    /// reported and the events flushed.
    /// </summary>
    public class DebugMetricsWindow : Window
    {
        private readonly ListBox m_Metrics = new ListBox();

        /// <summary>Creates the window; the list is filled when it opens.</summary>
        public DebugMetricsWindow()
        {
            Title = "Metrics";
            Width = 500;
            Height = 400;
            Button refresh = new Button { Content = "Refresh", Margin = new Thickness(2) };
            Button report = new Button { Content = "Report selected", Margin = new Thickness(2) };
            Button flush = new Button { Content = "Flush", Margin = new Thickness(2) };
            refresh.Click += delegate { Fill(); };
            report.Click += delegate
            {
                IMetricsManager manager = ServiceLocator.Get<IMetricsManager>();
                if (manager != null && m_Metrics.SelectedItem != null)
                {
                    manager.Report(m_Metrics.SelectedItem.ToString());
                }
            };
            flush.Click += delegate
            {
                IMetricsManager manager = ServiceLocator.Get<IMetricsManager>();
                if (manager != null)
                {
                    manager.FlushEvents();
                }
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(refresh);
            buttons.Children.Add(report);
            buttons.Children.Add(flush);
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(m_Metrics);
            Content = panel;
            Loaded += delegate { Fill(); };
        }

        private void Fill()
        {
            SortedSet<string> names = new SortedSet<string>();
            foreach (Window window in Application.Current.Windows)
            {
                Collect(window, names);
            }
            m_Metrics.ItemsSource = names;
        }

        private static void Collect(DependencyObject element, SortedSet<string> names)
        {
            string name = Metrics.GetReport(element);
            if (!string.IsNullOrEmpty(name))
            {
                names.Add(name);
            }
            int count = element is Visual ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < count; i++)
            {
                Collect(VisualTreeHelper.GetChild(element, i), names);
            }
        }
    }
}
