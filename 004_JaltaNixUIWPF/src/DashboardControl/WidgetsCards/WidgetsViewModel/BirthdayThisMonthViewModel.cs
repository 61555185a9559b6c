/*
 * A list widget of the birthdays in the filter's month, with their count as headline and a detail
 * table for a double click.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Empleados activos que cumplen años en el mes del período.</summary>
public sealed class BirthdayThisMonthViewModel : ListWidgetViewModel
{
    public BirthdayThisMonthViewModel() : base(WidgetType.EmpleadosCumpleanos, "CUMPLEAÑOS DEL MES", "#F59E0B") { }

    public override ModuleLink Module => ModuleLink.Employees;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var birthdays = await RunQueryAsync(() => EmployeeDashboardQueries.GetBirthdaysAsync(filter, DateOnly.FromDateTime(DateTime.Today), ct), ct);
        (Headline, HeadlineCaption) = (birthdays.Count.ToString(), "en el mes");
        // A birthday today reads "hoy" and is flagged Urgent; one 5 days away reads "en 5 días"; a
        // null position becomes an empty string.
        Rows = [.. birthdays.Select(b => new ListRow(b.EmpNom, b.EmpCargo ?? "", b.BirthdayDisplay, b.IsToday ? "hoy" : $"en {b.DaysUntil} días", Urgent: b.IsToday))];
        // Reports whether any birthday was found; the headline still shows 0 when none was.
        return birthdays.Count > 0;
    }

    public override Task<System.Data.DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => EmployeeDashboardQueries.GetBirthdayDetailAsync(filter, ct)!;
}
