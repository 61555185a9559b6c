/*
 * Holds one discount type as bindable properties: name, amount, status char, recurrence flag and
 * account. Only the name carries a Required message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class TiposDescuentoViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipo;
    [ObservableProperty] public string ciaCodigo = null!;
    /// <summary>
    /// null! only silences the nullable warning, so a new instance starts at null and fails
    /// Required until a name is typed.
    /// </summary>
    [Required(ErrorMessage = "El nombre del tipo de descuento es obligatorio")] [ObservableProperty] public string tipoNombre = null!;
    [ObservableProperty] public decimal tipoMonto;
    [ObservableProperty] public char tipoStatus;
    [ObservableProperty] public short tipoRecurrente;
    [ObservableProperty] public string cuentaDescuento = null!;
}
