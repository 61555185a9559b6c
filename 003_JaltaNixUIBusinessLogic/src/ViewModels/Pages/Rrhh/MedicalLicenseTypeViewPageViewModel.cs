using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Medical-license types (MedicalLicenseTypeViewPage): a row that NomLicenciasMedica still uses is not deleted.
/// </summary>
public partial class MedicalLicenseTypeViewPageViewModel : ListPageViewModel<NomTiposLicenciasMedica, NomTiposLicenciasMedicaViewModel>
{
    protected override Task<string?> CheckDeleteAsync(NomTiposLicenciasMedica entity) => RefuseInUseAsync(entity.IdTipoLicencia);

    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.IfAnyAsync<NomLicenciasMedica>(x => x.IdTipoLicencia == id, Refusals.InUse);
}
