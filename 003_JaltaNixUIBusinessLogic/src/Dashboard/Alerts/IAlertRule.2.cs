using System.Threading;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Contract for one dashboard alert check; each rule reports at most one alert per evaluation.
/// </summary>
public interface IAlertRule
{
    string Name { get; }

    DashboardModules RequiredModules { get; }

    /// <summary>
    /// IncompleteEmployeeDataRule returns null when nothing is found, so callers must treat null as
    /// no alert.
    /// </summary>
    Task<DashboardAlert> EvaluateAsync(AlertContext context, CancellationToken ct);
}
