/*
 * Builds a one-row DataTable of string columns that describes one absence, ready to hand to a
 * report. It first resolves the related names: the employee, the employee's department, the
 * absence type and the employee who was notified. Each of these comes from the view model when it
 * is already there, or else from one database query on a short-lived context. The employee and
 * department lookups are scoped to SharedData.CiaCodigo, and a lookup that finds nothing leaves
 * its column null instead of throwing.
 */
using System.Data;
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class AbsenceDetailReportData
{
    public static async Task<DataTable> BuildAsync(NomEmpAusenciaViewModel ausencia)
    {
        using var dbContext = new JaltanixContext();

        // The query runs only when the view model has no NomEmpleado attached, and it matches both
        // the company code and the employee code.
        var empleado = ausencia.NomEmpleado ?? await dbContext.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == ausencia.EmpCod);
        // The department query needs the employee's DepCodigo, so it is skipped when no employee
        // was found; a missing department row also yields null.
        var departamento = empleado is null
            ? null
            : (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre;
        // The type name is taken from the navigation when it is loaded, and otherwise looked up by
        // id with no company filter.
        var tipoAusencia = ausencia.IdTipoAusenciaNavigation?.TipoAusNombre
            ?? (await dbContext.NomTipoAusencias.FirstOrDefaultAsync(t => t.IdTipoAusencia == ausencia.IdTipoAusencia))?.TipoAusNombre;
        // AusNotificada holds an employee code, and a blank or whitespace value skips the query
        // entirely.
        var notificadoNombre = string.IsNullOrWhiteSpace(ausencia.AusNotificada)
            ? null
            : (await dbContext.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == ausencia.AusNotificada))?.EmpNom;

        var dataTable = new DataTable();
        dataTable.Columns.Add("IdAusencia", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("TipoAusencia", typeof(string));
        dataTable.Columns.Add("AusFecha", typeof(string));
        dataTable.Columns.Add("AusFechaf", typeof(string));
        dataTable.Columns.Add("ConfiguracionDias", typeof(string));
        dataTable.Columns.Add("AusNotificada", typeof(string));
        dataTable.Columns.Add("AusNota", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("AusNotificadaNom", typeof(string));

        // Values are positional and must follow the order the columns were added; because every
        // column is a string, a reordering goes into the wrong column without any error.
        // ConfiguracionDias 1 maps to "Medio día", and every other value, including 0, maps to
        // "Día completo".
        dataTable.Rows.Add(
            ausencia.IdAusencia.ToString(),
            ausencia.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            tipoAusencia?.Trim(),
            ausencia.AusFecha.ToString("dd/MM/yyyy"),
            ausencia.AusFechaf.ToString("dd/MM/yyyy"),
            ausencia.ConfiguracionDias switch
            {
                1 => "Medio día",
                _ => "Día completo"
            },
            ausencia.AusNotificada?.Trim(),
            ausencia.AusNota,
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            notificadoNombre?.Trim());

        return dataTable;
    }
}
