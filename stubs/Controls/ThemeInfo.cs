// Stand-in for the general framework (LORVIVIO.Editor.Controls): tells WPF where the default control styles live.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
