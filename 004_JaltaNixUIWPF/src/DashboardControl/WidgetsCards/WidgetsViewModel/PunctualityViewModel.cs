/*
 * Fills the punctuality KPI card from a single query that returns the current period, the previous
 * period and a trend series. The card is populated only when the current period has a rate;
 * otherwise it reports no data and leaves every property untouched. The previous rate is optional,
 * and when it is missing the card has no comparison value. The tooltip, footnote and trend all
 * come from the same query result.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Puntualidad del período, comparada con el período anterior de igual
/// duración: un promedio aislado no le dice a un jefe si va bien o mal.
/// </summary>
public sealed class PunctualityViewModel : KpiWidgetViewModel
{
    public PunctualityViewModel() : base(WidgetType.Puntualidad, "PUNTUALIDAD", "#F59E0B") { }

    public override ModuleLink Module => ModuleLink.AttendanceReport;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var kpi = await RunQueryAsync(() => AttendanceDashboardQueries.GetPunctualityKpiAsync(filter, ct), ct);

        var current = kpi.Current;
        // When the current rate is null, the method returns false before assigning anything.
        if (current.PunctualityRate is not { } rate) return false;

        ValueText = AttendanceFormat.Percent(rate);
        // On-time days are evaluated days minus late days. For example, 20 evaluated and 3 late
        // gives "17 de 20 días a tiempo".
        ValueToolTip = $"{current.EvaluatedDays - current.LateDays} de {current.EvaluatedDays} días a tiempo. " +
                       "No cuentan los días festivos ni los de ponches incompletos.";

        Current = (double)rate;
        // A null previous rate stays null instead of becoming 0, so a missing period is not shown
        // as a drop to zero.
        Previous = kpi.Previous.PunctualityRate is { } previous ? (double)previous : null;
        ComparisonLabel = filter.ComparisonLabel;

        Trend = [.. kpi.Trend.Select(v => (double)v)];

        // The incomplete-days segment is appended only when that count is above zero.
        Footnote = $"{AttendanceFormat.Plural(current.LateDays, "tardanza", "tardanzas")} · " +
                   $"{AttendanceFormat.Plural(current.Employees, "empleado", "empleados")}" +
                   (current.IncompleteDays > 0 ? $" · {current.IncompleteDays} incompletos" : string.Empty);

        return true;
    }

    /// <summary>El detalle de asistencia del período, una fila por marca.</summary>
    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        AttendanceDashboardQueries.GetAttendanceDetailAsync(filter, onlyLate: false, ct);
}
