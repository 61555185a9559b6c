using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Medical-license types form (MedicalLicenseTypeFormPage): no two rows with one name; no delete while in use.
/// </summary>
public partial class MedicalLicenseTypeFormPageViewModel : FormPageViewModel<NomTiposLicenciasMedica, NomTiposLicenciasMedicaViewModel>
{
    protected override Task<string?> CheckSaveAsync(NomTiposLicenciasMedica entity) =>
        Refusals.IfAnyAsync<NomTiposLicenciasMedica>(x => x.TipoLicNombre == entity.TipoLicNombre && x.IdTipoLicencia != entity.IdTipoLicencia, "Ya existe un tipo de licencia con este nombre");

    protected override Task<string?> CheckDeleteAsync(NomTiposLicenciasMedica entity) => MedicalLicenseTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipoLicencia);
}
