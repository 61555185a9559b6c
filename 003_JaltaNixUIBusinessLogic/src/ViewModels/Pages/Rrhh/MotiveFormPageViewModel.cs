using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Recognition motives form (MotiveFormPage): no two rows with one name; no delete while in use.
/// </summary>
public partial class MotiveFormPageViewModel : FormPageViewModel<Motivo, MotivoViewModel>
{
    protected override Task<string?> CheckSaveAsync(Motivo entity) =>
        Refusals.IfAnyAsync<Motivo>(x => x.Descripcion == entity.Descripcion && x.Id != entity.Id, "Ya existe un motivo con esta descripción");

    protected override Task<string?> CheckDeleteAsync(Motivo entity) => MotiveViewPageViewModel.RefuseInUseAsync(entity.Id);
}
