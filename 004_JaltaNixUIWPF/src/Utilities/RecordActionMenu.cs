using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Record-action menu with its permissions already resolved, so it can open on a right
/// click (<see cref="AttachToElement"/>) or anchor to any visual a resolver's "..." /
/// button control passes in (<see cref="Show"/>) without re-querying screen permissions.
/// </summary>
public sealed class RecordActionMenu
{
    private readonly Page page;
    private IReadOnlyList<RecordAction> allowed = System.Array.Empty<RecordAction>();

    /// <summary>
    /// Permissions load in the background. Until they arrive, HasActions is false and Show does
    /// nothing.
    /// </summary>
    internal RecordActionMenu(Page page, IReadOnlyList<RecordAction> actions)
    {
        this.page = page;
        LoadAsync(actions);
    }

    /// <summary>True when the current user can edit at least one of the actions' screens.</summary>
    public bool HasActions => allowed.Count > 0;

    /// <summary>
    /// This is async void, so a failed permission query is not seen by the constructor's caller and
    /// the allowed list stays empty.
    /// </summary>
    private async void LoadAsync(IReadOnlyList<RecordAction> actions)
    {
        try
        {
            allowed = await RecordActions.AllowedAsync(actions);
        }
        catch (System.Exception)
        {
            // The allowed list stays empty, so Show does nothing.
        }
    }

    /// <summary>
    /// Opens the menu on <paramref name="target"/>; a no-op (returns false) when the item
    /// is null or the user may not edit any action's screen — the user simply has no such
    /// options, and the click is left unhandled.
    /// </summary>
    public bool Show(UIElement target, object? item, PlacementMode placement = PlacementMode.MousePoint)
    {
        if (item is null || !HasActions)
            return false;
        // A new menu on each call, so items always capture the current item and no old entries
        // carry over.
        ContextMenu menu = new() { PlacementTarget = target, Placement = placement };
        foreach (var menuItem in RecordActions.BuildItems(page, item, allowed))
            menu.Items.Add(menuItem);
        menu.IsOpen = true;
        return true;
    }

    /// <summary>
    /// Opens on a plain right click of any row in <paramref name="grid"/>, selecting the
    /// row under the pointer so the actions apply to what the user clicked, not to a
    /// stale selection.
    /// </summary>
    public void AttachToRows(DataGrid grid)
    {
        // The preview event runs before the row handles the click, so the selection changes before
        // the menu is built.
        grid.PreviewMouseRightButtonUp += (_, e) =>
        {
            var row = FindAncestor<DataGridRow>(e.OriginalSource as DependencyObject);
            if (row is null)
                return;
            // The selection is set even when Show returns false, so a right click always selects
            // the row.
            grid.SelectedItem = row.Item;
            if (Show(row, row.Item))
                e.Handled = true;
        };
    }

    /// <summary>
    /// Opens on right click anywhere in <paramref name="element"/> (a page or panel),
    /// for whatever record the callback reports as current — e.g. a read-only record
    /// navigator's position. A right click originating inside a text input or combobox
    /// is left to that control, so editing keeps its normal context behavior.
    /// </summary>
    public void AttachToElement(UIElement element, System.Func<object?> currentItem)
    {
        element.MouseRightButtonUp += (_, e) =>
        {
            // Events already handled by an inner control are skipped, so this does not open a
            // second menu.
            if (e.Handled || IsInputControl(e.OriginalSource as DependencyObject))
                return;
            if (Show(element, currentItem()))
                e.Handled = true;
        };
    }

    private static bool IsInputControl(DependencyObject? source)
        => FindAncestor<TextBoxBase>(source) is not null
        || FindAncestor<ComboBox>(source) is not null
        || FindAncestor<DatePicker>(source) is not null
        || FindAncestor<PasswordBox>(source) is not null;

    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        while (current is not null and not T)
        {
            // Content elements such as Run are not Visuals, so VisualTreeHelper.GetParent would
            // throw on them. The walk uses the logical parent for those instead.
            current = current is Visual or System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(current)
                : LogicalTreeHelper.GetParent(current);
        }
        // Returns null when no ancestor of type T exists or the source was null.
        return current as T;
    }
}
