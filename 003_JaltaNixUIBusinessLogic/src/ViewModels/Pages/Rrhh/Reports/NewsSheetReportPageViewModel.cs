/*
 * View model for the monthly news sheet page, which produces a list of fixed-width text lines in
 * Registros. MonthToList, SelectedTiposNomina and ExcluirEmpleado act as filters and should be set
 * before LoadData is called. LoadData shows the progress bar, awaits GetData and then hides it.
 * The payroll types offered for selection are read from the database as soon as the view model is
 * built.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class NewsSheetReportPageViewModel : ObservableObject
{
    [ObservableProperty]
    public bool showProgressBar = false;

    [ObservableProperty]
    public bool excluirEmpleado = false;

    [ObservableProperty]
    public double progressPercentage;

    [ObservableProperty]
    public List<NomEmpleadoViewModel> listEmpleado;

    [ObservableProperty]
    public List<String> registros = [];

    /// <summary>
    /// Runs a query when the view model is constructed. Company codes are compared after trimming
    /// both sides.
    /// </summary>
    [ObservableProperty]
    public List<TiposNomina> tipoNominaViewList = new JaltanixContext().TiposNominas.Where(x=>x.CiaCodigo.Trim()==SharedData.CiaCodigo.Trim()).ToList();

    /// <summary>
    /// 0 means every payroll type, because GetData skips the TipoNominaId filter for it.
    /// </summary>
    [ObservableProperty]
    public int selectedTiposNomina;

    [ObservableProperty]
    public DateTime monthToList;

    public async Task LoadData()
    {
        ShowProgressBar = true;

        await GetData();

        ShowProgressBar = false;

    }

    // The month's news (novedades) sheet as fixed-width lines: a header (E, RNC, MMyyyy), one
    // line per hire (IN), exit (SA), vacation (VC) and medical leave (LM) of the company's
    // employees of that payroll type that falls in the month (D, kind, cédula, name, from, to,
    // salary) and a summary (S, lines). ExcluirEmpleado leaves out inactive employees.
    private async Task GetData()
    {
        using var db = new JaltanixContext();
        // The first and last day of the chosen month. For March 2024, desde is 01/03/2024 and
        // hasta is 31/03/2024; for February 2024, hasta is 29/02/2024.
        var desde = new DateOnly(MonthToList.Year, MonthToList.Month, 1);
        var hasta = desde.AddMonths(1).AddDays(-1);
        // empleados stays an unexecuted query. Each later use sends its own query, and inside the
        // vacation and leave filters it becomes a subquery.
        var empleados = db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo
            && (SelectedTiposNomina == 0 || e.TipoNominaId == SelectedTiposNomina) && (!ExcluirEmpleado || e.EmpAct == 'A'));
        // Vacations and leaves are chosen only by a start date inside the month, so their end date
        // may fall in a later month. The four lists are merged and sorted by employee code, then
        // by start date.
        var novedades = (await empleados.Where(e => e.EmpFechai >= desde && e.EmpFechai <= hasta)
                .Select(e => new { Tipo = "IN", e.EmpCod, Desde = e.EmpFechai, Hasta = (DateOnly?)null }).ToListAsync())
            .Concat(await empleados.Where(e => e.EmpFechas >= desde && e.EmpFechas <= hasta)
                .Select(e => new { Tipo = "SA", e.EmpCod, Desde = e.EmpFechas!.Value, Hasta = (DateOnly?)null }).ToListAsync())
            .Concat(await db.NomVacaciones.Where(v => empleados.Any(e => e.EmpCod == v.EmpCod) && v.CiaCodigo == SharedData.CiaCodigo
                    && v.VacFsalida >= desde && v.VacFsalida <= hasta)
                .Select(v => new { Tipo = "VC", EmpCod = v.EmpCod!, Desde = v.VacFsalida, Hasta = (DateOnly?)v.VacFretorno }).ToListAsync())
            .Concat(await db.NomLicenciasMedicas.Where(l => empleados.Any(e => e.EmpCod == l.EmpCod) && l.CiaCodigo == SharedData.CiaCodigo
                    && l.LicFechaInicial >= desde && l.LicFechaInicial <= hasta)
                .Select(l => new { Tipo = "LM", EmpCod = l.EmpCod!, Desde = l.LicFechaInicial, Hasta = (DateOnly?)l.LicFechaFinal }).ToListAsync())
            .OrderBy(n => n.EmpCod).ThenBy(n => n.Desde).ToList();
        // Maps each employee code to cédula, name and salary for the detail lines. Every novedad
        // comes from an employee in empleados, so the lookup finds a match.
        var datos = await empleados.ToDictionaryAsync(e => e.EmpCod, e => new { e.EmpCed, e.EmpNom, e.EmpSue });

        // Padding adds spaces to reach the width but never cuts longer values. The date for
        // "hasta" is right-aligned in 8 and blank for IN and SA. Salary is right-aligned in 16
        // with two decimals. The summary counts only the detail lines, so 12 novedades give
        // "S000012".
        Registros = [$"ENV{SharedData.RNC.Trim(),-11}{MonthToList:MMyyyy}",
            .. novedades.Select(n => (n, e: datos[n.EmpCod])).Select(x =>
                $"D{x.n.Tipo}{x.e.EmpCed.Replace("-", "").Trim(),-11}{x.e.EmpNom?.Trim(),-50}{x.n.Desde:ddMMyyyy}{x.n.Hasta?.ToString("ddMMyyyy") ?? "",8}{x.e.EmpSue,16:0.00}"),
            $"S{novedades.Count:000000}"];
    }
}
