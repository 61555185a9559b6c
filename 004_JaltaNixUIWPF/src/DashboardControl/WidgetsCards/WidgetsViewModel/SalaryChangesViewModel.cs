/*
 * Builds a list card of salary changes for the filter. The headline is their count, and each row
 * shows the employee, the date and reason, the percent change and the old and new salary formatted
 * by ChartTheme.Money. Rows where the new salary is lower than the old one are flagged.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using System.Data;
using System.Globalization;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>Ajustes salariales del período, con en qué cantidad y por cuál razón cambió cada uno.</summary>
    public sealed class SalaryChangesViewModel : ListWidgetViewModel
    {
        private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

        public SalaryChangesViewModel() : base(WidgetType.CambiosSueldo, "CAMBIOS DE SUELDO", "#10B981") { }

        public override ModuleLink Module => ModuleLink.Employees;

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var changes = await RunQueryAsync(() => HrDashboardQueries.GetSalaryChangesAsync(filter, ct), ct);

            Headline = changes.Count.ToString(CultureInfo.InvariantCulture);
            HeadlineCaption = "en el período";

            // Percent uses the positive;negative;zero sections of "+0.#;-0.#;0": 12.5 gives "+12.5
            // %", -3 gives "-3 %", 0 gives "0 %". A null Percent shows "nuevo" instead. The flag
            // is true only for a strict drop, so equal salaries stay unflagged.
            Rows = changes.Select(c => new ListRow(
                c.EmpNom,
                $"{c.Date.ToString("dd MMM", Spanish)} · {c.Reason}",
                c.Percent is { } p ? p.ToString("+0.#;-0.#;0", CultureInfo.InvariantCulture) + " %" : "nuevo",
                $"{ChartTheme.Money(c.OldSalary)} → {ChartTheme.Money(c.NewSalary)}",
                c.NewSalary < c.OldSalary)).ToList();   // bajó el sueldo: amerita mirar

            // Returns false when the query returned no changes.
            return changes.Count > 0;
        }

        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => HrDashboardQueries.GetSalaryChangeDetailAsync(filter, ct);
    }
}
