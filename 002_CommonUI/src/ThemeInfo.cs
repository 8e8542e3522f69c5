using System.Windows;

// The default styles of the controls and windows (Themes/Generic.xaml) are in this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
