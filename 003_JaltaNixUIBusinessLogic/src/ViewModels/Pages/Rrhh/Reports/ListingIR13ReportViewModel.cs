/*
 * Builds the yearly IR-13 listing. The filter panel's Year drives a search that sums each
 * employee's closed-payroll lines for that year, adds Christmas salary, optional bonuses and
 * name/cédula, and puts the rows in ListTemp. The constructor wires SearchRequested to LoadIR13
 * and turns any exception into a Result message raised through Notification. LoadIR13 stores the
 * criteria it ran with, and FilterData reads them back, so the printed year is the last searched
 * year rather than whatever the panel currently shows.
 */
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class ListingIR13ReportViewModel : ObservableObject
{
    /// <summary>Barra de filtros del listado IR-13 (año).</summary>
    public FilterPanelViewModel Filters { get; } = new();

    private readonly YearFilterField year = new("Year", "Año a Listar", pinned: true)
        { DefaultValue = DateTime.Now };
    /// <summary>
    /// Holds the criteria of the last LoadIR13 call; FilterData reads it.
    /// </summary>
    private FilterCriteria appliedCriteria = new(Array.Empty<FilterCriterion>());

    [ObservableProperty]
    private bool showProgressBar = false;

    [ObservableProperty]
    public bool isDelete = false;

    [ObservableProperty]
    private bool boniFilter = true;

    [ObservableProperty]
    private double progressPercentage;

    [ObservableProperty]
    [NotNull]
    public List<IR13Row> listTemp = [];

    [ObservableProperty]
    [NotNull]
    public List<IR13Row> listTempTwo = [];

    [ObservableProperty]
    private int agruparSelecionado;

    [ObservableProperty]
    [NotNull]
    public Result result;

    public event EventHandler<EventArgs> Notification;

    public ListingIR13ReportViewModel()
    {
        year.Value = DateTime.Now;
        Filters.Register(year);
        // The handler is an async lambda that no caller awaits, so its exceptions are caught here
        // and shown through Notification.
        Filters.SearchRequested += async (_, criteria) =>
        {
            try
            {
                await LoadIR13(criteria);
            }
            catch (Exception ex)
            {
                Result = new Result { Message = ex.Message };
                OpenNotification();
            }
        };
        Filters.IsOpen = true;
    }

    public Task LoadIR13() => LoadIR13(Filters.BuildCriteria());

    public async Task LoadIR13(FilterCriteria criteria)
    {
        ShowProgressBar = true;
        // Stored before the query, so even a failed search changes the year FilterData reports.
        appliedCriteria = criteria;

        try
        {
            await GetData(criteria);
        }
        finally
        {
            // The bar is hidden even on failure; the exception still reaches the caller.
            ShowProgressBar = false;
        }
    }

    // One row per employee with what the company's closed payrolls paid in the year (by pay
    // date), plus the year's Christmas salary and, when BoniFilter is on, its bonus.
    private async Task GetData(FilterCriteria criteria)
    {
        // No Year criterion falls back to the current year.
        var year = (criteria.Value<DateTime?>("Year") ?? DateTime.Now).Year;
        using var db = new JaltanixContext();
        // Only closed headers ('C') with a pay date in [1 Jan year, 1 Jan year+1) count, so an
        // employee appears only if they have at least one such line.
        var lines = await db.Detalles
            .Where(d => d.CiaCodigo == SharedData.CiaCodigo && d.Encabezado.TipoEstado == 'C' && d.Encabezado.FechaPago >= new DateOnly(year, 1, 1) && d.Encabezado.FechaPago < new DateOnly(year + 1, 1, 1))
            .GroupBy(d => d.EmpCod)
            .Select(g => new
            {
                EmpCod = g.Key,
                Sueldo = g.Sum(d => d.EmpSue),
                Vacaciones = g.Sum(d => d.MontoVacaciones),
                Comision = g.Sum(d => d.Comision),
                Otros = g.Sum(d => d.OtrosIngresos + (d.MontoVehiculo ?? 0)),
                Afp = g.Sum(d => d.DescAfp + d.DescSfs),
                Isr = g.Sum(d => d.DescIsr)
            }).ToListAsync();
        // Null employee codes are folded under "". Christmas salary of an employee with no payroll
        // line in the year is not listed, since rows come from lines.
        var regalia = await db.NomRegalia.Where(r => r.CiaCodigo == SharedData.CiaCodigo && r.Ano == year)
            .GroupBy(r => r.EmpCod).ToDictionaryAsync(g => g.Key ?? "", g => g.Sum(r => r.Regalia));
        // Bonus years are stored as text, so the filter compares against the string form.
        var yearText = year.ToString();
        // With BoniFilter off the dictionary is empty, so every bon takes the default value.
        var bonificacion = BoniFilter
            ? await db.NomBonificacions.Where(b => b.CiaCodigo == SharedData.CiaCodigo && b.Ano == yearText)
                .GroupBy(b => b.EmpCod).ToDictionaryAsync(g => g.Key ?? "", g => g.Sum(b => b.Monto))
            : [];
        var empleados = await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo)
            .ToDictionaryAsync(e => e.EmpCod, e => new { e.EmpNom, e.EmpCed });

        // The index is taken after sorting by code, giving a 1-based sequence in code order.
        ListTemp = lines.OrderBy(l => l.EmpCod).Select((l, i) =>
        {
            var reg = regalia.GetValueOrDefault(l.EmpCod);
            var bon = bonificacion.GetValueOrDefault(l.EmpCod);
            var emp = empleados.GetValueOrDefault(l.EmpCod);
            // Sueldo 1000, Vacaciones 200, Otros 50, Comision 100, regalía 300, bonus 0 give
            // sueldos 1200, otrosre 150, otrospagos 300, totalpag 1650.
            return new IR13Row
            {
                cantidad = (i + 1).ToString(), codigo = l.EmpCod, nombre = emp?.EmpNom?.Trim(), cedula = emp?.EmpCed?.Trim(),
                sueldos = l.Sueldo + l.Vacaciones, vacaciones = l.Vacaciones, comision = l.Comision,
                otrosre = l.Otros + l.Comision, regalia = reg, bonificacion = bon, otrospagos = reg + bon,
                totalpag = l.Sueldo + l.Vacaciones + l.Otros + l.Comision + reg + bon, afp = l.Afp, isr = l.Isr
            };
        }).ToList();
    }

    /// <summary>
    /// One-row table for the report header; Year is empty when the last criteria had none.
    /// </summary>
    public DataTable FilterData()
    {
        DataTable table = new();
        table.Columns.Add("Year", typeof(string));

        DataRow row = table.NewRow();
        row["Year"] = appliedCriteria.Value<DateTime?>("Year")?.Year.ToString() ?? string.Empty;
        table.Rows.Add(row);

        return table;
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
