using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Permission types (PermissionTypeViewPage): a row that NomEmppermiso still uses is not deleted.
/// </summary>
public partial class PermissionTypeViewPageViewModel : ListPageViewModel<NomTippermiso, NomTippermisoViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomTippermiso entity) => RefuseInUseAsync(entity.IdTipopermiso);

    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.IfAnyAsync<NomEmppermiso>(x => x.IdTipopermiso == id, Refusals.InUse);
}
