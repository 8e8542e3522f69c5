using System.Reflection;
using System.Windows;

// The default styles of the table's controls (Themes/Generic.xaml) are in this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// The version the update information names (Version=); the splash updates when the two differ.
[assembly: AssemblyVersion("1.0.0.0")]
