/*
 * Attached behavior that lets the user show or hide DataGrid columns from a right-click on a
 * column header. Setting IsEnabled to true hooks two handlers. On the first Loaded event, a
 * per-user JSON set of hidden header texts is read and applied. Each right-click on a header
 * builds a fresh menu with one checkbox per titled column, and each click changes that column's
 * visibility and rewrites the whole hidden set. Columns are matched by header text, so renaming a
 * header drops its saved state, and columns without text headers are never listed or saved.
 * Nothing is persisted unless StorageKey is non-blank, and file errors are swallowed.
 */
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Bahaviors;

/// <summary>
/// Clic derecho sobre el encabezado de un DataGrid abre un menú para mostrar u
/// ocultar columnas. Persiste solo si se define StorageKey.
/// Úsalo en los DataGrid que necesitan la función:
///   behaviors:ColumnChooser.IsEnabled="True"
///   behaviors:ColumnChooser.StorageKey="NominaQuincena"
/// </summary>
public static class ColumnChooser
{
    /// <summary>
    /// Turning this on or off rewires the grid's handlers through OnIsEnabledChanged; it has no
    /// effect on elements that are not a DataGrid.
    /// </summary>
    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(ColumnChooser),
            new PropertyMetadata(false, OnIsEnabledChanged));

    /// <summary>
    /// Used as the file name under the per-user folder; null or blank disables both loading and
    /// saving, and it is read only at those moments, not watched for changes.
    /// </summary>
    public static readonly DependencyProperty StorageKeyProperty =
        DependencyProperty.RegisterAttached(
            "StorageKey", typeof(string), typeof(ColumnChooser), new PropertyMetadata(null));

    /// <summary>
    /// Private per-grid flag, needed because Loaded can fire again each time the grid re-enters the
    /// element tree, which would otherwise reapply the saved file over the user's later changes.
    /// </summary>
    private static readonly DependencyProperty RestoredProperty =
        DependencyProperty.RegisterAttached(
            "Restored", typeof(bool), typeof(ColumnChooser), new PropertyMetadata(false));

    public static bool GetIsEnabled(DependencyObject d) => (bool)d.GetValue(IsEnabledProperty);
    public static void SetIsEnabled(DependencyObject d, bool value) => d.SetValue(IsEnabledProperty, value);
    public static string GetStorageKey(DependencyObject d) => (string)d.GetValue(StorageKeyProperty);
    public static void SetStorageKey(DependencyObject d, string value) => d.SetValue(StorageKeyProperty, value);

    /// <summary>
    /// The handlers are static, so they are removed before being added; setting true twice
    /// therefore still leaves a single subscription, and setting false leaves none.
    /// </summary>
    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not DataGrid grid) return;
        grid.Loaded -= Grid_Loaded;
        grid.PreviewMouseRightButtonUp -= Grid_PreviewMouseRightButtonUp;

        if (e.NewValue is true)
        {
            grid.Loaded += Grid_Loaded;
            grid.PreviewMouseRightButtonUp += Grid_PreviewMouseRightButtonUp;
        }
    }

    private static void Grid_Loaded(object sender, RoutedEventArgs e)
    {
        var grid = (DataGrid)sender;
        if ((bool)grid.GetValue(RestoredProperty)) return;   // aplica una sola vez
        // The flag is set before loading, so a missing or unreadable file is not retried on later
        // Loaded events either.
        grid.SetValue(RestoredProperty, true);
        ApplyHidden(grid, LoadHidden(grid));
    }

    private static void Grid_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        // Solo si el clic derecho fue sobre un encabezado de columna.
        var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
        // Right-clicks on cells, rows or empty space fall through untouched.
        if (header == null) return;

        var grid = (DataGrid)sender;
        // The menu is rebuilt on every click so each checkbox reflects the columns' current
        // visibility.
        var menu = BuildMenu(grid);
        menu.PlacementTarget = header;
        menu.IsOpen = true;
        // Marking the event handled keeps later handlers of this same mouse-up from also reacting
        // to it.
        e.Handled = true;
    }

    /// <summary>Menú con una casilla por columna para mostrarla u ocultarla;
    /// cada cambio se guarda.</summary>
    private static ContextMenu BuildMenu(DataGrid grid)
    {
        // A WrapPanel hosts the items; with the 400-wide label and 200-wide checkboxes plus
        // margins, the label takes its own row and the checkboxes wrap as the width allows.
        var panel = new ItemsControl { ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel))) };
        panel.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });

        // Columns whose header yields no text are left out, so the user cannot hide them from this
        // menu.
        foreach (var column in grid.Columns.Where(c => HeaderText(c) != null))
        {
            var toggle = new CheckBox
            {
                Content   = HeaderText(column),
                IsChecked = column.Visibility == Visibility.Visible,
                Margin    = new Thickness(3),
                Width     = 200
            };
            toggle.Click += (_, _) =>
            {
                // The count includes untitled columns: if one of those is still visible, the last
                // titled column can be unchecked; with one visible column in total, the box is
                // re-checked and nothing is saved.
                if (toggle.IsChecked != true
                    && grid.Columns.Count(c => c.Visibility == Visibility.Visible) <= 1)
                {
                    toggle.IsChecked = true;   // siempre debe quedar al menos una
                    return;
                }
                // Save writes the full current set of hidden columns, not just this one.
                column.Visibility = toggle.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                Save(grid);
            };
            panel.Items.Add(toggle);
        }

        var menu = new ContextMenu();
        menu.Items.Add(panel);
        return menu;
    }

    /// <summary>Texto del encabezado aunque la columna use un TextBlock como
    /// header (caso de las columnas con wrap de texto).</summary>
    private static string? HeaderText(DataGridColumn column) => column.Header switch
    {
        string s when !string.IsNullOrWhiteSpace(s)     => s,
        TextBlock { Text: { Length: > 0 } t }           => t,
        _ => null
    };

    /// <summary>
    /// A null set means there is no saved state, and the grid keeps its designed visibility.
    /// Otherwise every titled column is forced visible or collapsed; a set {"Sueldo"} collapses
    /// Sueldo and shows every other titled column, even those collapsed in XAML.
    /// </summary>
    private static void ApplyHidden(DataGrid grid, HashSet<string>? hidden)
    {
        if (hidden == null) return;
        foreach (var column in grid.Columns)
        {
            var header = HeaderText(column);
            if (header != null)
                column.Visibility = hidden.Contains(header) ? Visibility.Collapsed : Visibility.Visible;
        }
        // Guarda de seguridad: si algo quedó todo oculto, vuelve a mostrar la primera.
        if (grid.Columns.All(c => c.Visibility != Visibility.Visible) && grid.Columns.Count > 0)
            grid.Columns[0].Visibility = Visibility.Visible;
    }

    /// <summary>Ruta del archivo por-usuario en AppData.</summary>
    private static string? FilePath(DataGrid grid)
    {
        // No StorageKey means nothing is persisted. Key "NominaQuincena" for user 7 maps to
        // AppData\JaltaNix\Columnas\7\NominaQuincena.json.
        var key = GetStorageKey(grid);
        if (string.IsNullOrWhiteSpace(key)) return null;
        var dir = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "JaltaNix", "Columnas", JaltaNix.Utilities.SharedData.UsuaItem.ToString("0"));
        // The key is used verbatim as the file name.
        return System.IO.Path.Combine(dir, key + ".json");
    }

    /// <summary>
    /// Returns null when there is no key or file, on any read or parse error, and when the file
    /// holds the JSON literal null; each of these leaves the grid's visibility untouched.
    /// </summary>
    private static HashSet<string>? LoadHidden(DataGrid grid)
    {
        try
        {
            var path = FilePath(grid);
            if (path == null || !System.IO.File.Exists(path)) return null;
            return JsonSerializer.Deserialize<HashSet<string>>(System.IO.File.ReadAllText(path));
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Writes the header texts of all non-visible titled columns as a JSON array. Duplicate headers
    /// collapse into one entry, so on load every column with that header shares the same
    /// visibility. Errors are ignored, leaving the on-screen change in place but unsaved.
    /// </summary>
    private static void Save(DataGrid grid)
    {
        try
        {
            var path = FilePath(grid);
            if (path == null) return;
            var hidden = grid.Columns
                .Where(c => c.Visibility != Visibility.Visible)
                .Select(HeaderText)
                .Where(h => h != null)
                .ToHashSet();
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path)!);
            System.IO.File.WriteAllText(path, JsonSerializer.Serialize(hidden));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Walks up from the click source and returns the element itself if it is already a T, or null
    /// at the root. Visual parents are used for Visual and Visual3D; logical parents are used for
    /// other elements, such as text content elements, that have no visual parent.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        while (current != null && current is not T)
            current = current is Visual or System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(current)
                : LogicalTreeHelper.GetParent(current);
        return current as T;
    }
}
