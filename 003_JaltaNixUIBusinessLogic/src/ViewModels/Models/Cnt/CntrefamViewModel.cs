/*
 * Holds four bindable fields: three text keys and the single-char Estfam.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;

public partial class CntrefamViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string tiptra;
    [ObservableProperty] private string tipfam;
    [ObservableProperty] private char estfam;
}
