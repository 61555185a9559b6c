using ClosedXML.Excel;
using Microsoft.Win32;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>Excel export through ClosedXML.</summary>
public class FunctionExcel
{
    /// <summary>
    /// Saves the rows as an .xlsx the user names: one dictionary a row, the first row's keys
    /// (in order) are the headers.
    /// </summary>
#nullable disable annotations
    public async Task ToExcelResource(IEnumerable<IDictionary<string, object>> rows)
#nullable restore annotations
    {
        var list = rows.ToList();
        var dialog = new SaveFileDialog { Filter = "Excel (*.xlsx)|*.xlsx" };
        if (list.Count == 0 || dialog.ShowDialog() != true) return;
        await Task.Run(() =>
        {
            using var book = new XLWorkbook();
            var sheet = book.AddWorksheet("Datos");
            var headers = list[0].Keys.ToList();
            for (int c = 0; c < headers.Count; c++)
            {
                sheet.Cell(1, c + 1).Value = headers[c];
                for (int r = 0; r < list.Count; r++)
                    sheet.Cell(r + 2, c + 1).Value = XLCellValue.FromObject(list[r].TryGetValue(headers[c], out var value) ? value : null);
            }
            sheet.Row(1).Style.Font.Bold = true;
            book.SaveAs(dialog.FileName);
        });
    }
}
