/*
 * Overtime widgets for the dashboard: a KPI card with a comparison and a trend sparkline, and a
 * horizontal bar chart per department. Each LoadCoreAsync runs its attendance query through
 * RunQueryAsync, copies the result into display properties and returns whether there was anything
 * to show. Both widgets share the formatting helpers and accent colour below, and both use the
 * same overtime detail query.
 */
using System.Data;
using System.Globalization;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

internal static class AttendanceFormat
{
    public const string Accent = "#F59E0B";

    /// <summary>
    /// "0.#" keeps at most one decimal and invariant culture forces a dot separator, e.g. 12.34
    /// gives "12.3 %" and 12 gives "12 %".
    /// </summary>
    public static string Percent(decimal value) => value.ToString("0.#", CultureInfo.InvariantCulture) + " %";
    /// <summary>
    /// "#,0.#" adds an invariant thousands comma and at most one decimal, e.g. 1234.56 gives
    /// "1,234.6 h".
    /// </summary>
    public static string Hours(decimal value) => value.ToString("#,0.#", CultureInfo.InvariantCulture) + " h";

    /// <summary>
    /// Under an hour only minutes are shown, and whole hours drop the minutes part: 45 gives "45
    /// min", 120 gives "2 h", 135 gives "2 h 15 min".
    /// </summary>
    public static string Duration(int minutes)
        => minutes < 60
            ? $"{minutes} min"
            : minutes % 60 == 0 ? $"{minutes / 60} h" : $"{minutes / 60} h {minutes % 60} min";

    /// <summary>
    /// Only a count of exactly 1 takes the singular form, so 0 gives "0 empleados con horas extra".
    /// </summary>
    public static string Plural(int count, string singular, string plural)
        => $"{count} {(count == 1 ? singular : plural)}";
}

/// <summary>KPI de horas extra frente al período de comparación, con sparkline de evolución.</summary>
public sealed class OvertimeViewModel : KpiWidgetViewModel
{
    public OvertimeViewModel()
        : base(WidgetType.HorasExtra, "HORAS EXTRA", AttendanceFormat.Accent)
    {
    }

    public override bool HigherIsBetter => false;
    public override ModuleLink Module => ModuleLink.HoursWorked;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var kpi = await RunQueryAsync(() => AttendanceDashboardQueries.GetOvertimeKpiAsync(filter, ct), ct);

        ValueText = AttendanceFormat.Hours(kpi.Hours);
        ValueToolTip = "Horas extra guardadas en \"Cálculo de Horas\" para el período";
        Current = (double)kpi.Hours;
        // A missing comparison value stays null rather than becoming 0, so an absent previous
        // period is not shown as zero hours.
        Previous = kpi.Previous is { } previous ? (double)previous : null;
        ComparisonLabel = filter.ComparisonLabel;
        Trend = kpi.Trend.Select(v => (double)v).ToList();

        Footnote = AttendanceFormat.Plural(kpi.Employees, "empleado con horas extra", "empleados con horas extra");

        // Data presence comes from the query's HasData flag rather than from Hours being non-zero.
        return kpi.HasData;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => AttendanceDashboardQueries.GetOvertimeDetailAsync(filter, ct);
}

/// <summary>Horas extra por departamento, una barra horizontal por unidad.</summary>
public sealed class OvertimeByDepartmentViewModel : CartesianWidgetViewModel
{
    public OvertimeByDepartmentViewModel()
        : base(WidgetType.HorasExtraDepartamento, "HORAS EXTRA POR DEPARTAMENTO",
            AttendanceFormat.Accent)
    {
    }

    public override ModuleLink Module => ModuleLink.HoursWorked;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var departments = await RunQueryAsync(
            () => AttendanceDashboardQueries.GetOvertimeByDepartmentAsync(filter, ct), ct);

        // Each department becomes one (label, hours) bar, with decimal hours converted to double
        // for the chart.
        ShowHorizontalBars(departments.Select(d => (d.Category, (double)d.Amount)).ToList(), ChartTheme.Cyan);

        // The subtitle totals every department, e.g. 10.5 and 4 hours give "14.5 h en el período".
        Subtitle = AttendanceFormat.Hours(departments.Sum(d => d.Amount)) + " en el período";

        // An empty department list reports no data even though the chart and subtitle were already
        // set.
        return departments.Count > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => AttendanceDashboardQueries.GetOvertimeDetailAsync(filter, ct);
}
