/*
 * Edits one advance type of the session's company. Before a save it stamps the company and refuses
 * a name that another type of the same company already uses. Before a delete it defers to the list
 * page's shared in-use check. It also serves the lookup list and sets the account code chosen for
 * the type.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// An advance type of the session's company: unique name in the company, no delete while in use.
/// </summary>
public partial class LoanTypeFormPageViewModel : FormPageViewModel<TiposPrestamo, TiposPrestamoViewModel>
{
    protected override async Task<string?> CheckSaveAsync(TiposPrestamo entity)
    {
        // Stamped before the duplicate check, so the query compares against the session's company.
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        // Excluding the entity's own TipoPrestamoId lets an existing type be saved again under its
        // unchanged name.
        return await context.TiposPrestamos.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.TipoPrestamoNombre == entity.TipoPrestamoNombre && x.TipoPrestamoId != entity.TipoPrestamoId)
            ? "Ya existe un tipo de avance con ese nombre" : null;
    }

    protected override Task<string?> CheckDeleteAsync(TiposPrestamo entity) => LoanTypeViewPageViewModel.RefuseInUseAsync(entity.TipoPrestamoId);

    public async Task<List<TiposPrestamoViewModel>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // Only this company's types are listed, read without tracking and mapped to view models.
        return Mapper.Map<List<TiposPrestamoViewModel>>(await context.TiposPrestamos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }

    /// <summary>
    /// Item must already be loaded, because a null Item throws here.
    /// </summary>
    public void SetAccount(string code) => Item!.CuentaPrestamos = code;
}
