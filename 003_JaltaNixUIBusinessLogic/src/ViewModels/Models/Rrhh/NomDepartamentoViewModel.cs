/*
 * A department row with a code, a name, a status character and a long list of optional account
 * strings, each exposed by the source generator as an observable property. The fields are public,
 * so code that writes a field directly skips the generated setter and raises no PropertyChanged.
 * depNombre carries the only DataAnnotations rule. depCodigo is declared non-nullable but starts
 * as null through null!.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomDepartamentoViewModel : ValidatableModel
{
    [ObservableProperty] public string? ciaCodigo;
    [ObservableProperty] public string depCodigo = null!;
    [Required(ErrorMessage = "El nombre del departamento es obligatorio")] [ObservableProperty] public string depNombre = null!;
    /// <summary>
    /// A fresh instance holds the char default '\0' until a status is assigned.
    /// </summary>
    [ObservableProperty] public char depStatus;
    [ObservableProperty] public string? depCtasue;
    [ObservableProperty] public string? depCtaafp;
    [ObservableProperty] public string? depCtaseg;
    [ObservableProperty] public string? depCtaisr;
    [ObservableProperty] public string? depCtacoop;
    [ObservableProperty] public string? depCtafac;
    [ObservableProperty] public string? depCtapres;
    [ObservableProperty] public string? depCtafact;
    [ObservableProperty] public string? depCtaotra;
    [ObservableProperty] public string? depCtaext;
    [ObservableProperty] public string? depCtaveh;
    [ObservableProperty] public string? depCtaaho;
    [ObservableProperty] public string? depCtasmed;
    [ObservableProperty] public string? depCtainc;
    [ObservableProperty] public string? numcen;
    [ObservableProperty] public string? depCtahoranocturna;
    [ObservableProperty] public string? depCtaavancesueldo;
    [ObservableProperty] public string? depSueneto;
    [ObservableProperty] public string? cuentaSueldo;
    [ObservableProperty] public string? cuentaAfp;
    [ObservableProperty] public string? cuentaSfs;
    [ObservableProperty] public string? cuentaSeg;
    [ObservableProperty] public string? cuentaIsr;
    [ObservableProperty] public string? cuentaComision;
    [ObservableProperty] public string? cuentaVacaciones;
    [ObservableProperty] public string? depCtacomision;
    [ObservableProperty] public string? cuentaMontoVehiculo;
    [ObservableProperty] public string? numaux;
    /// <summary>
    /// An integer id kept apart from depCodigo; it reads 0 until set.
    /// </summary>
    [ObservableProperty] public int id;
}
