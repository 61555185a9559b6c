using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Nationalities are listed and kept through the bases; one that an employee uses is not deleted.
/// </summary>
public class NationalityViewPageViewModel : ListPageViewModel<NomNacionalidade, NomNacionalidadeViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomNacionalidade entity) => NationalityFormPageViewModel.RefuseInUseAsync(entity);
}

public class NationalityFormPageViewModel : FormPageViewModel<NomNacionalidade, NomNacionalidadeViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomNacionalidade entity) => RefuseInUseAsync(entity);

    internal static Task<string?> RefuseInUseAsync(NomNacionalidade entity) =>
        Refusals.IfAnyAsync<NomEmpleado>(e => e.NacionalidadId == entity.NacionalidadId, Refusals.InUse);
}
