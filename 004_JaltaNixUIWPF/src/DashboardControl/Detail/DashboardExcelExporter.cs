/*
 * Writes a DataTable to an .xlsx workbook at a path chosen in a save dialog, then opens it through
 * the shell. Export drives the flow: SafeFileName builds the suggested name, Save puts the title
 * and subtitle in rows 1–2 and the table from row 4 with formats by column type, and the file is
 * launched only after a successful save. I/O and access errors while saving become a warning,
 * while a failed launch only reports where the file was saved.
 */
using ClosedXML.Excel;
using Microsoft.Win32;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace JaltaNix.UI.WPF.DashboardControl.Detail;

/// <summary>Exportación a Excel (.xlsx) del detalle de un widget, respetando su filtro.</summary>
internal static class DashboardExcelExporter
{
    /// <summary>
    /// Row 3 stays blank between the subtitle and the table header, so data rows start at row 5.
    /// </summary>
    private const int HeaderRow = 4;

    public static void Export(Window owner, string title, string subtitle, DataTable table)
    {
        SaveFileDialog dialog = new()
        {
            Filter = "Archivos Excel (*.xlsx)|*.xlsx",
            FileName = $"{SafeFileName(title)}_{DateTime.Now:yyyyMMdd_HHmm}.xlsx"
        };
        // ShowDialog returns bool?, so both false and null (dialog dismissed) end the export
        // without writing anything.
        if (dialog.ShowDialog(owner) != true) return;

        try
        {
            Save(dialog.FileName, title, subtitle, table);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            MessageBox.Show(owner, "No se pudo guardar el archivo. Si está abierto en Excel, ciérralo e inténtalo de nuevo.\n\n" + ex.Message,
                "Exportar a Excel", MessageBoxButton.OK, MessageBoxImage.Warning);
            // Returning here keeps the shell from trying to open a file that was never written.
            return;
        }

        try
        {
            Process.Start(new ProcessStartInfo { FileName = dialog.FileName, UseShellExecute = true });
        }
        catch (Exception ex)
        {
            // El archivo se guardó bien; solo falla el abrirlo (no hay app asociada). No es un error de guardar.
            Debug.WriteLine($"[Dashboard] No se pudo abrir {dialog.FileName}: {ex.Message}");
            MessageBox.Show(owner, "El archivo se guardó en:\n" + dialog.FileName, "Exportar a Excel", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }

    private static void Save(string path, string title, string subtitle, DataTable table)
    {
        using XLWorkbook workbook = new();
        IXLWorksheet sheet = workbook.Worksheets.Add("Detalle");

        sheet.Cell(1, 1).Value = title;
        sheet.Cell(1, 1).Style.Font.Bold = true;
        sheet.Cell(1, 1).Style.Font.FontSize = 14;
        sheet.Cell(2, 1).Value = subtitle;
        sheet.Cell(2, 1).Style.Font.FontColor = XLColor.Gray;

        sheet.Cell(HeaderRow, 1).InsertTable(table, "Detalle", true);

        // Las columnas llegan tipadas del DataTable; se aplica el formato por tipo.
        for (int i = 0; i < table.Columns.Count; i++)
        {
            Type type = table.Columns[i].DataType;
            // With no rows the range would run from row 5 back to row 4, so formatting is skipped
            // on the first pass.
            if (table.Rows.Count == 0) break;
            // Example: with 3 rows and column index 1, the range covers rows 5 to 7 of column 2.
            IXLRange range = sheet.Range(HeaderRow + 1, i + 1, HeaderRow + table.Rows.Count, i + 1);

            if (type == typeof(DateTime)) range.Style.DateFormat.Format = "dd/MM/yyyy";
            else if (type == typeof(decimal)) range.Style.NumberFormat.Format = "#,##0.00";
        }

        // Widths are measured only over the header and data rows, so a long title in A1 does not
        // widen column A.
        sheet.Columns().AdjustToContents(HeaderRow, HeaderRow + table.Rows.Count);
        workbook.SaveAs(path);
    }

    private static string SafeFileName(string text)
    {
        string invalid = new(Path.GetInvalidFileNameChars());
        // Null becomes empty; invalid characters are dropped by splitting on them, then spaces
        // become underscores, e.g. "Ventas: Mayo?" gives "Ventas_Mayo".
        string name = string.Concat((text ?? string.Empty).Split(invalid.ToCharArray())).Trim().Replace(' ', '_');
        return name.Length == 0 ? "Detalle" : name;
    }
}
