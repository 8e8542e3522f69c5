// Stand-in for the third-party editors library's assembly attributes (missing from the first
// commit): tells WPF that the default styles of the controls are in this assembly's
// themes/generic.xaml.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
