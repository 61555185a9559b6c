/*
 * Builds a one-row DataTable describing a single employee permission for a report. It looks up,
 * within the current company, the employee and the employee's department, and finds the permission
 * type name. It then writes each field as a string, showing whether the permission counts against
 * vacation and for which year. Lookups that find nothing leave their column null.
 */
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using System.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class PermissionDetailReportData
{
    /// <summary>
    /// Uses its own context, which is disposed when the method returns.
    /// </summary>
    public static async Task<DataTable> BuildAsync(NomEmppermisoViewModel permiso)
    {
        using JaltanixContext dbContext = new();

        JaltaNix.Data.Models.NomEmpleado? empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(e =>
            e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == permiso.EmpCod);

        string? departamento = empleado is null
            ? null
            : (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre;

        // The loaded navigation's name is used first. The type table is queried only when that
        // name is missing.
        string? tipoPermiso = permiso.IdTipopermisoNavigation?.TipopNombre
            ?? (await dbContext.NomTippermisos.FirstOrDefaultAsync(t => t.IdTipopermiso == permiso.IdTipopermiso))?.TipopNombre;

        // The value is converted to text before comparing, so "S", "s" or "S" with surrounding
        // spaces all count as discounting vacation.
        bool descuentaVacaciones = permiso.PermVacaciones.ToString().Trim().Equals("S", StringComparison.OrdinalIgnoreCase);

        // All columns are strings, and Rows.Add fills them by position, so this order must match
        // the values below.
        DataTable dataTable = new();
        dataTable.Columns.Add("IdPermiso", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("TipoPermiso", typeof(string));
        dataTable.Columns.Add("PermFechai", typeof(string));
        dataTable.Columns.Add("PermFechaf", typeof(string));
        dataTable.Columns.Add("PermHorai", typeof(string));
        dataTable.Columns.Add("PermHoraf", typeof(string));
        dataTable.Columns.Add("DiaPermisos", typeof(string));
        dataTable.Columns.Add("Tiempo", typeof(string));
        dataTable.Columns.Add("DescuentaVacaciones", typeof(string));
        dataTable.Columns.Add("AnoVacaciones", typeof(string));
        dataTable.Columns.Add("PermAutoriza", typeof(string));
        dataTable.Columns.Add("PermNota", typeof(string));

        // AnoVacaciones is filled only when vacation is discounted and PerVacano is above 0. For
        // example, "S" with 2023 gives "2023", while "N" or a year of 0 gives an empty string.
        dataTable.Rows.Add(
            permiso.IdPermiso.ToString(),
            permiso.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            tipoPermiso?.Trim(),
            permiso.PermFechai.ToString("dd/MM/yyyy"),
            permiso.PermFechaf.ToString("dd/MM/yyyy"),
            permiso.PermHorai?.Trim(),
            permiso.PermHoraf?.Trim(),
            permiso.DiaPermisos.ToString(),
            permiso.PermTiempohora?.Trim(),
            descuentaVacaciones ? "Sí" : "No",
            descuentaVacaciones && permiso.PerVacano > 0 ? permiso.PerVacano.ToString() : string.Empty,
            permiso.PermAutoriza?.Trim(),
            permiso.PermNota);

        return dataTable;
    }
}
