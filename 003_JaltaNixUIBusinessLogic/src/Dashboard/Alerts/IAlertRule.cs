using System.Threading;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Contract for one dashboard alert check; each rule reports at most one alert per evaluation.
/// Una comprobación del tablero, lista para evaluarse.
///
/// Cada regla es su propia clase, con su propia consulta; el catálogo entero
/// (<see cref="AlertEngine.Rules"/>) sólo compone las que existen. Una regla no sabe nada del tablero
/// ni de otra regla. Que una regla falle no tumba al resto — el motor las evalúa una a una y cuenta
/// las que fallaron.
/// </summary>
public interface IAlertRule
{
    /// <summary>
    /// Used in the debug log when the rule fails; the rules also pass it as DashboardAlert.Rule.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Los datos de los que depende la regla. Si sus datos no están cargados (porque el módulo está
    /// apagado), la regla no se evalúa.
    /// </summary>
    DashboardModules RequiredModules { get; }

    /// <summary>
    /// Returns null when the rule finds nothing to report. Exceptions are caught and counted by the
    /// engine, except cancellation.
    /// IncompleteEmployeeDataRule returns null when nothing is found, so callers must treat null as
    /// no alert.
    /// </summary>
    Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct);
}
