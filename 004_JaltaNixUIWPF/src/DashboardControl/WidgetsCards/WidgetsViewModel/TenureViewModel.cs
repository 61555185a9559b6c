/*
 * Shows active employees by years-of-service band as violet count columns, from a query given
 * today's date. The card has content only when the bands add up to more than zero.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using LiveChartsCore;
using LiveChartsCore.Measure;
using System.Data;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>Cuántos de los empleados activos llevan cada rango de años en la empresa.</summary>
    public sealed class TenureViewModel : CartesianWidgetViewModel
    {
        public TenureViewModel() : base(WidgetType.Antiguedad, "ANTIGÜEDAD", "#8B5CF6") { }

        public override ModuleLink Module => ModuleLink.Employees;

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var bands = await RunQueryAsync(() => HrDashboardQueries.GetTenureAsync(filter, DateOnly.FromDateTime(DateTime.Today), ct), ct);

            ShowCountColumns(bands.Select(b => (b.Category, b.Count)).ToList(), ChartTheme.Violet, "Empleados");
            Subtitle = "Empleados activos por años en la empresa";
            // Summing rather than checking bands.Count means a result whose bands all count zero
            // still reads as empty.
            return bands.Sum(b => b.Count) > 0;
        }

        /// <summary>
        /// Reuses the employee detail query with both flags false, the same call the age pyramid
        /// card makes.
        /// </summary>
        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);
    }
}
