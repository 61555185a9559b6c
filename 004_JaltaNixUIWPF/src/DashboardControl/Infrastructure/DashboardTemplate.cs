using System.Collections.Generic;
using System.Linq;

using JaltaNix.UI.BusinessLogic.Dashboard;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// Standard seeded widget set for a role: the role, its display name and the widgets
/// placed on its dashboard, each with a row, a column and a size.
/// </summary>
public sealed record DashboardTemplate(DashboardRole Role, string Name, IReadOnlyList<WidgetLayout> Widgets)
{
    /// <summary>
    /// Returns the display name, so a template can be bound straight into a list or combo box
    /// without an item template.
    /// </summary>
    public override string ToString() => Name;
}

/// <summary>
/// The canonical out-of-the-box dashboard templates, one per role.
/// </summary>
public static class DashboardTemplates
{
    /// <summary>
    /// Template entry for a role. Throws if a role has no template entry — all seeded roles
    /// must be added below.
    /// </summary>
    public static DashboardTemplate For(DashboardRole role) => All.First(t => t.Role == role);

    /// <summary>
    /// Only sets Type, Row, Column and Size on a new WidgetLayout; any other member keeps its
    /// default. Rows and columns are not checked here for overlap with other widgets.
    /// </summary>
    private static WidgetLayout Widget(WidgetType type, int row, int column, WidgetSize size) =>
        new()
        {
            Type   = type,
            Row    = row,
            Column = column,
            Size   = size,
        };

    /// <summary>
    /// Order matters to For, which returns the first entry whose role matches; a duplicate role is
    /// never reached. Rows and columns are grid cells, and each role fills columns 0, 2 and 5, so
    /// the first column group is two wide and the others three. For example, a TwoByThree at column
    /// 2 ends before column 5.
    /// </summary>
    public static IReadOnlyList<DashboardTemplate> All { get; } =
    [
        // Management: headline KPIs and alerts, then payroll trend and cost bridge,
        // then cost composition and turnover.
        new(DashboardRole.Gerencia, "Gerencia",
        [
            Widget(WidgetType.EmpleadosTotal,      0, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.CostoNomina,         1, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.Alertas,             2, 0,  WidgetSize.TwoByTwo),

            Widget(WidgetType.TendenciaNomina,     0, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.PuenteCosto,         2, 2,  WidgetSize.TwoByThree),

            Widget(WidgetType.ComposicionCosto,    0, 5,  WidgetSize.TwoByTwo),
            Widget(WidgetType.Rotacion,            2, 5,  WidgetSize.TwoByTwo),
        ]),

        // Payroll: cost KPIs, the open run and salary distribution, then cost trends by
        // department and center, then alerts, cost composition and loans.
        new DashboardTemplate(DashboardRole.Nomina, "Nómina",
        [
            Widget(WidgetType.CostoNomina,         0, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.EmpleadosTotal,      1, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.NominaAbierta,       2, 0,  WidgetSize.TwoByTwo),
            Widget(WidgetType.DistribucionSalarial, 4, 0,  WidgetSize.TwoByTwo),

            Widget(WidgetType.TendenciaNomina,     0, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.CostoDepartamento,   2, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.CostoCentro,         4, 2,  WidgetSize.TwoByThree),

            Widget(WidgetType.Alertas,             0, 5,  WidgetSize.TwoByTwo),
            Widget(WidgetType.ComposicionCosto,    2, 5,  WidgetSize.TwoByTwo),
            Widget(WidgetType.Prestamos,         4, 5,  WidgetSize.TwoByTwo),
        ]),

        // HR: the staff snapshot — who is there, for how long, and who left and why —
        // then turnover, age pyramid and groups, with alerts, vacations and licenses
        // completing the bottom row.
        new DashboardTemplate(DashboardRole.RecursosHumanos, "Recursos Humanos",
        [
            Widget(WidgetType.EmpleadosTotal,      0, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.Antiguedad,          1, 0,  WidgetSize.TwoByTwo),
            Widget(WidgetType.SalidasRazon,        3, 0,  WidgetSize.TwoByTwo),

            Widget(WidgetType.Rotacion,            0, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.PiramideEdades,      2, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.EmpleadosGrupo,      4, 2,  WidgetSize.TwoByThree),

            Widget(WidgetType.Alertas,             0, 5,  WidgetSize.TwoByTwo),
            Widget(WidgetType.Vacaciones,          2, 5,  WidgetSize.TwoByTwo),
            Widget(WidgetType.Licencias,           4, 5,  WidgetSize.TwoByTwo),
        ]),

        // Attendance: punctuality and overtime first, then the daily exception reports.
        new DashboardTemplate(DashboardRole.Asistencia, "Asistencia",
        [
            Widget(WidgetType.Puntualidad,         0, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.HorasExtra,          1, 0,  WidgetSize.OneByTwo),
            Widget(WidgetType.TardanzasEmpleado,   2, 0,  WidgetSize.TwoByTwo),

            Widget(WidgetType.TardanzasDia,        0, 2,  WidgetSize.TwoByThree),
            Widget(WidgetType.HorasExtraDepartamento, 2, 2,  WidgetSize.TwoByThree),

            Widget(WidgetType.PonchesIncompletos,  0, 5,  WidgetSize.ThreeByTwo),
        ]),
    ];
}
