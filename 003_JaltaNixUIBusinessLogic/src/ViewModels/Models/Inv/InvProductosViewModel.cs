/*
 * Exposes a single bindable int, Recno.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;

public partial class InvProductosViewModel : ObservableObject
{
    [ObservableProperty] private int recno;
}
