/*
 * Holds six bindable fields, five strings and the int IdMoneda, each exposed through a generated
 * property that raises PropertyChanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;

public partial class CntrebatViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string cueban;
    [ObservableProperty] private string debban;
    [ObservableProperty] private string tipban;
    [ObservableProperty] private string cuecue;
    [ObservableProperty] private int idMoneda;
}
