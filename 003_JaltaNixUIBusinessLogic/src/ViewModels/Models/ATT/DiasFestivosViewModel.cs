/*
 * Bindable holiday record: a date, its description, an Id and a year number.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class DiasFestivosViewModel : ObservableObject
{
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private string? descripcion;
    [ObservableProperty] private int id;
    [ObservableProperty] private int ano;
}
