/*
 * Holds one record keyed by company code and Numecen as bindable properties, with its creation
 * date, Estacen flag and the address, phone, slogan, logo and permit text used for display.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;

public partial class CntrecenViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string numecen;
    /// <summary>
    /// Nullable, so a record with no creation date shows as empty rather than as DateOnly's minimum
    /// value.
    /// </summary>
    [ObservableProperty] private DateOnly? fcrecen;
    [ObservableProperty] private string desccen;
    /// <summary>
    /// A single char, so a new instance holds '\0' until a value is assigned.
    /// </summary>
    [ObservableProperty] private char estacen;
    [ObservableProperty] private string encacen;
    [ObservableProperty] private string? centroDireccion;
    [ObservableProperty] private string? centroTelefonos;
    [ObservableProperty] private string? centroSlogan;
    [ObservableProperty] private string? centroLogo;
    [ObservableProperty] private string? permisoAmbiental;
}
