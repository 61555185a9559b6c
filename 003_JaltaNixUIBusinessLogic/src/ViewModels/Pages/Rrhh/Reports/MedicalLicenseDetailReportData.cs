/*
 * Builds a one-row DataTable describing a single medical leave for a report. It looks up, within
 * the current company (SharedData.CiaCodigo), the employee, the employee's department, the leave
 * type name, the authorizing employee's name and the number of attachments, then writes every
 * field as a preformatted string. A lookup that finds nothing leaves its column null instead of
 * failing.
 */
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using System.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class MedicalLicenseDetailReportData
{
    /// <summary>
    /// Opens its own context and disposes it when the method returns, so callers pass only the
    /// leave view model.
    /// </summary>
    public static async Task<DataTable> BuildAsync(NomLicenciasMedicaViewModel licencia)
    {
        using JaltanixContext dbContext = new();

        JaltaNix.Data.Models.NomEmpleado? empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(e =>
            e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == licencia.EmpCod);

        // The department query runs only when the employee was found, because it needs the
        // employee's DepCodigo.
        string? departamento = empleado is null
            ? null
            : (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre;

        // A loaded navigation property is used first; the database is queried for the type name
        // only when that navigation is null or has no name.
        string? tipoLicencia = licencia.IdTipoLicenciaNavigation?.TipoLicNombre
            ?? (await dbContext.NomTiposLicenciasMedicas.FirstOrDefaultAsync(t => t.IdTipoLicencia == licencia.IdTipoLicencia))?.TipoLicNombre;

        // A blank or whitespace-only authorizer code skips the query and leaves LicAutorizadaNom
        // null.
        string? autorizadaNombre = string.IsNullOrWhiteSpace(licencia.LicAutorizada)
            ? null
            : (await dbContext.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == licencia.LicAutorizada))?.EmpNom;

        var cantidadAnexos = await dbContext.NomLicenciasMedicasAnexos.CountAsync(a => a.IdLicencia == licencia.IdLicencia);

        // Every column is a string, so dates and numbers are formatted here. Rows.Add fills
        // columns by position, so any column added or reordered must also move its value below.
        DataTable dataTable = new();
        dataTable.Columns.Add("IdLicencia", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("TipoLicencia", typeof(string));
        dataTable.Columns.Add("LicFechaInicial", typeof(string));
        dataTable.Columns.Add("LicFechaFinal", typeof(string));
        dataTable.Columns.Add("LicDias", typeof(string));
        dataTable.Columns.Add("EsHospitalaria", typeof(string));
        dataTable.Columns.Add("LicMedico", typeof(string));
        dataTable.Columns.Add("LicReferencia", typeof(string));
        dataTable.Columns.Add("LicAutorizada", typeof(string));
        dataTable.Columns.Add("LicAutorizadaNom", typeof(string));
        dataTable.Columns.Add("LicNota", typeof(string));
        dataTable.Columns.Add("CantidadAnexos", typeof(string));

        // LicDias "0.##" drops trailing zeros: 3 gives "3", 2.5 gives "2.5". LicNota is the only
        // text value passed untrimmed.
        dataTable.Rows.Add(
            licencia.IdLicencia.ToString(),
            licencia.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            tipoLicencia?.Trim(),
            licencia.LicFechaInicial.ToString("dd/MM/yyyy"),
            licencia.LicFechaFinal.ToString("dd/MM/yyyy"),
            licencia.LicDias.ToString("0.##"),
            licencia.EsHospitalaria ? "Sí" : "No",
            licencia.LicMedico?.Trim(),
            licencia.LicReferencia?.Trim(),
            licencia.LicAutorizada?.Trim(),
            autorizadaNombre?.Trim(),
            licencia.LicNota,
            cantidadAnexos.ToString());

        return dataTable;
    }
}
