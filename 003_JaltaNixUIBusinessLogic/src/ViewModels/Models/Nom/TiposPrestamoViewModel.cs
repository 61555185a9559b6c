/*
 * Holds one loan type as bindable properties: id, company, name, a short state flag and an
 * optional account. Only the name carries a Required message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class TiposPrestamoViewModel : ValidatableModel
{
    [ObservableProperty] public int tipoPrestamoId;
    [ObservableProperty] public string ciaCodigo = null!;
    /// <summary>
    /// null! only silences the nullable warning, so a new instance fails Required until a name is
    /// entered.
    /// </summary>
    [Required(ErrorMessage = "El nombre del tipo de préstamo es obligatorio")] [ObservableProperty] public string tipoPrestamoNombre = null!;
    [ObservableProperty] public short tipoPrestamoEstado;
    [ObservableProperty] public string? cuentaPrestamos;
}
