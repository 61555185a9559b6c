/*
 * Employee distribution charts by gender, by charge or department, and by academic level. Each
 * LoadCoreAsync fetches category counts through RunQueryAsync, fills an observable series
 * collection with ChartSeries.Fill, draws the same counts as horizontal bars and returns whether
 * data exists. The grouped widget loads both groupings and the active-employee count together,
 * keeps them in its EmployeeGroup entries, and lets a change of selection redraw from those cached
 * lists without querying again. All three open the same employee detail query.
 */
using System.Collections.ObjectModel;
using System.Data;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.DashBoard;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public class EmployeesByGenderViewModel : CartesianWidgetViewModel
{
    public ObservableCollection<SeriesData> SeriesByGender { get; } = new();

    public EmployeesByGenderViewModel()
        : base(WidgetType.EmpleadosGenero, "GÉNEROS", HrColors.Accent)
    {
    }

    // Settable no-op property so the view's Chart.SelectedItem binding is safe.
    public object SelectedItem { get => null; set => OnPropertyChanged(); }

    public override bool HasDetail => true;
    public override ModuleLink Module => ModuleLink.Employees;

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var items = await RunQueryAsync(() => EmployeeDashboardQueries.GetEmployeesByGenderAsync(filter, ct), ct);
        // The same item list feeds both the "Género" series collection and the horizontal bar
        // chart.
        ChartSeries.Fill(SeriesByGender, "Género", items);
        ShowHorizontalCounts(items.Select(i => (i.Category, i.Count)).ToList(), ChartTheme.Violet);
        // An empty result reports no data.
        return items.Count > 0;
    }
}

public partial class EmployeesByGroupViewModel : CartesianWidgetViewModel
{
    /// <summary>
    /// The toolkit generates the bindable EmpCount property from this field.
    /// </summary>
    [ObservablePropertyAttribute]
    private int empCount;
    /// <summary>
    /// Set in the constructor and never set to null afterwards, because the property setter ignores
    /// null.
    /// </summary>
    private EmployeeGroup _selectedEmployeeGroup;

    public ObservableCollection<SeriesData> SeriesByGroupSeries { get; }
    public List<EmployeeGroup> EmployeeChartGroupType { get; }

    public EmployeesByGroupViewModel() : base(WidgetType.EmpleadosGrupo, "EMPLEADOS AGRUPADOS", HrColors.Accent)
    {
        SeriesByGroupSeries = new ObservableCollection<SeriesData>();
        // The order is relied on: LoadCoreAsync writes charge counts to index 0 and department
        // counts to index 1.
        EmployeeChartGroupType = new List<EmployeeGroup>()
        {
            new() { GroupDisplayName = "Cargos", groupType = EmployeeGroupType.cargos },
            new() { GroupDisplayName = "Departamentos", groupType = EmployeeGroupType.departamentos }
        };
        // Charges are shown by default.
        _selectedEmployeeGroup = EmployeeChartGroupType[0];
    }

    public EmployeeGroup SelectedEmployeeGroup
    {
        get => _selectedEmployeeGroup;
        set
        {
            // A null value is ignored, and SetProperty returns false for an unchanged value, so
            // reselecting the same group does not redraw.
            if (value == null || !SetProperty(ref _selectedEmployeeGroup, value))
                return;

            // Redraws from the items cached by the last load; no query runs here.
            ShowSelectedGroup();
        }
    }

    // Settable no-op property so the view's Chart.SelectedItem binding is safe.
    public object SelectedItem { get => null; set => OnPropertyChanged(); }

    public override bool HasDetail => true;
    /// <summary>
    /// The linked module follows the current selection: charges open Charges, anything else opens
    /// Departments.
    /// </summary>
    public override ModuleLink Module => SelectedEmployeeGroup.groupType == EmployeeGroupType.cargos
        ? ModuleLink.Charges : ModuleLink.Departments;

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        // The totals are independent queries; issue them concurrently.
        var count = RunQueryAsync(() => EmployeeDashboardQueries.CountActiveEmployeesAsync(filter, ct), ct);
        var byCharge = RunQueryAsync(() => EmployeeDashboardQueries.GetEmployeesByChargeAsync(filter, ct), ct);
        var byDepartment = RunQueryAsync(() => EmployeeDashboardQueries.GetEmployeesByDepartmentAsync(filter, ct), ct);
        // All three tasks have completed after this await, so reading Result below does not block.
        await Task.WhenAll(count, byCharge, byDepartment);

        EmpCount = count.Result;
        EmployeeChartGroupType[0].Items = byCharge.Result;
        EmployeeChartGroupType[1].Items = byDepartment.Result;
        // Redraws whichever grouping is selected with the new data.
        ShowSelectedGroup();

        // Data presence depends on the active count, so the widget reports data even if the
        // selected grouping's list is empty.
        return EmpCount > 0;
    }

    private void ShowSelectedGroup()
    {
        // Before the first load Items is an empty array, so a selection made then draws an empty
        // chart instead of failing.
        ChartSeries.Fill(SeriesByGroupSeries, SelectedEmployeeGroup.GroupDisplayName,
            SelectedEmployeeGroup.Items);
        ShowHorizontalCounts(SelectedEmployeeGroup.Items.Select(i => (i.Category, i.Count)).ToList(), ChartTheme.Blue);
    }

    public class EmployeeGroup
    {
        public EmployeeGroupType groupType;
        public string GroupDisplayName { get; set; }
        /// <summary>
        /// Starts as an empty array so the chart can draw before any data arrives.
        /// </summary>
        public IReadOnlyList<CategoryCount> Items { get; set; } = Array.Empty<CategoryCount>();
    }

    public enum EmployeeGroupType
    {
        cargos = 1,
        departamentos = 2
    }
}

public class EmployeesBySchoolLevelViewModel : CartesianWidgetViewModel
{
    public ObservableCollection<SeriesData> SeriesBySchool { get; } = new();

    public EmployeesBySchoolLevelViewModel()
        : base(WidgetType.EmpleadosNivel, "NIVEL ACADÉMICO", HrColors.Accent)
    {
    }

    // Settable no-op property so the view's Chart.SelectedItem binding is safe.
    public object SelectedItem { get => null; set => OnPropertyChanged(); }

    public override bool HasDetail => true;
    public override ModuleLink Module => ModuleLink.Employees;

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        // Follows the same load-and-draw pattern as the gender widget, with the "Nivel académico"
        // label and green bars.
        var items = await RunQueryAsync(() => EmployeeDashboardQueries.GetEmployeesBySchoolLevelAsync(filter, ct), ct);
        ChartSeries.Fill(SeriesBySchool, "Nivel académico", items);
        ShowHorizontalCounts(items.Select(i => (i.Category, i.Count)).ToList(), ChartTheme.Green);
        return items.Count > 0;
    }
}
