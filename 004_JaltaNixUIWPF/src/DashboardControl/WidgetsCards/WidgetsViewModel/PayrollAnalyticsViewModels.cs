using System.Data;
using System.Linq;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using LiveChartsCore;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Evolución del costo de nómina (módulo Nóminas): barras apiladas por mes con lo pagado a los
/// empleados y lo que la empresa aporta encima; las barras en cian son los aportes patronales.
/// </summary>
public sealed class PayrollTrendViewModel : CartesianWidgetViewModel
{
    private const int Months = 12;

    public PayrollTrendViewModel()
        : base(WidgetType.TendenciaNomina, "TENDENCIA DEL COSTO", "#3B82F6")
    {
    }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        // The query receives the month count so the series length and the "last 12 months"
        // subtitle stay in step; change both through this constant.
        var months = await RunQueryAsync(() => PayrollDashboardQueries.GetMonthlyTrendAsync(filter, Months, ct), ct);

        ApplyTheme();

        LegendPosition = LegendPosition.Bottom;
        // The contributions series is listed second so it stacks on top of income, and only it
        // gets rounded corners because it forms the top of each bar.
        Series =
        [
            new StackedColumnSeries<double>
            {
                Name = "Ingresos",
                Values = [.. months.Select(m => (double)m.Income)],
                Fill = ChartTheme.Fill(ChartTheme.Blue),
                MaxBarWidth = 30,
                YToolTipLabelFormatter = point => ChartTheme.Money(point.Coordinate.PrimaryValue),
            },
            new StackedColumnSeries<double>
            {
                Name = "Aportes patronales",
                Values = [.. months.Select(m => (double)m.Employer)],
                Fill = ChartTheme.Fill(ChartTheme.Cyan),
                MaxBarWidth = 30,
                Rx = 3,
                Ry = 3,
                YToolTipLabelFormatter = point => ChartTheme.Money(point.Coordinate.PrimaryValue),
            },
        ];

        // Labels are rotated so twelve month names fit under narrow bars without overlapping.
        XAxes = [ChartTheme.CategoryAxis(months.Select(m => m.Label), rotation: -45)];
        YAxes = [ChartTheme.ValueAxis(false)];

        var total = months.Sum(m => m.Income + m.Employer);
        Subtitle = $"Últimos {Months} meses · {ChartTheme.Compact(total)} en total";

        // A year where every month sums to zero is treated as no data, even though twelve empty
        // bars could be drawn.
        return total > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetPayrollDetailAsync(filter, ct);
}

/// <summary>
/// Composición del costo (módulo Nóminas): qué integra lo que se paga. Además del sueldo y los
/// demás conceptos, separa los aportes patronales y muestra aparte el neto, que es lo que recibe
/// la persona.
/// </summary>
public sealed class CostCompositionViewModel : PieWidgetViewModel
{
    public CostCompositionViewModel()
        : base(WidgetType.ComposicionCosto, "COMPOSICIÓN DEL COSTO", "#3B82F6")
    {
    }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var totals = await RunQueryAsync(() => PayrollDashboardQueries.GetTotalsAsync(filter, ct), ct);

        // Net pay is kept out of the slices because it is a portion of the income already shown;
        // adding it would count that money twice.
        ShowSlices(
        [
            ("Sueldos", (double)totals.Salary),
            ("Otros ingresos", (double)totals.OtherIncome),
            ("Comisiones", (double)totals.Commission),
            ("Aportes patronales", (double)totals.Employer),
            ("Vacaciones", (double)totals.Vacation),
            ("Vehículo", (double)totals.Vehicle),
        ]);

        Subtitle = $"{ChartTheme.Compact(totals.Cost)} · neto pagado {ChartTheme.Compact(totals.Net)}";

        // Emptiness is judged on total cost, not on the slices, so a filter with no payroll cost
        // shows the empty state.
        return totals.Cost > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetPayrollDetailAsync(filter, ct);
}

