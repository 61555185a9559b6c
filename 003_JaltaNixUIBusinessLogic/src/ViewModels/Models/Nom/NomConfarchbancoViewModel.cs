/*
 * Holds one bank-file setup for a company as bindable properties: bank, destination bank code,
 * e-mail, the company's code at the bank, send sequence, account, layout and method, plus the
 * company entity and the bank view model. Four of the text fields carry Required messages.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.Data.Models;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class NomConfarchbancoViewModel : ValidatableModel
{
    /// <summary>
    /// Required fails on null, empty or whitespace-only text, so an unselected bank gives this
    /// message.
    /// </summary>
    [Required(ErrorMessage = "Debe seleccionar el banco")] [ObservableProperty] private string bancCodigo;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? codBancodestino;
    [ObservableProperty] private string? correo;
    [Required(ErrorMessage = "El código de la empresa en el banco es obligatorio")] [ObservableProperty] private string? idCiaBanco;
    [Required(ErrorMessage = "La secuencia de envío es obligatoria")] [ObservableProperty] private string? secEnvio;
    [Required(ErrorMessage = "La cuenta bancaria es obligatoria")] [ObservableProperty] private string? cuentaBancaria;
    [ObservableProperty] private int? idLayout;
    [ObservableProperty] private string? metodo;
    /// <summary>
    /// Holds a JaltaNix.Data.Models entity and not a view model.
    /// </summary>
    [ObservableProperty] private SisCompania? ciaCodigoNavigation;
    /// <summary>
    /// Null until it is assigned; it sits next to BancCodigo, which is the field that gets
    /// validated.
    /// </summary>
    [ObservableProperty] private CxcBancoViewModel? cxcBanco;
}
