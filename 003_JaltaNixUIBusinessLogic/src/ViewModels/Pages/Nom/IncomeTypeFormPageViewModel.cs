/*
 * Saves and deletes the session company's income types. The save check forces the company, fills a
 * null account, and refuses a name already used by another type of the company. The delete check
 * uses the list page's in-use rule.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// An income type of the session's company: unique name in the company, no delete while in use.
/// </summary>
public partial class IncomeTypeFormPageViewModel : FormPageViewModel<TiposIngreso, TiposIngresoViewModel>
{
    protected override async Task<string?> CheckSaveAsync(TiposIngreso entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        // A null incentive account becomes an empty string.
        entity.CuentaIncentivo ??= string.Empty;
        using var context = new JaltanixContext();
        // The record's own IdTipo is excluded, so an edit that keeps its name passes.
        return await context.TiposIngresos.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.TipoNombre == entity.TipoNombre && x.IdTipo != entity.IdTipo)
            ? "Ya existe un Ingreso con ese nombre" : null;
    }

    /// <summary>
    /// The same rule as the list page, so a delete from either is refused alike.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(TiposIngreso entity) => IncomeTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipo);

    public async Task<List<TiposIngresoViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // All of the company's types are read without tracking and mapped for a picker.
        return Mapper.Map<List<TiposIngresoViewModel>>(await context.TiposIngresos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }

    /// <summary>
    /// Item! expects a record to be open; the chosen account code replaces the current one.
    /// </summary>
    public void SetAccount(string code) => Item!.CuentaIncentivo = code;
}
