/*
 * An identification type with an integer id and a name string, observable only.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class TipoIdentificacionViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string tipoIdent;
}
