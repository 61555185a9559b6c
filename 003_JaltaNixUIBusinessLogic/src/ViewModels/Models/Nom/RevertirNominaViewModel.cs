using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

/// <summary>
/// The payroll to reverse and what the reversal also undoes: the arguments of nom.fn_revertir_nomina.
/// </summary>
public partial class RevertirNominaViewModel : ObservableObject
{
    [ObservableProperty] private EncabezadoViewModel encabezado = new();
    [ObservableProperty] private bool borrarPrestamos;
    [ObservableProperty] private bool borrarIngresos;
    [ObservableProperty] private bool borrarDescuentos;
    [ObservableProperty] private bool borrarComisiones;
    [ObservableProperty] private bool borrarFacturaCxC;
    [ObservableProperty] private bool anularNDGenerada;
}
