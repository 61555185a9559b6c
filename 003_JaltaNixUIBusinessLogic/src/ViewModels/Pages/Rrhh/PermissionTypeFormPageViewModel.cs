using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Permission types form (PermissionTypeFormPage): no two rows with one name; no delete while in use.
/// </summary>
public partial class PermissionTypeFormPageViewModel : FormPageViewModel<NomTippermiso, NomTippermisoViewModel>
{
    protected override Task<string?> CheckSaveAsync(NomTippermiso entity) =>
        Refusals.IfAnyAsync<NomTippermiso>(x => x.TipopNombre == entity.TipopNombre && x.IdTipopermiso != entity.IdTipopermiso, "Ya existe un tipo de permiso con este nombre");

    protected override Task<string?> CheckDeleteAsync(NomTippermiso entity) => PermissionTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipopermiso);
}
