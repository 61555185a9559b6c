using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Event types list (EventTypeViewPage), which loads and refreshes it through LoadData.
/// </summary>
public partial class EventTypesViewPageViewModel : ListPageViewModel<TipoEvento, TipoEventoViewModel>
{
    [RelayCommand]
    public Task LoadData() => Load();
}
