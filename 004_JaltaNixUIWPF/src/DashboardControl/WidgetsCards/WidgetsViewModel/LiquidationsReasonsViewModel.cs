/*
 * Loads settlement counts grouped by reason and shows them twice: ChartSeries.Fill copies them
 * into SeriesByLiquidation under the name "Liquidaciones", and ShowHorizontalCounts draws them as
 * amber horizontal bars. The card reports content only when the query returned at least one
 * reason.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.DashBoard;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using System.Collections.ObjectModel;
using System.Data;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>
    /// Card for settlements grouped by reason: a bound series collection and the bars the chart
    /// view shows.
    /// </summary>
    public class LiquidationsReasonsViewModel : CartesianWidgetViewModel
    {
        public ObservableCollection<SeriesData> SeriesByLiquidation { get; } = new();

        public LiquidationsReasonsViewModel()
            : base(WidgetType.RazonesLiquidacion, "LIQUIDACIONES", HrColors.Accent) { }

        /// <summary>Selección de filtro en la pantalla; la tarjeta no la usa.</summary>
        public object? SelectedItem
        {
            // The getter always returns null and the setter stores nothing, so a binding that
            // writes a selection reads null back.
            get => null;
            // Only the change notification is raised on set, which makes bound controls re-read
            // the null value.
            set => OnPropertyChanged(nameof(SelectedItem));
        }

        public override bool HasDetail => true;
        public override ModuleLink Module => ModuleLink.Settlements;

        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => EmployeeDashboardQueries.GetLiquidationDetailAsync(filter, ct);

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var items = await RunQueryAsync(() => EmployeeDashboardQueries.GetLiquidationsByReasonAsync(filter, ct), ct);
            ChartSeries.Fill(SeriesByLiquidation, "Liquidaciones", items);
            // Each item becomes a (label, count) pair, built in the order the query returned them.
            ShowHorizontalCounts(items.Select(i => (i.Category, i.Count)).ToList(), ChartTheme.Amber);
            // Returns false on an empty result; both fill steps above have already run with the
            // empty list.
            return items.Count > 0;
        }
    }
}
