using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Los empleados con más tardanzas del período. Tres o más marcan la fila como
/// urgente: ahí una tardanza deja de ser un incidente y pasa a ser un patrón.
/// </summary>
public sealed class LateEmployeesViewModel : ListWidgetViewModel
{
    private const int WarningLateDays = 3;

    public LateEmployeesViewModel() : base(WidgetType.TardanzasEmpleado, "TARDANZAS POR EMPLEADO", "#F59E0B") { }

    public override ModuleLink Module => ModuleLink.AttendanceReport;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var employees = await RunQueryAsync(() => AttendanceDashboardQueries.GetLateEmployeesAsync(filter, ct), ct);
        // Employees with no late days are left out of the rows but still count as evaluated.
        var late = employees.Where(e => e.LateDays > 0).ToList();

        Headline = late.Count.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        HeadlineCaption = late.Count == 1 ? "empleado con tardanzas" : "empleados con tardanzas";
        // The all-clear appears only if someone was evaluated; with no employees the subtitle is
        // null and the load returns false.
        Subtitle = late.Count == 0 && employees.Count > 0 ? "Todo en orden: nadie llegó tarde" : null;

        Rows = [.. late.Select(e => new ListRow(
            e.EmpNom,
            $"{e.LateDays} de {e.EvaluatedDays} días",
            AttendanceFormat.Duration(e.LateMinutes),
            "acumulado",
            Urgent: e.LateDays >= WarningLateDays))];

        return employees.Count > 0;
    }

    /// <summary>"De estos empleados": las tardanzas del período, con su hora de entrada.</summary>
    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        AttendanceDashboardQueries.GetAttendanceDetailAsync(filter, onlyLate: true, ct);
}
