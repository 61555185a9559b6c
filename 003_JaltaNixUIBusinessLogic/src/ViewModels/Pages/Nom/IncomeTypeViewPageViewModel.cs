/*
 * Lists the session company's income types, newest first. A type referenced by other income or by
 * a recurring income cannot be deleted, and the form page reuses the same rule.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// The company's income types; one that other income or a recurring income uses is not deleted.
/// </summary>
public partial class IncomeTypeViewPageViewModel : ListPageViewModel<TiposIngreso, TiposIngresoViewModel>
{
    /// <summary>
    /// Ordered by IdTipo descending.
    /// </summary>
    protected override IQueryable<TiposIngreso> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.TiposIngresos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdTipo);

    protected override Task<string?> CheckDeleteAsync(TiposIngreso entity) => RefuseInUseAsync(entity.IdTipo);

    /// <summary>
    /// Both tables are matched by type id alone, with no company filter; the second query runs only
    /// when the first finds nothing.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.RefuseIf(async context =>
        await context.OtrosIngresos.AnyAsync(x => x.TipoId == id) || await context.IngresosRecurrentes.AnyAsync(x => x.TipoIngresoId == id));
}
