/*
 * Exposes a single bindable int, IdUnidad.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;

public partial class InvUnidadesViewModel : ObservableObject
{
    [ObservableProperty] private int idUnidad;
}
