/*
 * One day of a schedule, of which EmpHorarioViewModel starts with seven: the day, its work and
 * break times as strings, and a subtotal both as a string and as a TimeSpan.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class EmpHorariosDetalleViewModel : ObservableObject
{
    [ObservableProperty] private int idHorario;
    [ObservableProperty] private string? empDias;
    [ObservableProperty] private string? inicioLabor;
    [ObservableProperty] private string? finalLabor;
    [ObservableProperty] private string? inicioDescanso;
    [ObservableProperty] private string? finalDescanso;
    [ObservableProperty] private string? subTotal;
    [ObservableProperty] private TimeSpan subTotalHoras;
}
