/*
 * Holds one route as bindable properties: company code, int code, name and an optional decimal
 * RutaOrden.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;

public partial class CxcRutaViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private int rutaCodigo;
    [ObservableProperty] private string rutaNombre;
    [ObservableProperty] private decimal? rutaOrden;
}
