using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.Data;

/// <summary>
/// The IR-4 listing's data (ListingIR4ReportViewModel, script 011_ir4.sql): the month's amounts by code, type and
/// column, each code's settings of the month, a company's expenses and interest, the employee a code belongs to,
/// and the listing's spreadsheet in the Report folder.
/// </summary>
public static class ListingIR4
{
    public class ConfiguracionNomina
    {
        public string EmpleadoId { get; set; } = "";
        public decimal PorcentajeIngreso { get; set; }
        public decimal MontoMulta { get; set; }
        public short Year { get; set; }
        public short Mes { get; set; }
    }

    public record EmpleadoIR4(string NombreCompleto, string IdentificacionOriginal);

    private class Monto
    {
        public string Codigo { get; set; } = "";
        public string Tipo { get; set; } = "";
        public string Columna { get; set; } = "";
        public decimal Total { get; set; }
    }

    private class GastoInteres
    {
        public decimal? Gastos { get; set; }
        public decimal? Intereses { get; set; }
    }

    private static readonly System.Reflection.PropertyInfo[] Columns = new[] { "A02", "A03", "A04", "A05", "A06", "A07", "A08", "A09", "A10", "B", "C", "DMA", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "X" }
        .Select(c => typeof(DataIR).GetProperty(c)!).ToArray();

    /// <summary>(code, type, column, amount) of the month, from nom.fn_total_ingresos_ir4.</summary>
    public static async Task<List<(string, string, string, decimal)>> ListingTotalIngFunc(short year, short month, int empresa)
    {
        using var db = new JaltanixContext();
        var rows = await db.Database.SqlQuery<Monto>($"SELECT codigo, tipo, columna, monto AS total FROM nom.fn_total_ingresos_ir4({year}, {month}, {empresa})").ToListAsync();
        return rows.Select(r => (r.Codigo.Trim(), r.Tipo, r.Columna.Trim(), r.Total)).ToList();
    }

    /// <summary>The code's settings of the month; with none, settings that name no employee.</summary>
    public static async Task<ConfiguracionNomina> GetConfiguracionesNominaAsync(string sucursal, string codigo, short year, short month)
    {
        using var db = new JaltanixContext();
        return (await db.Database.SqlQuery<ConfiguracionNomina>($"SELECT emp_cod AS empleado_id, porcentaje_ingreso, monto_multa, anio AS year, mes FROM nom.ir4_configuracion WHERE sucursal = {sucursal} AND codigo = {codigo} AND anio = {year} AND mes = {month}").ToListAsync())
            .FirstOrDefault() ?? new ConfiguracionNomina { Year = year, Mes = month };
    }

    /// <summary>The company's expenses and interest of the month; null when none is recorded.</summary>
    public static async Task<(decimal?, decimal?)> TotalGastosInter(short year, short month, int empresa)
    {
        using var db = new JaltanixContext();
        var total = (await db.Database.SqlQuery<GastoInteres>($"SELECT sum(gastos) AS gastos, sum(intereses) AS intereses FROM nom.ir4_gasto_interes WHERE empresa = {empresa} AND anio = {year} AND mes = {month}").ToListAsync()).First();
        return (total.Gastos, total.Intereses);
    }

    /// <summary>The company's employee with that code, or null.</summary>
    public static async Task<EmpleadoIR4?> GetEmpleadoIR4(string empCod)
    {
        using var db = new JaltanixContext();
        return await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == empCod)
            .Select(e => new EmpleadoIR4((e.EmpNombres.Trim() + " " + e.EmpApellidos.Trim()), e.EmpCed.Trim())).FirstOrDefaultAsync();
    }

    /// <summary>Writes the listing (name, identification and the amount columns) to "IR-4 year.xlsx" in the Report folder.</summary>
    public static Task<Result> GenerateExcelIR4(List<DataIR> rows, int year)
    {
        var path = JaltaNix.Utilities.Routes.Report.FileView() + $"IR-4 {year}.xlsx";
        try
        {
            using var document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook);
            var workbook = document.AddWorkbookPart();
            var sheet = workbook.AddNewPart<WorksheetPart>();
            var data = new SheetData(new Row(new[] { "Nombre", "Identificacion" }.Concat(Columns.Select(c => c.Name)).Select(c => new Cell { DataType = CellValues.String, CellValue = new CellValue(c) })));
            foreach (var item in rows)
                data.Append(new Row(new[] { item.Nombre, item.Cedula }.Select(t => new Cell { DataType = CellValues.String, CellValue = new CellValue(t ?? "") })
                    .Concat(Columns.Select(c => new Cell { CellValue = new CellValue((decimal)c.GetValue(item)!) }))));
            sheet.Worksheet = new Worksheet(data);
            workbook.Workbook = new Workbook(new Sheets(new Sheet { Id = workbook.GetIdOfPart(sheet), SheetId = 1, Name = $"IR-4 {year}" }));
            return Task.FromResult(new Result { Success = true, Message = $"Listado IR-4 generado en {path}", Data = path });
        }
        catch (Exception ex)
        {
            return Task.FromResult(new Result { Message = ex.Message });
        }
    }
}
