/*
 * Holds one link of an income type to an employee in a payroll sequence, with a Serial and an Id
 * as bindable ints.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class OtrosIngresoViewModel : ObservableObject
{
    [ObservableProperty] private int serial;
    [ObservableProperty] private int id;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int tipoSecuencia;
    [ObservableProperty] private int tipoId;
}
