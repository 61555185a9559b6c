using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Base paging para KPIs con variación (1.1.2 plantillas / 1.1.3 facturación): glifo + KPI
/// (etiqueta dinámica + valor + comparación natural + sparkline + chevron).</summary>
public abstract partial class KpiWidgetViewModel : TitledWidget
{
    [ObservableProperty] private string valueText;
    [ObservableProperty] private string valueToolTip;
    [ObservableProperty] private double current;
    /// <summary>
    /// Null means there is no prior period to compare against, unlike zero, which is a real
    /// previous value.
    /// </summary>
    [ObservableProperty] private double? previous;
    [ObservableProperty] private string comparisonLabel;
    [ObservableProperty] private string footnote;
    [ObservableProperty] private IReadOnlyList<double> trend = Array.Empty<double>();

    /// <summary>
    /// Every KPI card of this kind takes the one-by-two size; subclasses choose only type, title
    /// and colour.
    /// </summary>
    protected KpiWidgetViewModel(WidgetType type, string title, string accentColor)
        : base(WidgetSize.OneByTwo, type, title, accentColor) { }

    /// <summary>true si un valor mayor es mejor (unidades/ingresos); false p. ej. para costo/unidad.
    /// Fija el marco del medidor (min/max) y del indicador de tendencia. 3.9.</summary>
    public virtual bool HigherIsBetter => true;

    public override bool SupportsTarget => true;
    /// <summary>
    /// Derived from HigherIsBetter: when higher values are better, a target is a floor; for costs
    /// it becomes a ceiling. Overriding HigherIsBetter alone keeps the two consistent.
    /// </summary>
    public override bool TargetIsMaximum => !HigherIsBetter;
}
