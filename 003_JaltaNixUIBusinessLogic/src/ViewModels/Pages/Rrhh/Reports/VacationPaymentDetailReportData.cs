/*
 * Builds a one-row DataTable with the details of one vacation payment for a report, with every
 * column holding text. In a new database context it looks up the employee by SharedData.CiaCodigo
 * and EmpCod, then the department by the employee's DepCodigo. All other values come from the view
 * model. Amounts become two-decimal strings, and optional dates become null when missing.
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

public static class VacationPaymentDetailReportData
{
    public static async Task<DataTable> BuildAsync(NomVacacioneViewModel vacacion)
    {
        // The context is disposed on return, so both lookups must be awaited before the method
        // ends.
        using var dbContext = new JaltanixContext();

        var empleado = await dbContext.NomEmpleados
            .FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == vacacion.EmpCod);

        // This lookup is skipped when no employee matches, which leaves Departamento, EmpNom and
        // EmpCargo null.
        var departamento = empleado != null
            ? (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre
            : null;

        // Columns are strings, so numbers and dates arrive already formatted as text.
        var dataTable = new DataTable();
        dataTable.Columns.Add("IdVacaciones", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("Ano", typeof(string));
        dataTable.Columns.Add("FechaInicio", typeof(string));
        dataTable.Columns.Add("FechaFin", typeof(string));
        dataTable.Columns.Add("Dias", typeof(string));
        dataTable.Columns.Add("FechaPago", typeof(string));
        dataTable.Columns.Add("SalarioDiario", typeof(string));
        dataTable.Columns.Add("ImporteVacaciones", typeof(string));
        dataTable.Columns.Add("DescuentoAfp", typeof(string));
        dataTable.Columns.Add("DescuentoSfs", typeof(string));
        dataTable.Columns.Add("RetencionPercapita", typeof(string));
        dataTable.Columns.Add("RetencionIsr", typeof(string));
        dataTable.Columns.Add("NetoAPagar", typeof(string));
        dataTable.Columns.Add("TrabajaVacaciones", typeof(string));

        // Arguments are positional and must keep the column order above. N2 uses the current
        // culture and two decimals, so 1234.5 becomes "1,234.50" under en-US. DescAfp and DescSfs
        // fall back to 0, so a null deduction prints "0.00" rather than an empty value. EmpVac 'S'
        // gives "Sí", and any other value gives "No".
        dataTable.Rows.Add(
            vacacion.IdVacaciones.ToString(),
            vacacion.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            vacacion.Ano?.Trim(),
            vacacion.FecDesde?.ToString("dd/MM/yyyy"),
            vacacion.FecHasta?.ToString("dd/MM/yyyy"),
            $"{vacacion.Dias:N2}",
            vacacion.FecPago?.ToString("dd/MM/yyyy"),
            $"{vacacion.SDiario:N2}",
            $"{vacacion.Monto:N2}",
            $"{(vacacion.DescAfp ?? 0):N2}",
            $"{(vacacion.DescSfs ?? 0):N2}",
            $"{vacacion.RetencionPercapita:N2}",
            $"{vacacion.RetencionIsr:N2}",
            $"{vacacion.Total:N2}",
            vacacion.EmpVac == 'S' ? "Sí" : "No"
        );

        return dataTable;
    }
}
