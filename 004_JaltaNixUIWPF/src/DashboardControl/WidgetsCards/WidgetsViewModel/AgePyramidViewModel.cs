using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using LiveChartsCore;
using LiveChartsCore.Kernel;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;
using System.Data;
using System.Globalization;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>
    /// Distribución por edad y por sexo de los activos. Las dos barras nacen del mismo cero en direcciones
    /// opuestas: es así como se lee una pirámide, en su forma clásica.
    /// </summary>
    public sealed class AgePyramidViewModel : CartesianWidgetViewModel
    {
        public AgePyramidViewModel() : base(WidgetType.PiramideEdades, "PIRÁMIDE DE EDADES", "#8B5CF6") { }

        public override ModuleLink Module => ModuleLink.Employees;

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var bands = await RunQueryAsync(() => HrDashboardQueries.GetAgePyramidAsync(filter, DateOnly.FromDateTime(DateTime.Today), ct), ct);

            // Un eje común y simétrico: si no compartieran escala, el rectángulo de una mujer parecería
            // de distinto tamaño que el de un hombre de igual edad.
            var limit = Math.Max(1, bands.Max(b => Math.Max(b.Male, b.Female))) + 1;

            ApplyTheme();
            LegendPosition = LegendPosition.Bottom;
            Series =
            [
                new StackedRowSeries<int>
                {
                    // Men are negated so their bars grow left from zero while women grow right;
                    // Humanize hides the sign again in labels and tooltips.
                    Name = "Hombres", Values = bands.Select(b => -b.Male).ToArray(),
                    Fill = ChartTheme.Fill(ChartTheme.Blue), MaxBarWidth = 22, XToolTipLabelFormatter = p => Humanize(p.Coordinate.PrimaryValue)
                },
                new StackedRowSeries<int>
                {
                    Name = "Mujeres", Values = bands.Select(b => b.Female).ToArray(),
                    Fill = ChartTheme.Fill(ChartTheme.Pink), MaxBarWidth = 22, XToolTipLabelFormatter = p => Humanize(p.Coordinate.PrimaryValue)
                }
            ];

            // The limit is the largest band on either side plus one, with a floor of one: with 12
            // men and 9 women in the widest band the axis runs from -13 to 13, and with no people
            // at all from -2 to 2.
            var valueAxis = ChartTheme.ValueAxis(true);
            valueAxis.MinLimit = -limit;
            valueAxis.MaxLimit = limit;
            valueAxis.Labeler = Humanize;
            XAxes = [valueAxis];
            // Category labels follow the query's band order, which must match the order of both
            // value arrays.
            YAxes = [ChartTheme.CategoryAxis(bands.Select(b => b.Label))];

            var men = bands.Sum(b => b.Male);
            var women = bands.Sum(b => b.Female);
            Subtitle = $"{men} hombres · {women} mujeres";
            return men + women > 0;
        }

        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, false, ct);

        // El formateador recibe el valor con signo; a la izquierda aparecería "-15".
        internal static string Humanize(double value) => Math.Abs(value).ToString("0", CultureInfo.InvariantCulture);
    }
}
