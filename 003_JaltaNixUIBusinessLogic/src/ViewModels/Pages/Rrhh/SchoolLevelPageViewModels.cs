using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// School levels are listed and kept through the bases; one that an employee uses is not deleted.
/// </summary>
public class SchoolLevelViewPageViewModel : ListPageViewModel<NomNivelesAcademico, NomNivelesAcademicoViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomNivelesAcademico entity) => SchoolLevelFormPageViewModel.RefuseInUseAsync(entity);
}

public class SchoolLevelFormPageViewModel : FormPageViewModel<NomNivelesAcademico, NomNivelesAcademicoViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomNivelesAcademico entity) => RefuseInUseAsync(entity);

    internal static Task<string?> RefuseInUseAsync(NomNivelesAcademico entity) =>
        Refusals.IfAnyAsync<NomEmpleado>(e => e.NivelId == entity.NivelId, Refusals.InUse);
}
