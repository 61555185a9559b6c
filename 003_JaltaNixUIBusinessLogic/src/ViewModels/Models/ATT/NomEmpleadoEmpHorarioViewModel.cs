/*
 * Bindable employee-to-schedule link: company and employee codes, a schedule id and a
 * one-character Descripcion.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class NomEmpleadoEmpHorarioViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int idHorario;
    [ObservableProperty] private char? descripcion;
}
