/*
 * Holds one employee loan as bindable properties: document, employee, date, amount, installment,
 * number of payments, balance, type, bank and accounting codes, discount start date and the
 * payments made. EmpCod and PreMonto carry validation attributes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class NomPrestamoViewModel : ValidatableModel
{
    [ObservableProperty] public string? ciaCodigo;
    [ObservableProperty] public string? preDoc;
    /// <summary>
    /// Required fails on null or blank text, so leaving the employee unselected shows this message.
    /// </summary>
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string? empCod;
    [ObservableProperty] public DateOnly? preFecha;
    /// <summary>
    /// Any amount from 0.01 upward passes, while 0 and negative amounts fail with the message; a
    /// new loan starts at 0, so it is invalid until an amount is entered.
    /// </summary>
    [Range(typeof(decimal), "0.01", "79228162514264337593543950335", ErrorMessage = "El monto debe ser mayor que cero")] [ObservableProperty] public decimal preMonto;
    [ObservableProperty] public decimal preDescuento;
    [ObservableProperty] public int preCuotas;
    [ObservableProperty] public decimal preBalance;
    [ObservableProperty] public string? preNota;
    [ObservableProperty] public string? preTipo;
    [ObservableProperty] public string? preRefe;
    [ObservableProperty] public int tipoPrestamoId;
    [ObservableProperty] public int prestamoId;
    [ObservableProperty] public int? frecuenciaDescuento;
    [ObservableProperty] public string? codigoBanco;
    [ObservableProperty] public string? codigoFamilia;
    [ObservableProperty] public string? tipoTransaccionContable;
    [ObservableProperty] public int? idEgreso;
    [ObservableProperty] public DateOnly? preFechaInicioDescuento;
    [ObservableProperty] public string? documentoGenerado;
    /// <summary>
    /// Holds JaltaNix.Data.Models PrestamosPago entities, and it is null until it is assigned.
    /// </summary>
    [ObservableProperty] public ICollection<PrestamosPago>? prestamosPagos;
}