/// <summary>
/// Costo por departamento (módulo Nóminas): a cuánto asciende el gasto de cada área, sumando
/// ingresos y aportes patronales.
/// </summary>
public sealed class CostByDepartmentViewModel : CartesianWidgetViewModel
{
    public CostByDepartmentViewModel()
        : base(WidgetType.CostoDepartamento, "COSTO POR DEPARTAMENTO", "#3B82F6")
    {
    }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var items = await RunQueryAsync(() => PayrollDashboardQueries.GetCostByDepartmentAsync(filter, ct), ct);

        // Each category becomes one horizontal bar; the amount already includes employer
        // contributions, which the subtitle states.
        ShowHorizontalBars([.. items.Select(i => (i.Category, (double)i.Amount))], ChartTheme.Blue);
        Subtitle = "Ingresos más aportes patronales";

        return items.Count > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetPayrollDetailAsync(filter, ct);
}

/// <summary>Costo por centro de costo (módulo Nóminas): los centros donde se carga lo gastado en
/// nómina. Misma barra horizontal y misma lectura de sueldo más aportes que en departamentos.</summary>
public sealed class CostByCostCenterViewModel : CartesianWidgetViewModel
{
    public CostByCostCenterViewModel()
        : base(WidgetType.CostoCentro, "COSTO POR CENTRO DE COSTO", "#3B82F6")
    {
    }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var items = await RunQueryAsync(() => PayrollDashboardQueries.GetCostByCostCenterAsync(filter, ct), ct);

        ShowHorizontalBars([.. items.Select(i => (i.Category, (double)i.Amount))], ChartTheme.Violet);
        Subtitle = "Ingresos más aportes patronales";

        return items.Count > 0;
    }

    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetPayrollDetailAsync(filter, ct);
}

/// <summary>
/// Nóminas abiertas (módulo Nóminas): las que todavía no se cierran. Las que se pagan en los
/// próximos días, o cuyo pago ya venció, se resaltan.
/// </summary>
public sealed class OpenPayrollViewModel : ListWidgetViewModel
{
    /// <summary>Días hasta la fecha de pago a partir de los cuales una nómina abierta se resalta.</summary>
    private const int WarningDays = 3;

    /// <summary>
    /// A fixed Spanish culture keeps month abbreviations in Spanish whatever the machine's regional
    /// settings are.
    /// </summary>
    private static readonly System.Globalization.CultureInfo Spanish =
        System.Globalization.CultureInfo.GetCultureInfo("es-DO");

    public OpenPayrollViewModel()
        : base(WidgetType.NominaAbierta, "NÓMINAS ABIERTAS", "#F59E0B")
    {
    }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var today = DateOnly.FromDateTime(DateTime.Today);

        var payrolls = await RunQueryAsync(
            () => PayrollDashboardQueries.GetOpenPayrollsAsync(filter, today, ct), ct);

        Headline = payrolls.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
        HeadlineCaption = payrolls.Count == 1 ? "abierta" : "abiertas";

        // DaysToPay is negative once the pay date has passed; -1 gets its own wording so it reads
        // "ayer" instead of "hace 1 días".
        Rows = [.. payrolls.Select(p => new ListRow(
            p.TypeName,
            $"{p.Start.ToString("dd MMM", Spanish)} – {p.End.ToString("dd MMM", Spanish)} · {p.Employees} empleados",
            p.PayDate.ToString("dd MMM", Spanish),
            p.DaysToPay switch
            {
                -1 => "venció ayer",
                < 0 => $"venció hace {-p.DaysToPay} días",
                0 => "se paga hoy",
                1 => "se paga mañana",
                _ => $"en {p.DaysToPay} días",
            },
            Urgent: p.DaysToPay <= WarningDays))];

        return payrolls.Count > 0;
    }

    /// <summary>
    /// The detail table uses the open-payroll query with today's date so it lists the same payrolls
    /// and due status the card shows.
    /// </summary>
    public override Task<DataTable?> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
        => PayrollDashboardQueries.GetOpenPayrollDetailAsync(filter, DateOnly.FromDateTime(DateTime.Today), ct);
}
