using System.Windows;

// The theme dictionary (Themes/Generic.xaml) that styles CustomTemplateEx is in this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
