using System;
using System.Windows;
using TORRILOR;
using CommonUI.Util;
using CommonUI.Controls;
using System.Reflection;

namespace CommonUI.Debug
{
  public partial class DebugWindow : Window
  {
    public DebugWindow()
    {
      InitializeComponent();
      this.Title = "Debug - " + TORRILORApplication.Current.Name + " " + Assembly.GetEntryAssembly().GetName().Version.ToString();
    }
  }
}
