/*
 * Turns the punches of a date range into per-day hour figures and can store them as hours awaiting
 * a payroll. Calculate asks AttendanceCalculator for the days, keeps those of employees that pass
 * the center and employee filters, and builds the private hours list. LoadData shows that list per
 * day and LoadGroupData per employee; grouping only changes what is shown. Save writes whatever
 * the last Calculate produced. LoadOtherData supplies the employee and center lists.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Hours worked (HoursWorkedReportPage): the days AttendanceCalculator makes of the punches, split into
/// normal hours (up to the schedule), overtime (past it), holiday hours, night hours (those inside the
/// company's night window) and late arrivals; Save
/// stores them as hours awaiting their payroll (NominaId 0) for ConfirmHoursWorkedViewPage.
/// </summary>
public partial class HoursWorkedReportPageViewModel : ObservableObject
{
    [ObservableProperty] private DateTime startDate;
    [ObservableProperty] private DateTime endDate;
    [ObservableProperty] private string empCod = string.Empty;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private string centroCod = string.Empty;
    [ObservableProperty] private string? centroDes;
    [ObservableProperty] private bool filtrar;
    [ObservableProperty] private bool isLoading;
    [ObservableProperty] private bool conRegistro = true;
    [ObservableProperty] private bool sinRegistro;
    [ObservableProperty] private object? horarioSeleccionado;
    [ObservableProperty] private object? tipoRegistroSeleccionado;
    [ObservableProperty] private object? vistaSeleccionada;
    [ObservableProperty] private List<NomEmpleado> listNomEmpleado = [];
    [ObservableProperty] private List<Cntrecen> listCntrecen = [];
    [ObservableProperty] private List<NomPonchViewModel> listNomPonch = [];
    [ObservableProperty] private string? totalHorasNormales;
    [ObservableProperty] private string? totalHorasExtras;
    [ObservableProperty] private string? totalHorasDobles;
    [ObservableProperty] private string? totalHorasNocturnas;
    [ObservableProperty] private string? totalHorasFestivas;
    [ObservableProperty] private string? totalHorasTardanzas;
    [ObservableProperty] private string? totalHoras;

    /// <summary>
    /// One row per employee and day; Esperadas and Registradas hold expected and worked hours as
    /// text. Employees with no punches get a single zero row dated StartDate with empty texts.
    /// </summary>
    private record Hours(string EmpCod, string? EmpNom, DateOnly Fecha, decimal Normales, decimal Extras, decimal Festivas, decimal Tardanzas, decimal Nocturnas, string Esperadas, string Registradas);

    private List<Hours> hours = [];

    public async Task LoadOtherData()
    {
        using var context = new JaltanixContext();
        ListNomEmpleado = await context.NomEmpleados.AsNoTracking().Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        ListCntrecen = await context.Cntrecens.AsNoTracking().Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
    }

    public async Task LoadData()
    {
        await Calculate();
        Show(hours);
    }

    /// <summary>
    /// One row an employee with the hours of the whole range.
    /// </summary>
    public async Task LoadGroupData()
    {
        await Calculate();
        // Each employee's days are summed into the first day's row, which keeps that row's name
        // and date; the expected and worked texts are cleared.
        Show(hours.GroupBy(h => h.EmpCod).Select(g => g.First() with
        {
            Normales = g.Sum(h => h.Normales), Extras = g.Sum(h => h.Extras), Festivas = g.Sum(h => h.Festivas), Tardanzas = g.Sum(h => h.Tardanzas), Nocturnas = g.Sum(h => h.Nocturnas),
            Esperadas = string.Empty, Registradas = string.Empty,
        }).ToList());
    }

    private async Task Calculate()
    {
        IsLoading = true;
        using var context = new JaltanixContext();
        // An empty CentroCod or EmpCod means that filter is not applied.
        var employees = await context.NomEmpleados.Where(x => x.CiaCodigo == SharedData.CiaCodigo && (CentroCod == "" || x.Numcen == CentroCod)
            && (EmpCod == "" || x.EmpCod == EmpCod)).Select(x => new { x.EmpCod, x.EmpNom }).ToListAsync();
        // Days of employees outside the filtered list are dropped, so the center filter takes
        // effect even though the calculator receives only the employee code.
        var days = (await AttendanceCalculator.CalculateAsync(context, SharedData.CiaCodigo, DateOnly.FromDateTime(StartDate), DateOnly.FromDateTime(EndDate), EmpCod))
            .Where(d => employees.Any(e => e.EmpCod == d.EmpCod)).ToList();
        // "Con ponche" (ConRegistro) shows the days punched, "Sin ponche" (SinRegistro) the employees with no punch, anything else both.
        hours = [.. SinRegistro ? [] : days.Select(d =>
            {
                // Worked and expected time are each rounded to two decimals before overtime is
                // taken as the excess. On a holiday, all worked time goes to Festivas, with no
                // normal or overtime hours. Example: 9.5 worked against 8 expected gives 8 normal
                // and 1.5 extra; on a holiday the same day gives 9.5 festive.
                decimal worked = Round(d.Worked), extras = d.IsHoliday ? 0 : Math.Max(0, worked - Round(d.Expected));
                // Lateness is minutes divided by 60, rounded to two places: 25 minutes gives 0.42.
                // Night hours are reported separately and are not subtracted from normal hours.
                return new Hours(d.EmpCod, d.EmpNom, d.Date, d.IsHoliday ? 0 : worked - extras, extras, d.IsHoliday ? worked : 0,
                    Math.Round(d.LateMinutes / 60m, 2), Round(d.Night), Text(Round(d.Expected)), Text(worked));
            }),
            .. ConRegistro ? [] : employees.Where(e => days.All(d => d.EmpCod != e.EmpCod)).Select(e => new Hours(e.EmpCod, e.EmpNom, DateOnly.FromDateTime(StartDate), 0, 0, 0, 0, 0, "", ""))];
        IsLoading = false;
    }

    private void Show(List<Hours> rows)
    {
        // Double hours are always shown as zero because none are computed here. TotalHoras adds
        // normal, extra and festive hours, but not lateness or night hours.
        ListNomPonch = rows.Select(h => new NomPonchViewModel
        {
            CiaCodigo = SharedData.CiaCodigo, EmpCod = h.EmpCod, EmpNom = h.EmpNom, PonFecha = h.Fecha, Esperadas = h.Esperadas, Registradas = h.Registradas,
            HorasNormales = Text(h.Normales), HorasExtras = Text(h.Extras), HorasDobles = Text(0), HorasNocturnas = Text(h.Nocturnas),
            HorasFestivas = Text(h.Festivas), HorasTardanzas = Text(h.Tardanzas),
        }).ToList();
        (TotalHorasNormales, TotalHorasExtras, TotalHorasFestivas, TotalHorasTardanzas, TotalHorasDobles, TotalHorasNocturnas) =
            (Text(rows.Sum(h => h.Normales)), Text(rows.Sum(h => h.Extras)), Text(rows.Sum(h => h.Festivas)), Text(rows.Sum(h => h.Tardanzas)), Text(0), Text(rows.Sum(h => h.Nocturnas)));
        TotalHoras = Text(rows.Sum(h => h.Normales + h.Extras + h.Festivas));
    }

    /// <summary>
    /// Stores the days last loaded (detailed) as hours awaiting a payroll, replacing those already
    /// waiting for the same employees and dates.
    /// </summary>
    public async Task<bool> Save()
    {
        // Only days with normal, extra or festive hours are stored, so a day with only night or
        // late time is skipped. With no such days, false is returned before any database work.
        var days = hours.Where(h => h.Normales + h.Extras + h.Festivas > 0).ToList();
        if (days.Count == 0) return false;
        using var context = new JaltanixContext();
        // A waiting row is replaced only when its employee and date are among the days being
        // stored; waiting rows of other days are kept.
        bool Waiting(string? emp, DateOnly fecha) => days.Any(d => d.EmpCod == emp && d.Fecha == fecha);
        var cia = SharedData.CiaCodigo;
        // Each table's waiting rows for the company are loaded and then filtered in memory by
        // Waiting.
        var normales = (await context.NomHorasNormales.Where(x => x.CiaCodigo == cia && x.NominaId == 0).ToListAsync()).Where(x => Waiting(x.EmpCod, x.Fecha)).ToList();
        var extras = (await context.NomHorasExtras.Where(x => x.CiaCodigo == cia && x.NominaId == 0).ToListAsync()).Where(x => Waiting(x.EmpCod, x.Fecha)).ToList();
        var festivas = (await context.NomHorasFeriadas.Where(x => x.CiaCodigo == cia && x.NominaId == 0).ToListAsync()).Where(x => Waiting(x.EmpCod, x.Fecha)).ToList();
        var nocturnas = (await context.NomHorasNocturnas.Where(x => x.CiaCodigo == cia && x.NominaId == 0).ToListAsync()).Where(x => Waiting(x.EmpCod, x.Fecha)).ToList();
        // Deletes run before inserts, and && stops at the first failure, so later steps do not
        // run. Double hours are never touched, and only normal hours get FechaHoraRegistro.
        return (normales.Count == 0 || await new GenericService<NomHorasNormale>().DeleteRangeAsync(normales))
            && (extras.Count == 0 || await new GenericService<NomHorasExtra>().DeleteRangeAsync(extras))
            && (festivas.Count == 0 || await new GenericService<NomHorasFeriada>().DeleteRangeAsync(festivas))
            && (nocturnas.Count == 0 || await new GenericService<NomHorasNocturna>().DeleteRangeAsync(nocturnas))
            && await new GenericService<NomHorasNormale>().AddRangeAsync(days.Where(d => d.Normales > 0).Select(d => new NomHorasNormale
                { CiaCodigo = cia, EmpCod = d.EmpCod, Fecha = d.Fecha, CantHoras = d.Normales, HorasOriginales = d.Normales, RegistroManual = false, FechaHoraRegistro = DateTime.Now }).ToList())
            && await new GenericService<NomHorasExtra>().AddRangeAsync(days.Where(d => d.Extras > 0).Select(d => new NomHorasExtra
                { CiaCodigo = cia, EmpCod = d.EmpCod, Fecha = d.Fecha, CantHoras = d.Extras, HorasOriginales = d.Extras, RegistroManual = false }).ToList())
            && await new GenericService<NomHorasFeriada>().AddRangeAsync(days.Where(d => d.Festivas > 0).Select(d => new NomHorasFeriada
                { CiaCodigo = cia, EmpCod = d.EmpCod, Fecha = d.Fecha, CantHoras = d.Festivas, HorasOriginales = d.Festivas, RegistroManual = false }).ToList())
            && await new GenericService<NomHorasNocturna>().AddRangeAsync(days.Where(d => d.Nocturnas > 0).Select(d => new NomHorasNocturna
                { CiaCodigo = cia, EmpCod = d.EmpCod, Fecha = d.Fecha, CantHoras = d.Nocturnas, HorasOriginales = d.Nocturnas, RegistroManual = false }).ToList());
    }

    /// <summary>
    /// TimeSpan to hours with two decimals: 7 h 20 min is 7.3333 hours and gives 7.33.
    /// </summary>
    private static decimal Round(TimeSpan span) => Math.Round((decimal)span.TotalHours, 2);

    /// <summary>
    /// The invariant culture gives a dot separator on any machine locale: 7.5 becomes "7.50".
    /// </summary>
    private static string Text(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}
