/*
 * Builds a one-row DataTable describing a single vacation request for a report, with every column
 * holding text. In a new database context it finds the employee by SharedData.CiaCodigo and
 * EmpCod, then the department by the employee's DepCodigo. It also turns the request's
 * one-character status into a label. Text fields are trimmed and dates are rendered as
 * day/month/year.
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

public static class VacationRequestDetailReportData
{
    public static async Task<DataTable> BuildAsync(NomSolicitudVacacioneViewModel solicitud)
    {
        // The context lives until the method returns, so both queries complete before it is
        // disposed.
        using var dbContext = new JaltanixContext();

        var empleado = await dbContext.NomEmpleados
            .FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == solicitud.EmpCod);

        // The department is queried only when the employee exists. Otherwise the department and
        // employee columns stay null.
        var departamento = empleado != null
            ? (await dbContext.NomDepartamentos.FirstOrDefaultAsync(d => d.CiaCodigo == SharedData.CiaCodigo && d.DepCodigo == empleado.DepCodigo))?.DepNombre
            : null;

        // Status codes map to labels: 'P' gives Digitada, '*' gives Declinada, 'A' gives Aprobada
        // and 'R' gives Procesada. Any other code yields an empty string.
        var estado = solicitud.SolEstado == 'P' ? "Digitada"
            : solicitud.SolEstado == '*' ? "Declinada"
            : solicitud.SolEstado == 'A' ? "Aprobada"
            : solicitud.SolEstado == 'R' ? "Procesada"
            : "";

        var dataTable = new DataTable();
        dataTable.Columns.Add("IdSolicitud", typeof(string));
        dataTable.Columns.Add("EmpCod", typeof(string));
        dataTable.Columns.Add("EmpNom", typeof(string));
        dataTable.Columns.Add("EmpCargo", typeof(string));
        dataTable.Columns.Add("Departamento", typeof(string));
        dataTable.Columns.Add("Ano", typeof(string));
        dataTable.Columns.Add("FechaInicial", typeof(string));
        dataTable.Columns.Add("FechaFinal", typeof(string));
        dataTable.Columns.Add("Dias", typeof(string));
        dataTable.Columns.Add("Estado", typeof(string));
        dataTable.Columns.Add("Autorizado", typeof(string));
        dataTable.Columns.Add("Observacion", typeof(string));

        // Values follow the column order above. Dias uses plain ToString with no number format,
        // and SolObservacion is kept untrimmed.
        dataTable.Rows.Add(
            solicitud.SolVacaId.ToString(),
            solicitud.EmpCod?.Trim(),
            empleado?.EmpNom?.Trim(),
            empleado?.EmpCargo?.Trim(),
            departamento?.Trim(),
            solicitud.Ano?.Trim(),
            solicitud.FechaInicial.ToString("dd/MM/yyyy"),
            solicitud.FechaFinal.ToString("dd/MM/yyyy"),
            solicitud.Dias.ToString(),
            estado,
            solicitud.Autorizado?.Trim(),
            solicitud.SolObservacion
        );

        return dataTable;
    }
}
