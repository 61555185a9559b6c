using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard;

/// <summary>
/// The dashboard's visibility rule: the modules whose screens the user may view
/// decide which dashboard they get.
/// </summary>
public static class DashboardAccess
{
    // Module codes and the dashboard module each one stands for.
    private static readonly Dictionary<string, DashboardModules> ModuleByCode = new()
    {
        ["0001"] = DashboardModules.RecursosHumanos,
        ["0002"] = DashboardModules.Nomina,
        ["0003"] = DashboardModules.Ponche,
        ["0004"] = DashboardModules.Configuracion,
    };

    /// <summary>
    /// The modules whose screens the user is allowed to view, for the
    /// current company. A user with no rules sees nothing (least privilege).
    /// </summary>
    public static async Task<DashboardModules> GetVisibleModulesAsync(
        decimal usuaItem,
        string ciaCodigo,
        CancellationToken ct)
    {
        using JaltanixContext context = new();

        // Only rules for this company with viewing allowed count; several screens of one module
        // collapse into a single code through Distinct.
        List<string> codes = await context.PermisosUsuarios.AsNoTracking()
            .Where(p => p.IdUsuario == usuaItem
                     && p.CiaCodigo == ciaCodigo
                     && p.Visualizar == true)
            .Select(p => p.IdPantallaNavigation.IdModuloNavigation.Codigo)
            .Distinct()
            .ToListAsync(ct);

        // Codes are trimmed before lookup, so padded values still match; unknown or null codes add
        // nothing, and no rules at all leave None.
        return codes.Aggregate(
            DashboardModules.None,
            (modules, code) => ModuleByCode.TryGetValue(code?.Trim() ?? string.Empty, out DashboardModules module)
                ? modules | module
                : modules);
    }

    /// <summary>The most specific dashboard the user's modules entitle them to.</summary>
    public static DashboardRole ResolveRole(DashboardModules modules)
    {
        bool canPayroll = modules.HasFlag(DashboardModules.Nomina);
        bool canHr = modules.HasFlag(DashboardModules.RecursosHumanos);

        // Payroll plus HR outranks either alone, so the management dashboard wins whenever both
        // are present.
        if (canPayroll && canHr) return DashboardRole.Gerencia;
        if (canPayroll) return DashboardRole.Nomina;
        // Attendance is chosen only without HR or payroll; otherwise, including None, the HR
        // dashboard is the fallback.
        if (!canHr && modules.HasFlag(DashboardModules.Ponche)) return DashboardRole.Asistencia;
        return DashboardRole.RecursosHumanos;
    }
}
