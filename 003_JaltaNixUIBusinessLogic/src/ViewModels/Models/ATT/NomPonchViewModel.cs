/*
 * Bindable day of an employee's punches: the employee and date, the schedule that applied,
 * expected, registered and balance times, and hours split by kind, all as strings, plus a list of
 * incidence texts.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class NomPonchViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private DateOnly ponFecha;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private string? ip;
    [ObservableProperty] private int ponSerial;
    [ObservableProperty] private string? esperadas;
    [ObservableProperty] private string? registradas;
    [ObservableProperty] private string? balance;
    [ObservableProperty] private EmpHorarioViewModel? empHorario;
    [ObservableProperty] private string? diaSemana;
    /// <summary>
    /// Starts as an empty list rather than null, so a newly created day shows no incidences.
    /// </summary>
    [ObservableProperty] private List<string> incidencias = [];
    [ObservableProperty] private string? rangosHoras;
    [ObservableProperty] private string? horasNormales;
    [ObservableProperty] private string? horasExtras;
    [ObservableProperty] private string? horasDobles;
    [ObservableProperty] private string? horasNocturnas;
    [ObservableProperty] private string? horasFestivas;
    [ObservableProperty] private string? horasTardanzas;
}
