/*
 * Observable holder for one schedule's days and its work and rest start and end times, all kept as
 * strings with no validation of their own.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SofiaApi
{
    public partial class EmpHorarioDetalleApi : ObservableObject
    {
        [ObservableProperty] private int idHorario;
        [ObservableProperty] private string? empDias;
        [ObservableProperty] private string? inicioLabor;
        [ObservableProperty] private string? finalLabor;
        [ObservableProperty] private string? inicioDescanso;
        [ObservableProperty] private string? finalDescanso;
    }
}
