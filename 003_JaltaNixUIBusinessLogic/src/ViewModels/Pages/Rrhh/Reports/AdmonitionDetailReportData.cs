/*
 * Builds a one-row DataTable of string columns for an admonition report, using the same approach
 * as the absence builder. The employee, the department, the admonition type name and the notified
 * employee's name are each resolved through their own query on a context that is disposed when the
 * method returns. Lookups that find nothing leave their column null.
 */
using System.Data;
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class AdmonitionDetailReportData
{
    public static async Task<DataTable> BuildAsync(NomEmpAmonestacioneViewModel amonestacion)
    {
        using var dbContext = new JaltanixContext();

        // Unlike the absence builder, this always queries the employee rather than reusing a
        // navigation, and it scopes the query to the current company.
        var empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == amonestacion.EmpCod);
        var departamento = empleado is null
            ? null
            : (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre;
        // The navigation is used when it is loaded, and otherwise the type is fetched by id
        // without a company filter.
        var tipoAmonestacion = amonestacion.IdTipoAmonestacionNavigation?.TipoAmoNombre
            ?? (await dbContext.NomTipoAmonestacions.FirstOrDefaultAsync(t => t.IdTipoAmonestacion == amonestacion.IdTipoAmonestacion))?.TipoAmoNombre;
        // AmoNotificada is an employee code, and a blank value skips the lookup.
        var notificadoNombre = string.IsNullOrWhiteSpace(amonestacion.AmoNotificada)
            ? null
            : (await dbContext.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == amonestacion.AmoNotificada))?.EmpNom;

        var dataTable = new DataTable();
        dataTable.Columns.Add("IdAmonestacion", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("TipoAmonestacion", typeof(string));
        dataTable.Columns.Add("AmoFecha", typeof(string));
        dataTable.Columns.Add("AmoNotificada", typeof(string));
        dataTable.Columns.Add("AmoNotificadaNom", typeof(string));
        dataTable.Columns.Add("AmoNota", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));

        // The values must match the column order above, which places AmoNotificadaNom before
        // AmoNota; this differs from the layout of the absence table.
        dataTable.Rows.Add(
            amonestacion.IdAmonestacion.ToString(),
            amonestacion.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            tipoAmonestacion?.Trim(),
            amonestacion.AmoFecha.ToString("dd/MM/yyyy"),
            amonestacion.AmoNotificada?.Trim(),
            notificadoNombre?.Trim(),
            amonestacion.AmoNota,
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim());

        return dataTable;
    }
}
