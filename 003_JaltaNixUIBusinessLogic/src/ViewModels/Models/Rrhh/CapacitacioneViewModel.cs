/*
 * Holds one training session as bindable properties: its period, institution id, date, hours,
 * course, note and instructors.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class CapacitacioneViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private DateOnly fechaInicio;
    [ObservableProperty] private DateOnly fechaFinal;
    [ObservableProperty] private int idCentro;
    [ObservableProperty] private DateOnly fecha;
    /// <summary>
    /// Hours are stored as a decimal, so partial hours such as 1.5 are allowed.
    /// </summary>
    [ObservableProperty] private decimal horas;
    [ObservableProperty] private string? curso;
    [ObservableProperty] private string? nota;
    [ObservableProperty] private string? intructores;
}
