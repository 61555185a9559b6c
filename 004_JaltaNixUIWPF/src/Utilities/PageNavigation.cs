/*
 * Opens a URI in a new tab of the main window, as a detached tab for forms, and closes that tab
 * again if the navigation fails.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace JaltaNix.UI.WPF.Utilities;

public class PageNavigation
{
    /// <summary>
    /// An empty uri opens nothing. Size and Path are copied into the tab's TabProperties only when
    /// they are given, so the defaults stay otherwise.
    /// </summary>
    public static void NavigateToPage(string uri, string header, bool isForm = false, int? Height = null, int? Width = null, string? Path = null, bool IsHomePage = false)
    {
        if (string.IsNullOrEmpty(uri)) return;
        var tabItem = new TabItem { Header = header };
        var frame = new Frame();
        tabItem.Tag = new TabProperties();
        // Despite its name, this variable is the TabProperties held in the tag, not a tab control.
        var tabControl = tabItem.Tag as TabProperties;
        if (Height.HasValue) tabControl.Height = Height.Value;
        if (Width.HasValue) tabControl.Width = Width.Value;
        if (!string.IsNullOrWhiteSpace(Path)) tabControl.Path = Path;
        // The handler is attached before Navigate so that a failure of this navigation closes the
        // tab.
        frame.NavigationFailed += NavigationFailed;
        frame.Navigate(new Uri(uri, UriKind.RelativeOrAbsolute));
        tabControl.IsHomePage = IsHomePage;
        tabControl.Uri = frame.Source;
        tabItem.Tag = tabControl;
        tabItem.Content = frame;
        // The first open MainWindow is used even when the call comes from a secondary window.
        var mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
        if (isForm)
            mainWindow.tabControl.DisengageTab(tabItem, false);
        else mainWindow.tabControl!.AddTab(tabItem, false);
    }

    private static void NavigationFailed(object sender, NavigationFailedEventArgs e)
    {
        // The Frame is the tab's Content, so its Parent is the TabItem to close, in whichever
        // window now holds it.
        var tabItem = (((Frame)sender)?.Parent) as TabItem;
        Window window = Window.GetWindow((DependencyObject)tabItem);
        if (window is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.CloseTab(tabItem);
        else if (window is MainWindow mainWindow)
            mainWindow.tabControl.CloseTab(tabItem);
        // Marking the failure handled keeps WPF from throwing the navigation exception.
        e.Handled = true;
    }
}
