/*
 * Builds a one-row DataTable describing a single employee recognition for a report. It looks up,
 * within the current company, the employee, the employee's department and the description of the
 * recognition reason. It then writes those values with the recognition's date (dd/MM/yyyy) and
 * note as strings. A lookup that finds nothing leaves its column null.
 */
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using System.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class RecognitionDetailReportData
{
    public static async Task<DataTable> BuildAsync(ReconocimientoViewModel reconocimiento)
    {
        using JaltanixContext dbContext = new();

        JaltaNix.Data.Models.NomEmpleado? empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(e =>
            e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == reconocimiento.EmpCod);

        // The department query runs only when the employee exists, since it needs the employee's
        // DepCodigo.
        string? departamento = empleado is null
            ? null
            : (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre;

        // The reason's description is read from the loaded navigation when present. Otherwise it
        // is read from Motivos by IdMotivo.
        string? tipoReconocimiento = reconocimiento.IdMotivoNavigation?.Descripcion
            ?? (await dbContext.Motivos.FirstOrDefaultAsync(m => m.Id == reconocimiento.IdMotivo))?.Descripcion;

        DataTable dataTable = new();
        dataTable.Columns.Add("IdReconocimiento", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("TipoReconocimiento", typeof(string));
        dataTable.Columns.Add("Fecha", typeof(string));
        dataTable.Columns.Add("Nota", typeof(string));

        // Values fill columns by position. Nota is passed untrimmed, while the other text values
        // are trimmed.
        dataTable.Rows.Add(
            reconocimiento.Id.ToString(),
            reconocimiento.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            tipoReconocimiento?.Trim(),
            reconocimiento.Fecha.ToString("dd/MM/yyyy"),
            reconocimiento.Nota);

        return dataTable;
    }
}
