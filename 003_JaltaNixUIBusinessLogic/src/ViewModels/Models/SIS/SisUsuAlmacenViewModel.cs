/*
 * Bindable row that ties a user, a company and a warehouse, keeping each as a code string or a
 * nested view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
public partial class  SisUsuAlmacenViewModel : ObservableObject
{
    /// <summary>
    /// Id starts at 0, and the generated Id setter notifies only when a different value is
    /// assigned.
    /// </summary>
    [ObservableProperty] int id = 0;
    [ObservableProperty] decimal usuaItem;
    [ObservableProperty] SisUsuarioViewModel sisUsuario;
    [ObservableProperty] string ciaCodigo;
    [ObservableProperty] SisCompaniaViewModel sisCompania;
    [ObservableProperty] string almaCodigo;
    [ObservableProperty] InvAlmaceneViewModel invAlmacen;
    [ObservableProperty] bool predeterminado;
    [ObservableProperty] bool added;
}
