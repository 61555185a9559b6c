/*
 * Loads the employees hired within the filter's range, passing today's date to the query along
 * with the filter, and shows the same result three ways: as a typed collection with its count, as
 * a headline number, and as generic rows for the base list widget.
 */
using System.Collections.ObjectModel;
using System.Data;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Nuevos ingresos (módulo Empleados). Lista a los empleados cuya fecha de ingreso cae en el
/// rango del filtro.
/// </summary>
public partial class NewHiresViewModel : ListWidgetViewModel
{
    [ObservableProperty]
    private int newHiresCount;

    [ObservableProperty]
    private ObservableCollection<NewHireInfo> newHires = [];

    public NewHiresViewModel()
        : base(WidgetType.NuevosIngresos, "NUEVOS INGRESOS", HrColors.Accent)
    {
    }

    public override bool HasDetail => true;

    public override ModuleLink Module => ModuleLink.Employees;

    public override Task<DataTable> GetDetailAsync(BusinessLogic.Dashboard.DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, true, false, ct);

    protected override async Task<bool> LoadCoreAsync(BusinessLogic.Dashboard.DashboardFilter filter, CancellationToken ct)
    {
        var hires = await RunQueryAsync(
            () => EmployeeDashboardQueries.GetNewHiresAsync(filter, DateOnly.FromDateTime(DateTime.Today), ct), ct);

        // Assigning a new collection instead of refilling the old one makes the generated property
        // raise its change notification.
        NewHires = new ObservableCollection<NewHireInfo>(hires);
        NewHiresCount = hires.Count;
        (Headline, HeadlineCaption) = (hires.Count.ToString(), "en el período");
        // A null EmpCargo becomes an empty string in the row's second value.
        Rows = [.. hires.Select(h => new ListRow(h.EmpNom, h.EmpCargo ?? "", h.HireDateDisplay))];
        // Returns true only when at least one hire was found; with zero hires the headline still
        // reads "0".
        return hires.Count > 0;
    }
}
