using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Recognition motives (MotiveViewPage): a row that Reconocimiento still uses is not deleted.
/// </summary>
public partial class MotiveViewPageViewModel : ListPageViewModel<Motivo, MotivoViewModel>
{
    protected override Task<string?> CheckDeleteAsync(Motivo entity) => RefuseInUseAsync(entity.Id);

    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.IfAnyAsync<Reconocimiento>(x => x.IdMotivo == id, Refusals.InUse);
}
