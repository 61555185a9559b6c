using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Las tardanzas del período, día a día: si se concentran los lunes o al
/// cierre de mes, eso cambia por completo qué lo está produciendo.
/// </summary>
public sealed class LateByDayViewModel : CartesianWidgetViewModel
{
    public LateByDayViewModel() : base(WidgetType.TardanzasDia, "TARDANZAS POR DÍA", "#F59E0B") { }

    public override ModuleLink Module => ModuleLink.AttendanceReport;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var days = await RunQueryAsync(() => AttendanceDashboardQueries.GetLateByDayAsync(filter, ct), ct);

        // Labels are the two-digit day of the month, so day 7 becomes "07"; a period spanning two
        // months repeats labels.
        ShowCountColumns(
            [.. days.Select(d => (d.Date.Day.ToString("00", CultureInfo.InvariantCulture), d.Late))],
            ChartTheme.Amber,
            "Tardanzas");

        var late = days.Sum(d => d.Late);
        // MaxBy keeps the first of tied days. It is read only when late > 0, which guarantees at
        // least one day.
        var worst = days.MaxBy(d => d.Late);

        Subtitle = late > 0
            ? $"{AttendanceFormat.Plural(late, "tardanza", "tardanzas")} · el día con más fue el {worst.Date.Day} ({worst.Late})"
            : "Nadie llegó tarde en el período";

        // The card has data when any day was evaluated, even with no late arrivals, so the
        // all-clear subtitle still shows.
        return days.Any(d => d.Evaluated > 0);
    }

    /// <summary>"De estas tardanzas": las marcas de entrada fuera del rango.</summary>
    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        AttendanceDashboardQueries.GetAttendanceDetailAsync(filter, onlyLate: true, ct);
}
