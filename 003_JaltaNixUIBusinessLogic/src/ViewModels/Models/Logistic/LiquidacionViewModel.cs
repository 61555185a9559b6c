/*
 * Holds one Liquidacion as bindable properties: its dates, delivery person and route ids, optional
 * packing list and collection links, Estado, and the nested delivery person and route view models.
 * It also carries IsCheck for row selection and its document and timestamp.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;

public partial class LiquidacionViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private DateOnly fechaCreacion;
    [ObservableProperty] private DateOnly fechaInicio;
    [ObservableProperty] private int idRepartidor;
    [ObservableProperty] private int? facturaPacklistId;
    [ObservableProperty] private int? cxcRelacionCobroId;
    [ObservableProperty] private int rutaCodigo;
    /// <summary>
    /// Nullable char, so null means no state has been set, which is a different value from '\0'.
    /// </summary>
    [ObservableProperty] private char? estado;
    /// <summary>
    /// Holds JaltaNix.Data.Models entities directly rather than view models; it starts as an empty
    /// list, but the type still allows null.
    /// </summary>
    [ObservableProperty] private List<LiquidacionDetalle>? liquidacionDetalles = new();
    [ObservableProperty] private CxcRepartidoreViewModel? cxcRepartidoreView;
    [ObservableProperty] private CxcRutaViewModel? rutaCodigoNavigation;
    /// <summary>
    /// A flag kept only on the view model, used to tick rows in a list.
    /// </summary>
    [ObservableProperty] private bool isCheck;
    [ObservableProperty] private string? documento;
    [ObservableProperty] private DateTime? fecha;
}
