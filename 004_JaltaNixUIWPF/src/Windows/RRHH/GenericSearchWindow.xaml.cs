// The pages use the RRHH dialogs without importing their namespace.
global using JaltaNix.UI.WPF.Windows.RRHH;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Windows.RRHH;

/// <summary>
/// Lookup dialog over a collection view: the text typed filters the rows on the shown columns;
/// Aceptar, Enter or a double click returns true with the row in selectedItem.
/// </summary>
public partial class GenericSearchWindow : Window
{
    private readonly ICollectionView view;
    private readonly List<string> fields;

    public dynamic? selectedItem { get; private set; }

    public GenericSearchWindow(string title, ICollectionView collectionView, List<GenericColumn>? columns = null, double windowWidth = 800, double windowHeight = 450)
    {
        InitializeComponent();
        Title = title;
        Width = windowWidth;
        Height = windowHeight;
        view = collectionView;
        // Without columns every public property of the rows is shown. A column names a property of the rows,
        // or, where the pages project rows under other names (EmpCod shown from Codigo), the one at its place.
        var names = view.Cast<object>().FirstOrDefault()?.GetType().GetProperties().Select(p => p.Name).ToList() ?? [];
        string PathOf(GenericColumn column, int index) => names.Contains(column.Binding) || index >= names.Count ? column.Binding : names[index];
        SearchGrid.AutoGenerateColumns = columns is null;
        foreach (var (column, index) in (columns ?? []).Select((c, i) => (c, i)))
            SearchGrid.Columns.Add(new DataGridTextColumn { Header = column.Header, Binding = new Binding(PathOf(column, index)), Visibility = column.IsVisible ? Visibility.Visible : Visibility.Collapsed });
        fields = columns?.Select((c, i) => (c, i)).Where(x => x.c.IsVisible).Select(x => PathOf(x.c, x.i)).ToList() ?? names;
        SearchGrid.ItemsSource = view;
        // The view may be the source's default view, so the search must not outlive the dialog.
        Closed += (_, _) => { if (view.Filter != null) view.Filter = null; };
    }

    // Some pages name the size width and height.
    public GenericSearchWindow(string title, ICollectionView collectionView, List<GenericColumn>? columns, double? width, double? height)
        : this(title, collectionView, columns, width ?? 800, height ?? 450) { }

    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        string text = SearchBox.Text.Trim();
        view.Filter = text.Length == 0 ? null : row => fields.Any(field =>
            row.GetType().GetProperty(field)?.GetValue(row)?.ToString()?.Contains(text, StringComparison.OrdinalIgnoreCase) == true);
    }

    private void Accept_Click(object sender, RoutedEventArgs e)
    {
        selectedItem = SearchGrid.SelectedItem ?? (SearchGrid.Items.Count == 1 ? SearchGrid.Items[0] : null);
        if (selectedItem is not null) DialogResult = true;
    }
}
