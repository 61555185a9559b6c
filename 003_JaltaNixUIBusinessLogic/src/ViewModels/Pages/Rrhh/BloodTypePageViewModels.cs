using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Blood types are listed and kept through the bases; one that an employee uses is not deleted.
/// </summary>
public class BloodTypeViewPageViewModel : ListPageViewModel<NomTipoSangre, NomTipoSangreViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomTipoSangre entity) => BloodTypeFormPageViewModel.RefuseInUseAsync(entity);
}

public class BloodTypeFormPageViewModel : FormPageViewModel<NomTipoSangre, NomTipoSangreViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomTipoSangre entity) => RefuseInUseAsync(entity);

    internal static Task<string?> RefuseInUseAsync(NomTipoSangre entity) =>
        Refusals.IfAnyAsync<NomEmpleado>(e => e.IdSangre == entity.IdSangre, Refusals.InUse);
}
