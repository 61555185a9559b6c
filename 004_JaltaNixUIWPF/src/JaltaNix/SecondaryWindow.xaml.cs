using System.Windows;

namespace JaltaNix.UI.WPF;

/// <summary>Window holding the tabs detached from the main window (CustomTabControl.DisengageTab).</summary>
public partial class SecondaryWindow : Window
{
    public SecondaryWindow() => InitializeComponent();
}
