/*
 * Holds one delivery person as bindable properties: company and own codes, a name, an int Id, an
 * optional employee code and an optional decimal user id.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;

public partial class CxcRepartidoreViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string repCodigo;
    [ObservableProperty] private string repNombre;
    [ObservableProperty] private int id;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private decimal? usuarioId;
}
