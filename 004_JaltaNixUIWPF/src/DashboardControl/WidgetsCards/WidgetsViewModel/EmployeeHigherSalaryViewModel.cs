/*
 * A KPI widget of the active employees' average salary, with the previous value, trend, maximum,
 * minimum and headcount, plus a detail table for a double click.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Sueldo promedio de los activos, con su variación, tendencia, máximo y mínimo.</summary>
public sealed class EmployeeHigherSalaryViewModel : KpiWidgetViewModel
{
    public EmployeeHigherSalaryViewModel() : base(WidgetType.EmpleadoSalario, "DATOS DE SUELDO", "#10B981") { }

    public override ModuleLink Module => ModuleLink.Employees;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        // A null result returns false before any displayed value changes; otherwise the average is
        // shown through ChartTheme.Money and also kept as a double for the comparison with
        // Previous, which may be null.
        if (await RunQueryAsync(() => EmployeeDashboardQueries.GetSalaryKpiAsync(filter, ct), ct) is not { } kpi)
            return false;
        (ValueText, Current, Previous) = (ChartTheme.Money(kpi.Average), (double)kpi.Average, (double?)kpi.Previous);
        ComparisonLabel = filter.ComparisonLabel;
        Trend = [.. kpi.Trend.Select(v => (double)v)];
        Footnote = $"Máx. {ChartTheme.Money(kpi.Max)} · Mín. {ChartTheme.Money(kpi.Min)} · {kpi.Employees} empleados";
        // False when the query found no employees, even though the values above were set.
        return kpi.Employees > 0;
    }

    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, true, ct)!;
}
