using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Costo total de la nómina (módulo Nóminas): el desembolso real, que no es el neto pagado al
/// empleado sino todo el gasto —ingresos pagados como nómina más aportes de la empresa—.
/// </summary>
public sealed class PayrollCostViewModel : KpiWidgetViewModel
{
    public PayrollCostViewModel()
        : base(WidgetType.CostoNomina, "COSTO DE NÓMINA", "#3B82F6")
    {
    }

    /// <summary>Gastar menos en nómina no es una mejora por sí solo: bajar el costo puede reflejar
    /// desvinculaciones o reducción de licencias.</summary>
    public override bool HigherIsBetter => false;

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var kpi = await RunQueryAsync(() => PayrollDashboardQueries.GetCostKpiAsync(filter, ct), ct);

        var totals = kpi.Current;

        ValueText = ChartTheme.Compact(totals.Cost);
        // The tooltip spells out the sum behind the headline figure, e.g. 800,000 income plus
        // 120,000 employer contributions gives 920,000.
        ValueToolTip = $"Ingresos {ChartTheme.Money(totals.Income)} + aportes patronales "
                     + $"{ChartTheme.Money(totals.Employer)} = {ChartTheme.Money(totals.Cost)}";
        // Current and Previous feed the comparison against the prior period; Previous stays null
        // when the query returns no prior totals, so no change is computed.
        Current = (double)totals.Cost;
        Previous = kpi.Previous is null ? null : (double)kpi.Previous.Cost;
        ComparisonLabel = filter.ComparisonLabel;
        Trend = [.. kpi.Trend.Select(v => (double)v)];
        // Open payrolls are flagged here because their amounts can still change before closing, so
        // the total is not final.
        Footnote = $"{Plural(totals.Payrolls, "nómina", "nóminas")} · {Plural(totals.Employees, "empleado", "empleados")}"
                 + (totals.HasOpenPayrolls ? " · incluye abiertas" : string.Empty);

        // The card counts as having data only when at least one payroll falls in the filter; zero
        // payrolls yields the empty state even if other fields were set.
        return totals.Payrolls > 0;
    }

    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetPayrollDetailAsync(filter, ct);

    /// <summary>
    /// Only a count of exactly 1 takes the singular, so 0 reads "0 nóminas".
    /// </summary>
    private static string Plural(int count, string singular, string plural) => $"{count} {(count == 1 ? singular : plural)}";
}
