/*
 * Holds one employee's line in a payroll as bindable properties: payroll keys, employee and
 * department, salary, AFP, SFS, ISR and medical deductions, other income and discounts, loans,
 * commission, vacation, vehicle amount, bank account and the nested employee view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class DetalleViewModel : ObservableObject
{
    [ObservableProperty] public int tipoNominaId;
    [ObservableProperty] public int tipoNominaSecuencia;
    /// <summary>
    /// null! only silences the nullable warning; a new instance still holds null until the field is
    /// assigned.
    /// </summary>
    [ObservableProperty] public string ciaCodigo = null!;
    [ObservableProperty] public string empCod = null!;
    [ObservableProperty] public string empNom = null!;
    [ObservableProperty] public string depCodigo = null!;
    [ObservableProperty] public decimal empSue;
    [ObservableProperty] public decimal descAfp;
    [ObservableProperty] public decimal descSfs;
    [ObservableProperty] public decimal descIsr;
    [ObservableProperty] public decimal descSegMedico;
    [ObservableProperty] public decimal otrosIngresos;
    [ObservableProperty] public decimal otrosDescuentos;
    [ObservableProperty] public decimal montoParaIsr;
    [ObservableProperty] public decimal descPrestamos;
    [ObservableProperty] public decimal comision;
    [ObservableProperty] public decimal montoVacaciones;
    [ObservableProperty] public short vacaciones;
    [ObservableProperty] public string numcen = null!;
    [ObservableProperty] public string documentoNd = null!;
    /// <summary>
    /// This is the only optional amount besides Total, so null here means no vehicle amount, while
    /// the other amounts default to 0.
    /// </summary>
    [ObservableProperty] public decimal? montoVehiculo;
    [ObservableProperty] public decimal remuneracionesOtrosAgentes;
    [ObservableProperty] public string cuentaBancaria = null!;
    [ObservableProperty] public decimal sueldoSalario13;
    /// <summary>
    /// Null until it is assigned, so views that bind through it must allow for a missing employee.
    /// </summary>
    [ObservableProperty] public NomEmpleadoViewModel? nomEmpleado;
    /// <summary>
    /// Nullable and stored rather than computed, so it holds whatever total was assigned and
    /// changing the other amounts does not update it.
    /// </summary>
    [ObservableProperty] public decimal? total;
}
