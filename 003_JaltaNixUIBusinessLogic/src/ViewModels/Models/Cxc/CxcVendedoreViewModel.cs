/*
 * Holds one seller's record as bindable state for the UI layer. The CommunityToolkit source
 * generator turns each private field marked ObservableProperty into a public property that raises
 * PropertyChanged when its value changes, which is why the class is partial. Writing through the
 * generated properties notifies bound views, while assigning the fields directly does not.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;

public partial class CxcVendedoreViewModel : ObservableObject
{
    /// <summary>
    /// Generated property names capitalize the field's first letter, so ciaCodigo is exposed as
    /// CiaCodigo.
    /// </summary>
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string vendCodigo;
    [ObservableProperty] private string vendNombre;
    [ObservableProperty] private string vendDireccion;
    [ObservableProperty] private string vendTelefono;
    [ObservableProperty] private string vendBeeper;
    [ObservableProperty] private decimal vendComision;
    [ObservableProperty] private string usuario;
    [ObservableProperty] private string usuaFecha;
    [ObservableProperty] private decimal vendEstado;
    /// <summary>
    /// The nullable types here and on vendPormayor keep "no value" distinct from zero or false.
    /// </summary>
    [ObservableProperty] private short? vendTipo;
    [ObservableProperty] private bool? vendPormayor;
    [ObservableProperty] private decimal vendDescuento;
    [ObservableProperty] private short vendTipoventa;
    /// <summary>
    /// Only the string fields declared string? are annotated as allowed to hold no value.
    /// </summary>
    [ObservableProperty] private string? almaCodigo;
    [ObservableProperty] private decimal vendPrecio;
    [ObservableProperty] private string? vendSecuenciaRi;
    [ObservableProperty] private string? vendSecuenciaPedidos;
    [ObservableProperty] private string? vendSecuenciaNc;
    [ObservableProperty] private string? vendSecuenciaSolCredito;
    [ObservableProperty] private string? vendSecuenciaVisitas;
    [ObservableProperty] private string? vendSecuenciaTiposVisitas;
    [ObservableProperty] private string empCod;
    [ObservableProperty] private int idSupervisor;
    [ObservableProperty] private int idParametrocomision;
    [ObservableProperty] private string vendClave;
    [ObservableProperty] private string? linkFotoVendedor;
}
