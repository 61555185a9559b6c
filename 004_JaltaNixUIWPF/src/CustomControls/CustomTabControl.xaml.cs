/*
 * Hosts a tab strip that can sit in the main window or in a secondary window, and moves tabs
 * between those windows. AsignTabs resolves two controls: the main window's tab control and the
 * one hosting this control. AddTab, EngageTab and DisengageTab use those two controls together
 * with the TabProperties kept in each TabItem.Tag (size, Uri, Path, primary flag, parent window).
 * With them they avoid duplicate primary tabs, bring back a window already showing a Uri, and size
 * new windows. Disengaging creates a SecondaryWindow whose Tag is the tab's Uri, which the window
 * lookups later match on. Engaging copies a tab back and closes its window. Context-menu items,
 * close buttons and Ctrl shortcuts all route into these methods, and each tab-closing method asks
 * CloseGuard first.
 */
using JaltaNix;
using JaltaNix.UI.WPF;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.CustomControls
{
    /// <summary>
    /// Lógica de interacción para CustomTabControl.xaml
    /// </summary>
    public partial class CustomTabControl : UserControl
    {
        /// <summary>
        /// Tab control of the window hosting this control: the main window's, a secondary window's,
        /// or this control's own tabControl when hosted elsewhere; set by AsignTabs and used as the
        /// default group for EngageAll, DisengageTab and the context-menu visibility checks.
        /// </summary>
        private TabControl? currentTabControl;
        /// <summary>
        /// Tab control of the first MainWindow in the application; the target for tabs whose parent
        /// window is not a SecondaryWindow.
        /// </summary>
        private TabControl? MAIN_TAB_CONTROL;

        public CustomTabControl()
        {
            this.InitializeComponent();
            // Bindings in the XAML resolve against this control itself.
            DataContext = this;
        }

        /// <summary>
        /// Must run before the two fields are read; it runs on Loaded and again from AddTab when
        /// the control is not loaded yet, because the host window is only known once the control is
        /// in a window.
        /// </summary>
        private void AsignTabs()
        {
            MAIN_TAB_CONTROL = System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault().tabControl.tabControl;
            var window = Window.GetWindow(this);
            // Window.GetWindow returns null while the control is not in a window, which falls to
            // the default arm and points currentTabControl at this control's own tabControl.
            currentTabControl = window switch { MainWindow mainWindow => mainWindow.tabControl.tabControl, SecondaryWindow secondaryWindow => secondaryWindow.tabSecondControl.tabControl, _ => this.tabControl };
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            AsignTabs();
        }

        /// <param name="wasSecondaryWindow">
        /// For when an existing Window gets moved to a new one, to avoid not finding the existing window and opening the same Tab again
        /// </param>
        /// <param name="tabDestinationWindow">
        /// For when an existing Window gets moved to a new one, to send the info to the correct window
        /// </param>
        public void AddTab(TabItem tab, bool wasSecondaryWindow = false, Window? tabDestinationWindow = null)
        {
            // AddTab can be called on a control that has not loaded yet, so the fields are
            // resolved on demand here.
            if (!IsLoaded || MAIN_TAB_CONTROL is null) AsignTabs();

            // If there is a tab loaded with that Uri, set it as selected and return
            var properties = (tab.Tag as TabProperties) ?? new TabProperties()
            {
                Height = 800,
                Width = 1050
            };
            // tabDestinationWindow lets EngageTab direct the tab to another window; otherwise the
            // tab belongs to the window hosting this control.
            properties.ParentWindow = tabDestinationWindow ?? Window.GetWindow(this);

            // A SecondaryWindow parent gets the tab in its own strip; any other parent sends it to
            // the main window's strip.
            var newTabControl = properties.ParentWindow is SecondaryWindow window ? window.tabSecondControl.tabControl : MAIN_TAB_CONTROL;
            System.Uri? tabSource = (tab.Content as Frame)?.Source;
            // Only primary tabs (those whose Frame had a Source) count as duplicates, and a tab
            // without a Source never matches. For example, adding a Frame tab for Uri X while the
            // target strip already holds a primary tab for X only selects that existing tab.
            var findTab = newTabControl?.Items.OfType<TabItem>().FirstOrDefault(t => (t?.Tag as TabProperties is TabProperties t1
                                                                                      && t1.IsPrimaryTab
                                                                                      && t1?.Uri == tabSource
                                                                                      && tabSource != null
                                                                                      ));

            if (findTab != null)
            {
                // The duplicate found in newTabControl is selected in that same control.
                newTabControl.SelectedItem = findTab;
            }
            else
            {
                // Before adding, a SecondaryWindow that already shows this Uri is restored and
                // activated instead, and the new tab is dropped. GetPrimaryTabWindow may return
                // the MainWindow, which the cast turns into null so adding goes on.
                // wasSecondaryWindow skips this check when a tab is being moved back by EngageTab,
                // since the window it is leaving still matches.
                if ((tabSource != null) && !wasSecondaryWindow)
                {
                    var sameUriGroupWindow = GetPrimaryTabWindow(tabSource) as SecondaryWindow;
                    if (sameUriGroupWindow is not null)
                    {
                        if (sameUriGroupWindow.WindowState == WindowState.Minimized)
                        {
                            sameUriGroupWindow.WindowState = WindowState.Normal;
                        }
                        sameUriGroupWindow.Activate();
                        return;
                    }
                }

                // A zero size means unset; it falls back to 1050 wide by 800 high.
                properties.Height = properties.Height == 0 ? 800 : properties.Height;
                properties.Width = properties.Width == 0 ? 1050 : properties.Width;

                // IsPrimaryTab here is still the value carried in from the incoming Tag; it is
                // recomputed a few lines below. A primary tab grows its secondary window to at
                // least the tab's saved size and then maximizes it.
                if (properties.ParentWindow is SecondaryWindow secondaryWindow && properties.IsPrimaryTab)
                {
                    if (secondaryWindow.Height < properties.Height) secondaryWindow.Height = properties.Height;
                    if (secondaryWindow.Width < properties.Width) secondaryWindow.Width = properties.Width;

                    secondaryWindow.WindowState = WindowState.Maximized;
                }

                // Path and Uri missing from the tab are inherited from the tab selected in this
                // control's own strip.
                var selectedTabProperties = (tabControl.SelectedItem as TabItem)?.Tag as TabProperties;
                properties.Path ??= selectedTabProperties?.Path;
                properties.Uri = tabSource ?? selectedTabProperties?.Uri;
                // The primary flag is recomputed from the Frame's Source, so a tab carries it only
                // while it shows a navigable page.
                properties.IsPrimaryTab = (tab.Content as Frame)?.Source != null;

                tab.Tag = properties;
                if (properties.ParentWindow is not null)
                {
                    // Home pages, and primary tabs going into a secondary window, are placed first
                    // so they lead their group; all other tabs are appended.
                    if (properties.IsHomePage || (properties.IsPrimaryTab && properties.ParentWindow is SecondaryWindow))
                    {
                        newTabControl.Items.Insert(0, tab);
                    }
                    else
                    {
                        newTabControl.Items.Add(tab);
                    }
                    newTabControl.SelectedItem = tab;

                    // The receiving window is restored from minimized and activated so the user
                    // sees the added tab.
                    if (properties.ParentWindow.WindowState == WindowState.Minimized)
                    {
                        properties.ParentWindow.WindowState = WindowState.Normal;
                    }

                    properties.ParentWindow.Activate();
                }

                // Reached only when no parent window could be found, e.g. the control is not in a
                // window and no destination was given.
                if (properties.ParentWindow == null)
                {
                    MAIN_TAB_CONTROL.Items.Add(tab);
                }
            }
        }



        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The sender is the tab strip's ScrollViewer. Wheel-down (negative Delta) scrolls one
            // line right and wheel-up one line left. Marking the event handled keeps the wheel
            // from scrolling anything else.
            var scrollViewer = (ScrollViewer)sender;
            if (e.Delta < 0)
            {
                scrollViewer.LineRight();
            }
            else
            {
                scrollViewer.LineLeft();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Acts only when another secondary window matches the tab's Uri; EngageTab then sends the
        /// tab there instead of to the main window.
        /// </summary>
        private void EngageTabToGroup(TabItem tab)
        {
            if (GetSecondaryWindowByTab(tab) is not null)
            {
                EngageTab(tab, false, true);
            }
        }

        private async void TabMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The context menu's PlacementTarget is the tab header's StackPanel, whose Tag holds
            // the TabItem the menu was opened on.
            var tab = (((((sender as MenuItem)?.Parent as ContextMenu)?.PlacementTarget as StackPanel)?.Tag as TabItem));
            // The action is chosen by the clicked MenuItem's Name, so these strings must match the
            // names given in the XAML.
            if ((sender as MenuItem)?.Name == "disengageMenuItemAsync")
            {
                // The returned task completes with true when the new window closes, or with false
                // when an existing window was activated instead.
                var result = DisengageTabAsync(tab);
            }
            if ((sender as MenuItem)?.Name == "disengageMenuItem")
            {
                DisengageTab(tab);
            }
            if ((sender as MenuItem)?.Name == "engageMenuItem")
            {
                EngageTab(tab);
            }
            if ((sender as MenuItem)?.Name == "engageMenuItemInGroup")
            {
                EngageTabToGroup(tab);
            }
            if ((sender as MenuItem)?.Name == "engageAll")
            {
                EngageAll();
            }
            if ((sender as MenuItem)?.Name == "closeAllMenuItem")
            {
                CloseAllTabs();
            }
            if ((sender as MenuItem)?.Name == "engageAllFromMain")
            {
                EngageAllToMain();
            }
            if ((sender as MenuItem)?.Name == "closeAllButThisMenuItem")
            {
                CloseAllButThisTab(tab);
            }
            if ((sender as MenuItem)?.Name == "closeLeftMenuItem")
            {
                CloseLeftTabs(tab);
            }
            if ((sender as MenuItem)?.Name == "closeRightMenuItem")
            {
                CloseRightTabs(tab);
            }
            if ((sender as MenuItem)?.Name == "closeOtherWindows")
            {
                CloseOtherWindows();
            }
        }

        private static void CloseOtherWindows()
        {
            // ToList takes a snapshot of the secondary windows before any of them is closed.
            System.Windows.Application.Current.Windows
                .OfType<SecondaryWindow>().ToList()
                .ForEach(w => w.Close());
        }

        private void EngageAllToMain()
        {
            // Each secondary window's tabs are engaged with fromMainWindow set, so EngageTab sends
            // them to the main window.
            System.Windows.Application.Current.Windows
                .OfType<SecondaryWindow>().ToList()
                .ForEach(w => EngageAll(w.tabSecondControl.tabControl, true));
        }

        private void CloseAllTabs()
        {
            // One confirmation covers every tab; if it is declined nothing is removed.
            if (!CloseGuard.ConfirmClose(tabControl.Items.OfType<TabItem>())) return;
            tabControl.Items.Clear();
            // A secondary window left with no tabs closes itself; the main window stays open.
            if (Window.GetWindow(this) is SecondaryWindow window && tabControl.Items.Count == 0)
            {
                window.Close();
            }
        }

        /// <summary>
        /// True when w is still one of the application's open windows.
        /// </summary>
        public static bool IsOpen(Window w)
            => System.Windows.Application.Current.Windows.OfType<Window>()
                   .Any(x => x == w);
        /// <summary>
        /// Returns the first window holding a primary tab for this Uri, or null. For secondary
        /// windows, a tab whose Frame Source equals the Uri also matches even if it is not marked
        /// primary. Callers that need a secondary window cast the result, since this can also
        /// return the MainWindow.
        /// </summary>
        public static Window? GetPrimaryTabWindow(System.Uri? uri)
            => System.Windows.Application.Current.Windows.Cast<Window>().ToList()
                .FirstOrDefault(x => ((x as MainWindow) is not null
                   && (x as MainWindow).tabControl.tabControl.Items.OfType<TabItem>().Any(c =>
                       (c.Tag as TabProperties) is TabProperties c2
                       && c2.IsPrimaryTab
                       && c2?.Uri == uri
                    )) || ((x as SecondaryWindow) is not null
                   && (x as SecondaryWindow).tabSecondControl.tabControl.Items.OfType<TabItem>().Any(c =>
                       ((c.Tag as TabProperties) is TabProperties c2
                       && c2.IsPrimaryTab
                       && c2?.Uri == uri)
                       || (c.Content as Frame)?.Source == uri
                    )));
        /// <summary>
        /// For when an existing Window gets moved to a new one, to find the existing window and move the existing tab existing on it 
        /// </summary>
        public static SecondaryWindow? GetSecondaryWindowByUri(Uri? uri)
        {
            // Matches secondary windows by their Tag, either a TabProperties with this Uri or a
            // bare Uri as set by DisengageTab. When uri is null, any window whose Tag is neither
            // of those (for example null) also matches.
            var windows =
                System.Windows.Application.Current.Windows.OfType<SecondaryWindow>()
                ?.Where(x => x is not null && (((((System.Windows.FrameworkElement)x).Tag as TabProperties)?.Uri == uri)
                                           || ((System.Windows.FrameworkElement)x).Tag as System.Uri == uri));

            // A window tagged with primary TabProperties is preferred; otherwise the first Uri
            // match is returned, or null when nothing matched.
            var window = windows?.FirstOrDefault(x => ((SecondaryWindow)x).Tag as TabProperties is TabProperties props && props.IsPrimaryTab);
            if (window is not null) return window;
            if (windows is not null) return windows.FirstOrDefault();
            else return null;
        }
        public static SecondaryWindow? GetSecondaryWindowByTab(TabItem tab)
        {
            // A tab without TabProperties has no Uri to match, so no window is returned.
            var properties = tab.Tag as TabProperties;
            if (properties == null) return null;
            var thisTabSW = Window.GetWindow(tab) as SecondaryWindow;
            var uri = properties?.Uri;
            
            // The window currently holding the tab is excluded, so the result is always a
            // different window that the tab could join.
            var allSecondaryWindows = System.Windows.Application.Current.Windows.OfType<SecondaryWindow>()
                ?.Where(x => x is not null
                        && thisTabSW != x
                        && ((((System.Windows.FrameworkElement)x).Tag as TabProperties)?.Uri == uri
                             || ((System.Windows.FrameworkElement)x).Tag as System.Uri == uri));

            // Among the matches, a window that already holds any primary tab is preferred as the
            // group to join; otherwise the first match, or null.
            var sameUriWindow = allSecondaryWindows?.FirstOrDefault(x => x.tabSecondControl.tabControl.Items.OfType<TabItem>().Any(t => ((t.Tag as TabProperties)?.IsPrimaryTab == true)));
            if (sameUriWindow is not null) return sameUriWindow;

            if (allSecondaryWindows is not null) {
                return allSecondaryWindows.FirstOrDefault();
            }
            else return null;
        }
        /// <param name="fromMainWindow">
        /// For when the function is called from an action in the MainWindow and not SecondaryWindow
        /// </param>
        /// <param name="toGroupWindow">
        /// For when the code wants to engage to the screen it selects via GetSecondaryWindowByTab instead of the MainScreen
        /// </param>
        public void EngageTab(TabItem tab, bool fromMainWindow = false, bool toGroupWindow = false)
        {
            // Engaging only starts from a tab inside a SecondaryWindow, unless the caller states
            // it comes from the main window.
            if (!(Window.GetWindow(tab) is SecondaryWindow) && !fromMainWindow) { return; }

            // The header is copied as a string, while Content and Tag are reused, so the page and
            // its TabProperties move with the tab.
            TabItem newTab = new TabItem
            {
                Header = tab.Header.ToString(),
                Content = tab.Content,
                Tag = tab.Tag
            };

            // The group window is looked up before the source window is closed, because the lookup
            // uses the tab's current window to exclude it. If no group window matches, parent is
            // null and AddTab falls back to the window hosting this control.
            Window? parent = !fromMainWindow && (toGroupWindow == true)
                       ? GetSecondaryWindowByTab(tab)
                       : Window.GetWindow(MAIN_TAB_CONTROL);

            // The window the tab came from is closed, including any other tabs it still holds.
            if (Window.GetWindow(tab) is SecondaryWindow otherWindow)
            {
                otherWindow.Close();
            }

            // wasSecondaryWindow is true so AddTab does not redirect to the window being left and
            // drop the tab.
            AddTab(newTab, true, parent);
        }
        /// <param name="fromMainWindow">
        /// For when the function is called from an action in the MainWindow and not SecondaryWindow
        /// </param>
        public void EngageAll(TabControl tabControl = null, bool fromMainWindow = false)
        {
            // Without an argument, the tabs of the window hosting this control are engaged.
            tabControl ??= currentTabControl;
            if (tabControl.Items.Count == 1)
            {
                EngageTab((TabItem)tabControl.Items[0], fromMainWindow);
                return;
            }
            // The items are copied into an array first, so the loop is not affected by changes
            // EngageTab makes to windows and tab collections while it runs.
            var items = new TabItem[tabControl.Items.Count];
            tabControl.Items.CopyTo(items, 0);

            foreach (var tab in items)
            {
                EngageTab(tab, fromMainWindow);
            }
        }
        /// <param name="canBeRepeated">
        /// If false, for when the tab needs to not open in duplicates, send the tab back to where it was (window)
        /// </param>
        public void DisengageTab(TabItem tab, bool canBeRepeated = false)
        {
            // The new tab shares the original's Content; its Tag is set later from the completed
            // TabProperties.
            TabItem? newTab = new TabItem
            {
                Header = tab.Header,
                Content = tab.Content,
            };

            // Both the ??= and the check below give the tab default TabProperties (1050 wide by
            // 800 high) when its Tag is missing or of another type.
            tab.Tag ??= new TabProperties()
            {
                Height = 800,
                Width = 1050
            };

            var properties = tab.Tag as TabProperties;
            if (properties == null)
                properties = new TabProperties() { Height = 800, Width = 1050 };

            properties.Height = properties.Height == 0 ? 800 : properties.Height;
            properties.Width = properties.Width == 0 ? 1050 : properties.Width;

            // A missing Uri comes first from the Frame's Source, then from the tab selected in the
            // hosting group.
            properties.Uri ??= ((tab.Content as Frame)?.Source) ?? (((currentTabControl.SelectedItem as TabItem)?.Tag as TabProperties)?.Uri);
            properties.IsPrimaryTab = (tab.Content as Frame)?.Source != null;
            properties.Path ??= (((tabControl.SelectedItem as TabItem)?.Tag as TabProperties)?.Path);

            tab.Tag = properties;

            // When repeats are not allowed, a tab whose page already has a SecondaryWindow only
            // brings that window forward.
            if (canBeRepeated == false)
            {
                try
                {
                    if ((tab.Content as Frame)?.Source is not null)
                    {
                        var tabSource = (tab.Content as Frame)?.Source;
                        // If the hosting group holds a tab with the same Uri or Frame Source, that
                        // tab becomes the one closed below.
                        var tabExistingInCurrentGroup = currentTabControl.Items.OfType<TabItem>().FirstOrDefault(
                            (t) => ((t.Tag as TabProperties)?.Uri == tabSource || (t.Content as Frame)?.Source == tabSource) && tabSource != null);

                        if (tabExistingInCurrentGroup is not null)
                        {
                            tab = tabExistingInCurrentGroup;
                        }

                        if (tabSource is not null)
                        {
                            // Only a SecondaryWindow counts; a match in the main window, which may
                            // be where this tab itself sits, lets the tab be moved out.
                            var sameUriGroupWindow = GetPrimaryTabWindow(tabSource) as SecondaryWindow;
                            if (sameUriGroupWindow is not null)
                            {
                                sameUriGroupWindow.Activate();
                                return;
                            }
                        }
                    }
                }
                catch { }
            }

            var secondaryWindow = new SecondaryWindow();
            if (tab.Tag is TabProperties tabProperties)
            {
                // ParentWindow, if still unset, records the secondary window already showing this
                // Uri, or else the window hosting this control.
                tabProperties.ParentWindow ??= GetSecondaryWindowByUri(tabProperties.Uri) ?? Window.GetWindow(this);

                // The saved size is capped to the screen work area. For example, a 1050 by 800 tab
                // on a 1366 by 728 work area opens 1050 wide and 728 high.
                secondaryWindow.Height = Math.Min(tabProperties.Height, SystemParameters.WorkArea.Height);
                secondaryWindow.Width = Math.Min(tabProperties.Width, SystemParameters.WorkArea.Width);
                secondaryWindow.Title = tabProperties.Path ?? secondaryWindow.Title;
                newTab.Tag = tabProperties;
            }

            var tabControlGroup = secondaryWindow.tabSecondControl.tabControl;
            // The new group's tab control keeps a reference to the first tab placed in it.
            tabControlGroup.Tag ??= newTab;

            secondaryWindow.tabSecondControl.tabControl?.Items.Add(newTab);
            // The window's Tag holds the Uri that GetSecondaryWindowByUri and
            // GetSecondaryWindowByTab match on later.
            secondaryWindow.Tag = properties.Uri;
            // The tab is closed in this group before the new window is shown; CloseTab may still
            // ask for confirmation first.
            CloseTab(tab);
            // The new window is modeless, so this returns at once.
            secondaryWindow.Show();
        }
        /// <param name="canBeRepeated">
        /// If false, for when the tab needs to not open in duplicates, send the tab back to where it was (window)
        /// </param>
        /// <returns>True if Closed/Moved correctly, False if Moved Correctly and the Task was repeated</returns>
        public Task<bool> DisengageTabAsync(TabItem tab, bool canBeRepeated = true)
        {
            // The task reports the outcome: false when an existing window was activated or the
            // duplicate check threw, true when the new window has closed.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            TabItem? newTab = new TabItem
            {
                Header = tab.Header,
                Content = tab.Content,
            };

            tab.Tag ??= new TabProperties()
            {
                Height = 800,
                Width = 1050
            };
            var properties = tab.Tag as TabProperties;
            if (properties == null)
                properties = new TabProperties() { Height = 800, Width = 1050 };

            properties.Height = properties.Height == 0 ? 800 : properties.Height;
            properties.Width = properties.Width == 0 ? 1050 : properties.Width;

            properties.Uri ??= ((tab.Content as Frame)?.Source) ?? (((currentTabControl.SelectedItem as TabItem)?.Tag as TabProperties)?.Uri);
            properties.IsPrimaryTab = (tab.Content as Frame)?.Source != null;
            properties.Path ??= (((tabControl.SelectedItem as TabItem)?.Tag as TabProperties)?.Path);

            tab.Tag = properties;

            // Unlike DisengageTab, repeats are allowed by default here, so this check runs only
            // when the caller passes false.
            if (canBeRepeated == false)
            {
                try
                {
                    if ((tab.Content as Frame)?.Source is not null)
                    {
                        var tabSource = (tab.Content as Frame)?.Source;
                        var tabExistingInCurrentGroup = currentTabControl.Items.OfType<TabItem>().FirstOrDefault(
                            (t) => ((t.Tag as TabProperties)?.Uri == tabSource || (t.Content as Frame)?.Source == tabSource) && tabSource != null);

                        if (tabExistingInCurrentGroup is not null)
                        {
                            tab = tabExistingInCurrentGroup;
                        }

                        if (tabSource is not null)
                        {
                            var sameUriGroupWindow = GetPrimaryTabWindow(tabSource) as SecondaryWindow;
                            if (sameUriGroupWindow is not null)
                            {
                                sameUriGroupWindow.Activate();
                                tcs.SetResult(false);
                                return tcs.Task;
                            }
                        }
                    }
                }
                catch { tcs.SetResult(false); return tcs.Task; }
            }

            var secondaryWindow = new SecondaryWindow();
            if (tab.Tag is TabProperties tabProperties)
            {
                tabProperties.ParentWindow ??= GetSecondaryWindowByUri(tabProperties.Uri) ?? Window.GetWindow(this);

                secondaryWindow.Height = Math.Min(tabProperties.Height, SystemParameters.WorkArea.Height);
                secondaryWindow.Width = Math.Min(tabProperties.Width, SystemParameters.WorkArea.Width);
                secondaryWindow.Title = tabProperties.Path ?? secondaryWindow.Title;
                newTab.Tag = tabProperties;
            }

            var tabControlGroup = secondaryWindow.tabSecondControl.tabControl;
            tabControlGroup.Tag ??= newTab;

            secondaryWindow.tabSecondControl.tabControl?.Items.Add(newTab);
            secondaryWindow.Tag = properties.Uri;
            // Setting the result on Closed ties the task to the lifetime of the new window.
            secondaryWindow.Closed += (object? sender, EventArgs args) => { tcs.SetResult(true); };
            CloseTab(tab);
            // ShowDialog blocks until the new window closes, so by the time the task is returned
            // the Closed handler has normally completed it.
            secondaryWindow.ShowDialog();
            return tcs.Task;
        }

        /// <param name="sender">Needs to have Tag of TabItem with it</param>
        private void CloseTab_Click(object sender, RoutedEventArgs e)
        {
            // The close button's Tag must hold the TabItem it closes; without one the click does
            // nothing.
            var tab = (sender as RibbonButton)?.Tag as TabItem;
            if (tab == null) return;
            CloseTab(tab);
        }
        public void CloseTab(TabItem tabItem)
        {
            // A declined confirmation leaves the tab in place.
            if (!CloseGuard.ConfirmClose([tabItem])) return;
            // The tab is removed from this control's own strip; removing an item that is not there
            // changes nothing.
            tabControl.Items.Remove(tabItem);
            // A secondary window is closed once its last tab is gone.
            if (Window.GetWindow(this) is SecondaryWindow window && tabControl.Items.Count == 0)
            {
                window.Close();
            }
        }

        /// <summary>Closes the tabs after one CloseGuard confirmation, as CloseAllTabs does.</summary>
        public void CloseTabs(List<TabItem> tabs)
        {
            if (!CloseGuard.ConfirmClose(tabs)) return;
            // Each listed tab is removed from this control's strip after one confirmation, and an
            // emptied secondary window is closed.
            tabs.ForEach(tabControl.Items.Remove);
            if (Window.GetWindow(this) is SecondaryWindow window && tabControl.Items.Count == 0) window.Close();
        }

        /// <summary>
        /// Every tab except the given one is closed, after one confirmation.
        /// </summary>
        public void CloseAllButThisTab(TabItem tab)
            => CloseTabs(tabControl.Items.OfType<TabItem>().Except([tab]).ToList());

        /// <summary>
        /// Tabs before the given one are closed. For tabs A, B, C, D with C at index 2, A and B
        /// close. If the tab is not in this strip, IndexOf returns -1 and nothing closes.
        /// </summary>
        public void CloseLeftTabs(TabItem tab)
            => CloseTabs(tabControl.Items.OfType<TabItem>().Where((item, index)
    => index < tabControl.Items.IndexOf(tab)).ToList());

        /// <summary>
        /// Tabs after the given one are closed. For tabs A, B, C, D with B at index 1, C and D
        /// close. If the tab is not in this strip, IndexOf returns -1 and every tab closes.
        /// </summary>
        public void CloseRightTabs(TabItem tab)
            => CloseTabs(tabControl.Items.OfType<TabItem>().Where((item, index)
    => index > tabControl.Items.IndexOf(tab)).ToList());
  
        /// <summary>
        /// Key Tabs Actions
        /// </summary>
        public void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are read from the live keyboard state rather than from e.Key, so any keys held
            // together decide the action. Ctrl+Shift combinations are tested before the plain
            // Ctrl+W and Ctrl+E checks, so they are not taken for a single close or engage.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.D))
                {
                    DisengageTab(tabControl.SelectedItem as TabItem);
                    e.Handled = true;
                }
                else if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                         && Keyboard.IsKeyDown(Key.W)) //Close All and Close Main or Close Group
                {
                    // Ctrl+Shift+W in the main window closes every secondary window; inside a
                    // secondary window it closes all its tabs, which also closes that window.
                    if (Window.GetWindow(this) is MainWindow)
                        CloseOtherWindows();
                    else
                        CloseAllTabs();
                    e.Handled = true;
                }
                else if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                         && Keyboard.IsKeyDown(Key.T)) // Close all tabs
                {
                    if (Window.GetWindow(this) is MainWindow)
                        CloseAllTabs();
                    else
                        CloseAllTabs();
                    e.Handled = true;
                }
                else if (Keyboard.IsKeyDown(Key.W))
                {
                    // Ctrl+W closes the selected tab, after confirmation.
                    CloseTab(tabControl.SelectedItem as TabItem);
                    e.Handled = true;
                }
                else if ((Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                         && Keyboard.IsKeyDown(Key.E))
                {
                    EngageAll();
                    e.Handled = true;
                }
                else if ((Keyboard.IsKeyDown(Key.E) && tabControl.Items.Count == 1))
                {
                    EngageTab(tabControl.SelectedItem as TabItem);
                    e.Handled = true;
                }
                else if ((Keyboard.IsKeyDown(Key.G) && tabControl.Items.Count == 1))
                {
                    EngageTabToGroup(tabControl.SelectedItem as TabItem);
                    e.Handled = true;
                }
                else if (Keyboard.IsKeyDown(Key.D1))
                    tabControl.SelectedItem = SelectTabItem(0);
                else if (Keyboard.IsKeyDown(Key.D2))
                    tabControl.SelectedItem = SelectTabItem(1);
                else if (Keyboard.IsKeyDown(Key.D3))
                    tabControl.SelectedItem = SelectTabItem(2);
                else if (Keyboard.IsKeyDown(Key.D4))
                    tabControl.SelectedItem = SelectTabItem(3);
                else if (Keyboard.IsKeyDown(Key.D5))
                    tabControl.SelectedItem = SelectTabItem(4);
                else if (Keyboard.IsKeyDown(Key.D6))
                    tabControl.SelectedItem = SelectTabItem(5);
                else if (Keyboard.IsKeyDown(Key.D7))
                    tabControl.SelectedItem = SelectTabItem(6);
                else if (Keyboard.IsKeyDown(Key.D8))
                    tabControl.SelectedItem = SelectTabItem(7);
                else if (Keyboard.IsKeyDown(Key.D9))
                    tabControl.SelectedItem = SelectTabItem(-1);
            }
        }
        /// <summary>
        /// An index past the end, or an empty strip, keeps the current selection. Any negative
        /// index picks the last tab. For example, with 3 tabs, Ctrl+5 asks for index 4, 2 &lt; 4,
        /// so the selection stays; Ctrl+9 picks the third tab.
        /// </summary>
        private object SelectTabItem(int ind = -1)
        {
            var items = tabControl.Items;
            if (items.Count == 0 || items.Count - 1 < ind) return tabControl.SelectedItem;

            if (ind < 0)
            {
                return items[items.Count - 1];
            }
            else
            {
                return items[ind];
            }
        }

        /// <summary>
        ///  For tabPanelContextMenu items
        /// </summary>
        private void MenuItem_Loaded(object sender, RoutedEventArgs e)
        {
            // Each menu item sets its own visibility from the current window and tab count every
            // time it loads. The shared separator is updated at the end, but only for
            // closeLeftMenuItem and for names not handled here, since the other branches return
            // early.
            if (sender is not MenuItem) return;
            var tab = (((((sender as MenuItem)?.Parent as ContextMenu)?.PlacementTarget as StackPanel)?.Tag as TabItem));

            // Engage to main is offered only from a secondary window holding a single tab.
            if (((MenuItem)sender).Name == "engageMenuItem")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow(this) is SecondaryWindow && tabControl.Items.Count == 1)
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "engageMenuItemInGroup")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow(this) is SecondaryWindow && tabControl.Items.Count == 1 && GetSecondaryWindowByTab(tab) != null)
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "disengageMenuItem")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow(this) is MainWindow || (tabControl.Items.Count > 1))
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "engageAll")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow(this) is SecondaryWindow && tabControl.Items.Count > 1)
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "closeOtherWindows")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow((MenuItem)sender) is MainWindow 
                    && Application.Current.Windows.OfType<SecondaryWindow>().Any())
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                // The whole tab-panel menu is hidden when every MenuItem in it is collapsed.
                tabPanelContextMenu.Visibility = tabPanelContextMenu.Items.OfType<MenuItem>().All(x => x.Visibility == Visibility.Collapsed)
                                                    ? Visibility.Collapsed
                                                    : Visibility.Visible;
                return;
            }
            if (((MenuItem)sender).Name == "engageAllFromMain")
            {
                ((MenuItem)sender).Visibility = (Window.GetWindow((MenuItem)sender) is MainWindow
                    && Application.Current.Windows.OfType<SecondaryWindow>().Any())
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                tabPanelContextMenu.Visibility = tabPanelContextMenu.Items.OfType<MenuItem>().All(x => x.Visibility == Visibility.Collapsed)
                                                    ? Visibility.Collapsed
                                                    : Visibility.Visible;
                return;
            }
            if (((MenuItem)sender).Name == "closeAllMenuItem" || ((MenuItem)sender).Name == "closeAllButThisMenuItem")
            {
                ((MenuItem)sender).Visibility = currentTabControl.Items.Count > 1
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "closeRightMenuItem")
            {
                ((MenuItem)sender).Visibility = currentTabControl.Items.IndexOf(tab) < currentTabControl.Items.Count - 1
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
                return;
            }
            if (((MenuItem)sender).Name == "closeLeftMenuItem")
            {
                ((MenuItem)sender).Visibility = currentTabControl.Items.IndexOf(tab) > 0
                                                ? Visibility.Visible
                                                : Visibility.Collapsed;
            }

            // The separator named firstSeparator is hidden when every item after it is collapsed,
            // so the menu does not end with a bare separator.
            var sep = ((sender as MenuItem)?.Parent as ContextMenu)?.Items.OfType<Separator>().FirstOrDefault(x => x.Name is "firstSeparator");
            var idx = ((sender as MenuItem)?.Parent as ContextMenu)?.Items.IndexOf(sep);
            sep.Visibility = ((((sender as MenuItem)?.Parent as ContextMenu)?.Items.Cast<object>().Skip((int)idx + 1).All(x =>
            {
                // Menu entries can be of different element types, so Visibility is read
                // dynamically.
                return ((dynamic)x).Visibility == Visibility.Collapsed;
            })) ?? false)
            ? Visibility.Collapsed
            : Visibility.Visible;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selected tab gets TabProperties and a parent window, so later lookups by Tag
            // find them.
            var tab = ((sender as TabControl)?.SelectedItem as TabItem);
            if (tab == null) return;

            tab.Tag = (tab.Tag as TabProperties) ?? new TabProperties()
            {
                Height = 800,
                Width = 1050
            };
            var properties = tab.Tag as TabProperties;
            // ParentWindow is set only once, keeping the first window the tab was selected in.
            properties.ParentWindow ??= Window.GetWindow(this);
        }

        private void BtnMenu_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The right-button release is marked handled, so it is not processed further along its
            // route.
            e.Handled = true;
        }
    }
}
