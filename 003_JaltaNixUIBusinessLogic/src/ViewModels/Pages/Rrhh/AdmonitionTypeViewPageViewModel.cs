using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Admonition types (AdmonitionTypeViewPage): a type an employee admonition uses is not deleted.
/// </summary>
public partial class AdmonitionTypeViewPageViewModel : ListPageViewModel<NomTipoAmonestacion, NomTipoAmonestacionViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomTipoAmonestacion entity) => RefuseInUseAsync(entity.IdTipoAmonestacion);

    internal static Task<string?> RefuseInUseAsync(int id) =>
        Refusals.IfAnyAsync<NomEmpAmonestacione>(x => x.IdTipoAmonestacion == id, Refusals.InUse);
}
