/*
 * Lists the session company's advance types in Id order. It refuses to delete any type that an
 * advance (NomPrestamo) still references, and the form page reuses the same refusal.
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
/// The company's advance (loan) types; one that an advance uses is not deleted.
/// </summary>
public partial class LoanTypeViewPageViewModel : ListPageViewModel<TiposPrestamo, TiposPrestamoViewModel>
{
    protected override IQueryable<TiposPrestamo> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.TiposPrestamos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderBy(x => x.TipoPrestamoId);

    protected override Task<string?> CheckDeleteAsync(TiposPrestamo entity) => RefuseInUseAsync(entity.TipoPrestamoId);

    /// <summary>
    /// The predicate tests only TipoPrestamoId. When it matches, Refusals.InUse is the message the
    /// delete gets back.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int id) =>
        Refusals.IfAnyAsync<NomPrestamo>(x => x.TipoPrestamoId == id, Refusals.InUse);
}
