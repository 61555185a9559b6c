/*
 * Lists and edits the branches of the session's company. The list query keeps only Sucursal rows
 * whose CiaCodigo equals SharedData.CiaCodigo. Before saving, the form gives a branch that has no
 * company code the session's company.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Config;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;

/// <summary>
/// Branches of the session's company, each under one of its cost centers.
/// </summary>
public class BranchViewPageViewModel : ListPageViewModel<Sucursal, SucursalViewModel>
{
    /// <summary>
    /// Rows are filtered only by company code.
    /// </summary>
    protected override IQueryable<Sucursal> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.Sucursals.Where(x => x.CiaCodigo == SharedData.CiaCodigo);
}

public class BranchFormPageViewModel : FormPageViewModel<Sucursal, SucursalViewModel>
{
    protected override Task<string?> CheckSaveAsync(Sucursal entity)
    {
        // ??= keeps a company code already on the entity, so only a branch with a null code takes
        // the session's company.
        entity.CiaCodigo ??= SharedData.CiaCodigo;
        // No other check is made, so the save is never refused here.
        return Task.FromResult<string?>(null);
    }
}
