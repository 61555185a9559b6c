/*
 * Builds a list card of medical leaves for the filter. The headline is the number of leaves, and
 * each leave becomes a row with the employee, the leave type, its day count and its start–end
 * dates. Dates use Spanish (Dominican Republic) month names while numbers use the invariant
 * culture.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using System.Data;
using System.Globalization;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>Licencias médicas cuyo rango cruza el período elegido.</summary>
    public sealed class MedicalLeavesViewModel : ListWidgetViewModel
    {
        /// <summary>
        /// Shared by every instance and used only for the "dd MMM" date text, so month names come
        /// out in Spanish.
        /// </summary>
        private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

        public MedicalLeavesViewModel() : base(WidgetType.Licencias, "LICENCIAS MÉDICAS", "#EF4444") { }

        public override ModuleLink Module => ModuleLink.MedicalLeaves;

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var leaves = await RunQueryAsync(() => HrDashboardQueries.GetMedicalLeavesAsync(filter, ct), ct);

            Headline = leaves.Count.ToString(CultureInfo.InvariantCulture);
            HeadlineCaption = "en el período";

            // A value of exactly 1 gives "1 día"; any other value, including 0, takes "días". The
            // last argument false leaves no row flagged.
            Rows = leaves.Select(l => new ListRow(
                l.EmpNom,
                l.TypeName,
                $"{l.Days.ToString("0.#", CultureInfo.InvariantCulture)} {(l.Days == 1 ? "día" : "días")}",
                $"{l.Start.ToString("dd MMM", Spanish)} – {l.End.ToString("dd MMM", Spanish)}",
                false)).ToList();

            // Returns false when no leave matched; Headline and Rows are still set, to "0" and an
            // empty list.
            return leaves.Count > 0;
        }

        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => HrDashboardQueries.GetMedicalLeaveDetailAsync(filter, ct);
    }
}
