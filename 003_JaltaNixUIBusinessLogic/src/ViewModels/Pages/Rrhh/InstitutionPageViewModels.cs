using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Training institutions are listed and kept through the bases; one that a training uses is not deleted.
/// </summary>
public class InstitutionViewPageViewModel : ListPageViewModel<Centro, CentroViewModel>
{
    protected override Task<string?> CheckDeleteAsync(Centro entity) => InstitutionFormPageViewModel.RefuseInUseAsync(entity);
}

public class InstitutionFormPageViewModel : FormPageViewModel<Centro, CentroViewModel>
{
    protected override Task<string?> CheckDeleteAsync(Centro entity) => RefuseInUseAsync(entity);

    internal static Task<string?> RefuseInUseAsync(Centro entity) =>
        Refusals.IfAnyAsync<Capacitacione>(t => t.IdCentro == entity.Id, Refusals.InUse);
}
