/*
 * Drives the one-by-one employee headcount card. LoadCoreAsync runs the headcount KPI query
 * through RunQueryAsync with the dashboard filter and copies its current, previous and trend
 * values, plus the filter's comparison label, into observable properties. GetDetailAsync builds
 * the detail table from the same filter.
 */
using System.Data;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public partial class EmployeesCountViewModel : WidgetBase
{
    [ObservableProperty] private int empCount;
    [ObservableProperty] private double? previousCount;
    [ObservableProperty] private string comparisonLabel;
    [ObservableProperty] private IReadOnlyList<double> trend = Array.Empty<double>();

    public EmployeesCountViewModel()
        : base(WidgetSize.OneByOne, WidgetType.EmpleadosTotal) { }

    public override bool HasDetail => true;
    public override bool SupportsTarget => true;
    public override bool TargetIsMaximum => true;

    public override ModuleLink Module => ModuleLink.Employees;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var kpi = await RunQueryAsync(() => EmployeeDashboardQueries.GetHeadcountKpiAsync(filter, ct), ct);
        EmpCount = kpi.Current;
        PreviousCount = kpi.Previous;
        // Each trend value is cast to double and copied into a new list, matching the double list
        // the property exposes.
        Trend = kpi.Trend.Select(v => (double)v).ToList();
        ComparisonLabel = filter.ComparisonLabel;
        // Returning true reports a completed load to the base class.
        return true;
    }

    public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);
}
