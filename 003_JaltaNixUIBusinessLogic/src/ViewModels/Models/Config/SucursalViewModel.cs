/*
 * Holds one branch under a company and Numecen as bindable properties: its code, description,
 * creation date, Estasuc flag and the logo, address, slogan, phone and environmental text shown
 * for it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Config;

public partial class SucursalViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string numecen;
    [ObservableProperty] private string codigoSucursal;
    [ObservableProperty] private string dessuc;
    [ObservableProperty] private string encasuc;
    [ObservableProperty] private DateOnly? fcresuc;
    /// <summary>
    /// A single char, so a new instance holds '\0' until a value is assigned.
    /// </summary>
    [ObservableProperty] private char estasuc;
    [ObservableProperty] private string sucursalLogo;
    [ObservableProperty] private string sucursalDireccion;
    [ObservableProperty] private string sucursalSlogan;
    [ObservableProperty] private string sucursalTelefonos;
    [ObservableProperty] private string sucursalAmbiental;
}
