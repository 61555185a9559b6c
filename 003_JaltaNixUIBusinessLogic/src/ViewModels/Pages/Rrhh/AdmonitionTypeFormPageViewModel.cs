using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Admonition type form (AdmonitionTypeFormPage): no two types with one name; no delete while in use.
/// </summary>
public partial class AdmonitionTypeFormPageViewModel : FormPageViewModel<NomTipoAmonestacion, NomTipoAmonestacionViewModel>
{
    protected override Task<string?> CheckSaveAsync(NomTipoAmonestacion entity) =>
        Refusals.IfAnyAsync<NomTipoAmonestacion>(x => x.TipoAmoNombre == entity.TipoAmoNombre && x.IdTipoAmonestacion != entity.IdTipoAmonestacion,
            "Ya existe un tipo de amonestación con este nombre");

    protected override Task<string?> CheckDeleteAsync(NomTipoAmonestacion entity) =>
        AdmonitionTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipoAmonestacion);
}
