/*
 * List widget for days whose punches are incomplete. One query returns both the incomplete days
 * and the number of days in the period; the first sets the headline count and one row per day, the
 * second separates an empty period from one with nothing to fix.
 */
using System.Data;
using System.Globalization;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public sealed class IncompletePunchesViewModel : ListWidgetViewModel
{
    /// <summary>
    /// Month abbreviations in the rows use this culture instead of the invariant one.
    /// </summary>
    private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

    public IncompletePunchesViewModel()
        : base(WidgetType.PonchesIncompletos, "PONCHES INCOMPLETOS", "#EF4444")
    {
    }

    public override ModuleLink Module => ModuleLink.AttendanceReport;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var (incomplete, totalDays) = await RunQueryAsync(
            () => AttendanceDashboardQueries.GetIncompleteDaysAsync(filter, ct), ct);

        Headline = incomplete.Count.ToString(CultureInfo.InvariantCulture);
        HeadlineCaption = "por corregir";
        // The all-clear message appears only when the period has records and none is incomplete;
        // otherwise the subtitle is cleared.
        Subtitle = incomplete.Count == 0 && totalDays > 0
            ? "Todo en orden: todos los ponches tienen entrada y salida"
            : null;

        Rows = incomplete.Select(d =>
        {
            var who = d.EmpNom?.Trim();
            // Gives the weekday, a two-digit day and the culture's abbreviated month, then the
            // trimmed schedule name; a null name becomes empty text in the interpolation.
            var date = $"{d.DayName} {d.Date.ToString("dd MMM", Spanish)} · {d.ScheduleName?.Trim()}";
            // Each recorded range is joined with " · " to form the row's detail line.
            var detail = string.Join(" · ", d.Ranges);

            return new ListRow(who, date, detail, "ponches", true);
        }).ToList();

        // "Vacío" (sin registros del período) es distinto de "todo en orden".
        return totalDays > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => AttendanceDashboardQueries.GetIncompleteDetailAsync(filter, ct);
}
