using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// An employee and the schedule ScheduleAdjustmentFormPage moves it to.
/// </summary>
public partial class ScheduleAdjustmentRowViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private int? idHorario;
}
