/*
 * Positions of the session's company are listed by the list page, whose query keeps only that
 * company's rows, and edited in the form, which gives a position without a company the session's
 * before saving. Both pages refuse a delete through one shared check that looks for any employee
 * holding the position.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Positions of the session's company; one that an employee holds is not deleted.
/// </summary>
public class ChargeViewPageViewModel : ListPageViewModel<NomCargo, NomCargoViewModel>
{
    protected override IQueryable<NomCargo> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomCargos.Where(x => x.CiaCodigo == SharedData.CiaCodigo);

    protected override Task<string?> CheckDeleteAsync(NomCargo entity) => ChargeFormPageViewModel.RefuseInUseAsync(entity);
}

public class ChargeFormPageViewModel : FormPageViewModel<NomCargo, NomCargoViewModel>
{
    protected override Task<string?> CheckSaveAsync(NomCargo entity)
    {
        // The ??= keeps a company already set on the position and fills only an empty one;
        // returning null lets the save go on.
        entity.CiaCodigo ??= SharedData.CiaCodigo;
        return Task.FromResult<string?>(null);
    }

    protected override Task<string?> CheckDeleteAsync(NomCargo entity) => RefuseInUseAsync(entity);

    /// <summary>
    /// The list and the form both call this, so a delete gets the same refusal from either page.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(NomCargo entity) =>
        Refusals.IfAnyAsync<NomEmpleado>(e => e.CargoId == entity.CargoId, Refusals.InUse);
}
