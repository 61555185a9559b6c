/*
 * Lists and edits the session company's cost centers. The list and the form share one delete rule,
 * RefuseInUseAsync, which refuses a center that a branch of the same company points to. The form
 * also loads the company's centers for lookups and loads a record by its number alone.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;

/// <summary>
/// Cost centers of the session's company; one that a branch hangs from is not deleted.
/// </summary>
public class CostCenterViewPageViewModel : ListPageViewModel<Cntrecen, CntrecenViewModel>
{
    /// <summary>
    /// Only the session company's cost centers are listed.
    /// </summary>
    protected override IQueryable<Cntrecen> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.Cntrecens.Where(x => x.CiaCodigo == SharedData.CiaCodigo);

    /// <summary>
    /// The form class owns the rule, so deleting from the list or from the form is refused in the
    /// same cases.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(Cntrecen entity) => CenterCostFormPageViewModel.RefuseInUseAsync(entity);
}

public class CenterCostFormPageViewModel : FormPageViewModel<Cntrecen, CntrecenViewModel>
{
    public CntrecenViewModel? Centro { get => Item; set => Item = value; }

    protected override Task<string?> CheckSaveAsync(Cntrecen entity)
    {
        // Only a null company code is replaced; a code already on the entity is kept.
        entity.CiaCodigo ??= SharedData.CiaCodigo;
        return Task.FromResult<string?>(null);
    }

    protected override Task<string?> CheckDeleteAsync(Cntrecen entity) => RefuseInUseAsync(entity);

    /// <summary>
    /// A branch matches only when both CiaCodigo and Numecen are equal, so another company's branch
    /// with the same number does not block the delete.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(Cntrecen entity) =>
        Refusals.IfAnyAsync<Sucursal>(s => s.CiaCodigo == entity.CiaCodigo && s.Numecen == entity.Numecen, Refusals.InUse);

    public async Task<List<CntrecenViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The rows are read without tracking from a context that lives only for this call, then
        // mapped to view models.
        return Mapper.Map<List<CntrecenViewModel>>(await context.Cntrecens.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }

    /// <summary>
    /// The session company is passed as the first key value, so callers supply only the cost center
    /// number.
    /// </summary>
    public Task LoadRecordAsync(string numecen) => LoadRecordAsync(SharedData.CiaCodigo, numecen);
}
