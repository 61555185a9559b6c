/*
 * Holds one income type as bindable properties: name, amount, status, account, a recurrence flag
 * and the short AFP, ISR, TSS and Regalia flags, plus IdSerial. Only the name carries a Required
 * message.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class TiposIngresoViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipo;
    [ObservableProperty] public string ciaCodigo = null!;
    [Required(ErrorMessage = "El nombre del tipo de ingreso es obligatorio")] [ObservableProperty] public string tipoNombre = null!;
    [ObservableProperty] public decimal tipoMonto;
    [ObservableProperty] public char tipoStatus;
    [ObservableProperty] public string cuentaIncentivo = null!;
    [ObservableProperty] public short tipoRecurrente;
    /// <summary>
    /// These flags are stored as short values, so the view converts them to and from checkboxes.
    /// </summary>
    [ObservableProperty] public short tipoAfp;
    [ObservableProperty] public short tipoIsr;
    [ObservableProperty] public short tipoTss;
    [ObservableProperty] public short tipoRegalia;
    [ObservableProperty] public int idSerial;
}
