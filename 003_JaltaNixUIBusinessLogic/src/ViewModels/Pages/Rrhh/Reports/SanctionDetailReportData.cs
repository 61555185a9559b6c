/*
 * Builds a one-row DataTable that describes a single sanction as report data, with every column
 * holding text. In its own database context it finds the employee by SharedData.CiaCodigo and the
 * sanction's EmpCod, then that employee's department, and resolves the sanction type name. Text
 * fields are trimmed and dates are written as day/month/year.
 */
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using System.Data;
using System;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public static class SanctionDetailReportData
{
    public static async Task<DataTable> BuildAsync(NomEmpSancioneViewModel sancion)
    {
        // The context is disposed when BuildAsync returns, so every query has to be awaited before
        // that point.
        using var dbContext = new JaltanixContext();

        var empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(e =>
            e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == sancion.EmpCod
        );

        // The department query runs only when an employee was found. Otherwise Departamento stays
        // null, and so do EmpNom and EmpCargo.
        var departamento = empleado != null
            ? (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d =>
                d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo
            ))?.DepNombre
            : null;

        // Because ?? evaluates its right side only when the left is null, the type table is
        // queried only when the navigation property is not loaded.
        var tipoSancion = sancion.IdTipoSancionNavigation?.TipoSanNombre
            ?? (await dbContext.NomTipoSanciones.FirstOrDefaultAsync(t =>
               t.IdTipoSancion == sancion.IdTipoSancion
            ))?.TipoSanNombre;

        // Every column is typed string, so dates and ids are formatted before they are added.
        var dataTable = new DataTable();
        dataTable.Columns.Add("IdSancion", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("TipoSancion", typeof(string));
        dataTable.Columns.Add("SanFechai", typeof(string));
        dataTable.Columns.Add("SanFechaf", typeof(string));
        dataTable.Columns.Add("SanNotificada", typeof(string));
        dataTable.Columns.Add("SanNota", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));

        // Values are positional and must follow the column order declared above. The dates are
        // formatted directly with no null check, and SanNota is stored untrimmed.
        dataTable.Rows.Add(
                sancion.IdSancion.ToString(),
                sancion.EmpCod?.Trim(),
                empleado?.EmpNom?.Trim(),
                tipoSancion?.Trim(),
                sancion.SanFechai.ToString("dd/MM/yyyy"),
                sancion.SanFechaf.ToString("dd/MM/yyyy"),
                sancion.SanNotificada?.Trim(),
                sancion.SanNota,
                empleado?.EmpCargo?.Trim(),
                departamento?.Trim()
            );

        return dataTable;
    }
}
