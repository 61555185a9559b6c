using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.WPF;
using MahApps.Metro.IconPacks;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// An action offered on a record, gated by its own menu route — one permission
/// system, with no second source of truth for screen names. `Execute` receives the page
/// the menu was opened from and the record (for a selected grid row, the row's item).
/// </summary>
public record RecordAction(string Label, PackIconMaterialKind Icon, string PermissionRoute, Action<Page, object> Execute);

/// <summary>
/// Context-menu actions for grids, gated by screen permissions: an action only appears for
/// a user who can edit its route, matching the commands that already disable themselves —
/// a denied action never shows an error, the user simply has no such option.
/// </summary>
public static class RecordActions
{
    /// <summary>
    /// Adds an "Acciones" submenu to the grid's context menu (creating one when the grid
    /// has none), appended after any existing items behind a separator. The submenu is
    /// rebuilt for the selected row each time the menu opens.
    /// </summary>
    public static async void Attach(Page page, DataGrid grid, IReadOnlyList<RecordAction> actions)
    {
        // Reuses an existing context menu so the grid's own items stay; the actions are only
        // appended after them.
        grid.ContextMenu ??= new ContextMenu();
        var submenu = new MenuItem { Header = "Acciones", Icon = Icon(PackIconMaterialKind.CogsOutline) };
        // A separator only when other items precede the submenu, so a fresh menu does not start
        // with a divider.
        if (grid.ContextMenu.Items.Count > 0)
            grid.ContextMenu.Items.Add(new Separator());
        grid.ContextMenu.Items.Add(submenu);

        // Default deny: until the permission lookup returns, no action is offered.
        IReadOnlyList<RecordAction> allowed = Array.Empty<RecordAction>();
        // The handler reads the captured allowed list when the menu opens, so the result of the
        // await below shows up in later openings without re-attaching.
        grid.ContextMenuOpening += (_, _) =>
        {
            // Items are rebuilt on every opening because each click closure captures the row
            // selected at that moment.
            submenu.Items.Clear();
            var item = grid.SelectedItem;
            if (item is not null)
                foreach (var menuItem in BuildItems(page, item, allowed))
                    submenu.Items.Add(menuItem);
            // With no selected row or no permitted action the submenu stays visible but disabled,
            // not hidden.
            submenu.IsEnabled = submenu.Items.Count > 0;
        };
        // The handler is registered before this await, so a menu opened during the lookup shows
        // the empty, disabled submenu. A failed lookup keeps the default deny and never reaches
        // the caller.
        try
        {
            allowed = await AllowedAsync(actions);
        }
        catch (Exception)
        {
            allowed = Array.Empty<RecordAction>();
        }
    }

    /// <summary>
    /// Builds a detached menu for one record — the resolver's per-cell actions ("..."
    /// buttons, right-click in a cell) reuse the same action definitions as the grid menu,
    /// so screens declare their record actions once.
    /// </summary>
    public static RecordActionMenu For(Page page, IReadOnlyList<RecordAction> actions)
        => new(page, actions);

    /// <summary>
    /// Route comparison uses normalized forms, so "/compra/Orden" and "compra\Orden" match the
    /// stored "compra/Orden", ignoring case.
    /// </summary>
    internal static async Task<IReadOnlyList<RecordAction>> AllowedAsync(IReadOnlyList<RecordAction> actions)
    {
        var editable = await ScreenPermissions.EditableRoutesAsync();
        return actions
            .Where(a => editable.Contains(ScreenPermissions.Normalize(a.PermissionRoute)))
            .ToList();
    }

    /// <summary>
    /// This is evaluated lazily, so each enumeration makes new MenuItems with new click handlers.
    /// </summary>
    internal static IEnumerable<MenuItem> BuildItems(Page page, object item, IReadOnlyList<RecordAction> actions)
        => actions.Select(action =>
        {
            var menuItem = new MenuItem { Header = action.Label, Icon = Icon(action.Icon) };
            menuItem.Click += (_, _) => action.Execute(page, item);
            return menuItem;
        });

    private static PackIconMaterial Icon(PackIconMaterialKind kind) => new()
    {
        Kind = kind,
        Width = 14,
        Height = 14,
    };

    /// <summary>
    /// Opens a page inside a new tab: in the main window when the host page lives there,
    /// otherwise in the secondary window.
    /// </summary>
    public static void OpenTab(Page host, string header, Page page, int height, int width)
    {
        Frame frame = new();
        // Navigating the frame ahead of time means the tab shows the page as soon as it is
        // attached.
        frame.Navigate(page, UriKind.Relative);
        TabItem tab = new()
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = height, Width = width, Path = header }
        };
        // When the host belongs to neither window type, the tab is built but never shown.
        if (Window.GetWindow(host) is MainWindow main)
            main.tabControl.DisengageTab(tab, false);
        else if (Window.GetWindow(host) is SecondaryWindow secondary)
            secondary.tabSecondControl.DisengageTab(tab, false);
    }
}
