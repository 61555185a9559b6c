using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>
/// Base paging para totales/promedios (3.1.4): icono de color + título + número + comparación + 3 detalles (subtítulo/tooltip, pie, flecha %+trend). Cada KPI sólo llama al ctor.
/// </summary>
public abstract partial class TitledWidget : WidgetBase
{
    #region Propriedades

    [ObservableProperty] private string subtitle;

    /// <summary>Título del '?' (detalle) — no se bindea directo en la cabecera para no chocar con el título de la card.</summary>
    public string Title { get; }

    public string AccentColor { get; }

    #endregion

    #region Constructor
    
    /// <summary>
    /// Title and colour are fixed at construction and have no setters, so they stay the same for
    /// the life of the widget.
    /// </summary>
    protected TitledWidget(WidgetSize size, WidgetType type, string title, string accentColor) : base(size, type)
    {
        Title = title;
        AccentColor = accentColor;
    }
    
    #endregion

    #region Métodos Override

    /// <summary>
    /// Every titled widget offers a detail view, so subclasses need not turn it on one by one.
    /// </summary>
    public override bool HasDetail => true;

    #endregion
}
