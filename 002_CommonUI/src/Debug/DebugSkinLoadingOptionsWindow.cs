using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORRILOR.Net;

namespace CommonUI.Debug
{
    /// <summary>
    /// Start-up options for debugging: which lobby hosts to connect to (the given ones, ticked,
    /// plus any "host:port" added). OK closes with true and SelectedHosts holds the ticked hosts.
    /// </summary>
    public class DebugSkinLoadingOptionsWindow : Window
    {
        private readonly StackPanel m_Hosts = new StackPanel();
        private readonly TextBox m_NewHost = new TextBox { MinWidth = 200 };

        /// <summary>Creates the window over the current host list (may be null).</summary>
        public DebugSkinLoadingOptionsWindow(IEnumerable<HostAndPort> hosts)
        {
            Title = "Loading options";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            foreach (HostAndPort host in hosts ?? Enumerable.Empty<HostAndPort>())
            {
                AddHost(host);
            }
            Button add = new Button { Content = "Add", Margin = new Thickness(4, 0, 0, 0) };
            add.Click += delegate
            {
                try
                {
                    AddHost(HostAndPort.Parse(m_NewHost.Text.Trim()));
                    m_NewHost.Clear();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Title);
                }
            };
            Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 70, Margin = new Thickness(4) };
            Button cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 70, Margin = new Thickness(4) };
            ok.Click += delegate { DialogResult = true; };
            StackPanel addRow = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 4, 0, 4) };
            addRow.Children.Add(m_NewHost);
            addRow.Children.Add(add);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = "Lobby hosts:" });
            panel.Children.Add(m_Hosts);
            panel.Children.Add(addRow);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>The ticked hosts, in list order.</summary>
        public List<HostAndPort> SelectedHosts
        {
            get
            {
                return m_Hosts.Children.OfType<CheckBox>().Where(c => c.IsChecked == true).Select(c => (HostAndPort)c.Tag).ToList();
            }
        }

        private void AddHost(HostAndPort host)
        {
            m_Hosts.Children.Add(new CheckBox { Content = host.Host + ":" + host.Port, Tag = host, IsChecked = true });
        }
    }
}
