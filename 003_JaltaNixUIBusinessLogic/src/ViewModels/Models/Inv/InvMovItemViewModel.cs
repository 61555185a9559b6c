/*
 * Exposes a single bindable long, ItemSerial.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;

public partial class InvMovItemViewModel : ObservableObject
{
    [ObservableProperty] private long itemSerial;
}
