using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.Detail;

/// <summary>Detalle expandible de un widget: todas las filas del resultado en una grilla filtrable y exportable a Excel.</summary>
public partial class WidgetDetailWindow : Window
{
    private readonly DataView _view;
    private readonly ModuleLink? _module;
    private readonly string _title;
    private readonly string _subtitle;

    public WidgetDetailWindow(string title, string subtitle, DataTable table, ModuleLink? module)
    {
        InitializeComponent();
        _title = title;
        _subtitle = subtitle;
        _module = module;
        // This is the table's shared DefaultView, so the RowFilter set here also applies to any
        // other user of that default view.
        _view = table.DefaultView;

        Title = title;
        TitleText.Text = title;
        SubtitleText.Text = subtitle;
        DetailGrid.ItemsSource = _view;
        OpenModuleButton.Visibility = module is null ? Visibility.Collapsed : Visibility.Visible;
        OpenModuleButton.Content = module is null ? null : "Abrir " + module.Header;
        UpdateCount();
    }

    private void DetailGrid_AutoGeneratingColumn(object? sender, DataGridAutoGeneratingColumnEventArgs e)
    {
        // Formato por tipo de celda: fechas dd/MM/yyyy y montos con 2 decimales y alineados a la derecha.
        if (e.Column is not DataGridTextColumn column || column.Binding is not System.Windows.Data.Binding binding) return;

        if (e.PropertyType == typeof(DateTime)) binding.StringFormat = "dd/MM/yyyy";
        else if (e.PropertyType == typeof(decimal))
        {
            binding.StringFormat = "N2";
            column.ElementStyle = new Style(typeof(TextBlock)) { Setters = { new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right) } };
        }
    }

    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        string term = SearchBox.Text.Trim();
        // An empty filter shows every row.
        if (term.Length == 0) { _view.RowFilter = string.Empty; }
        else
        {
            // Columnas de texto porque son a las que el usuario busca por nombre o código.
            string pattern = EscapeLike(term);
            // Only string columns are searched. If the table has none, the join is empty and every
            // row stays visible.
            _view.RowFilter = string.Join(" OR ", _view.Table!.Columns.Cast<DataColumn>()
                .Where(c => c.DataType == typeof(string))
                .Select(c => $"[{c.ColumnName.Replace("]", "\\]")}] LIKE '%{pattern}%'"));
        }
        UpdateCount();
    }

    // Escapa los comodines de LIKE, uno por uno, en vez de encadenar varios Replace (cada caso es una pasada por el texto).
    private static string EscapeLike(string text)
    {
        // Each LIKE wildcard or bracket is wrapped in brackets to match literally, and a quote is
        // doubled to stay inside the literal. For example, "50%" becomes "50[%]" and "O'Neil"
        // becomes "O''Neil".
        StringBuilder builder = new(text.Length);
        foreach (char c in text)
            if (c is '%' or '*' or '[' or ']') builder.Append('[').Append(c).Append(']');
            else if (c == '\'') builder.Append("''");
            else builder.Append(c);
        return builder.ToString();
    }

    private void UpdateCount()
    {
        int total = _view.Table!.Rows.Count;
        CountText.Text = _view.Count == total ? $"{total:N0} filas" : $"{_view.Count:N0} de {total:N0} filas";
        // Export is disabled while the filter shows no rows.
        ExportButton.IsEnabled = _view.Count > 0;
    }

    /// <summary>
    /// ToTable copies only the rows passing the current filter, in view order, so the Excel file
    /// matches what is on screen.
    /// </summary>
    private void ExportButton_Click(object sender, RoutedEventArgs e) => DashboardExcelExporter.Export(this, _title, _subtitle, _view.ToTable());

    private void OpenModuleButton_Click(object sender, RoutedEventArgs e)
    {
        // The window closes before the module opens.
        Close();
        _module?.Open();
    }
}
