/*
 * Holds one bank as bindable properties, along with the list of NomConfarchbancoViewModel entries
 * linked to it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;

public partial class CxcBancoViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? bancCodigo;
    [ObservableProperty] private string? bancNombre;
    [ObservableProperty] private decimal? bancComision;
    [ObservableProperty] private string? usuario;
    [ObservableProperty] private string? usuaFecha;
    [ObservableProperty] private int idBanco;
    [ObservableProperty] private char bancDigito;
    /// <summary>
    /// Starts as an empty List and not null; a List raises no event when items are added, so only
    /// assigning a new list notifies bindings.
    /// </summary>
    [ObservableProperty] private List<NomConfarchbancoViewModel> nomConfarchbancos = new();
}
