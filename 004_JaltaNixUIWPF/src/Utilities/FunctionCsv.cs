using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using JaltaNix.Utilities.Routes;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// CSV and text exports. With a file name the CSV goes to the Report folder as
/// Report.FileView() + name + ".csv" (a header row, then the rows), where the report host reads
/// it; without one the user picks the file.
/// </summary>
public static class FunctionCsv
{
    /// <summary>The grid's visible columns and its rows as shown (filtered and sorted).</summary>
    public static void ToExportCsv(this DataGrid grid, string? fileName = null)
    {
        var columns = grid.Columns.Where(c => c.Visibility == Visibility.Visible).ToList();
        var rows = grid.Items.Cast<object>().Where(r => r != CollectionView.NewItemPlaceholder)
            .Select(r => columns.Select(c => c.OnCopyingCellClipboardContent(r)?.ToString()));
        Write(columns.Select(c => c.Header?.ToString()), rows, fileName);
    }

    public static void ToExportCsv(this DataTable table, string? fileName = null) =>
        Write(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName),
            table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v?.ToString())), fileName);

    /// <summary>One column a key; row i holds the i-th value of each list.</summary>
    public static void ToExportCsv(this Dictionary<string, List<string>> data, string? fileName = null) =>
        Write(data.Keys, Enumerable.Range(0, data.Values.Select(v => v.Count).DefaultIfEmpty().Max())
            .Select(i => data.Values.Select(v => i < v.Count ? v[i] : null)), fileName);

    public static void ToExportTxt(string[] lines)
    {
        if (PickFile("Texto (*.txt)|*.txt", "") is string path) File.WriteAllLines(path, lines);
    }

    public static void ToExportTxt(string? fileName, string content)
    {
        if (PickFile("Texto (*.txt)|*.txt", fileName ?? "") is string path) File.WriteAllText(path, content);
    }

    private static void Write(IEnumerable<string?> header, IEnumerable<IEnumerable<string?>> rows, string? fileName)
    {
        string? path = fileName is null ? PickFile("CSV (*.csv)|*.csv", "") : JaltaNix.Utilities.Routes.Report.FileView() + fileName + ".csv";
        if (path is null) return;
        File.WriteAllLines(path, rows.Prepend(header).Select(r => string.Join(",", r.Select(Quote))), Encoding.UTF8);
    }

    private static string Quote(string? value) =>
        value is null ? "" : value.IndexOfAny([',', '"', '\n', '\r']) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";

    private static string? PickFile(string filter, string fileName)
    {
        var dialog = new SaveFileDialog { Filter = filter, FileName = fileName };
        return dialog.ShowDialog() == true ? dialog.FileName : null;
    }
}
