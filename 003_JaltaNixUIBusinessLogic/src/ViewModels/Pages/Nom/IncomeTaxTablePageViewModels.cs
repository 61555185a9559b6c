/*
 * Lists and edits the session company's ISR tables. The list orders them by Desdef, newest first,
 * and the form refuses a new table whose code already exists in the company.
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
/// The company's ISR tables (income brackets and their rates).
/// </summary>
public partial class IncomeTaxTableViewPageViewModel : ListPageViewModel<NomTablaisr, NomTablaisrViewModel>
{
    /// <summary>
    /// Ordered by Desdef descending.
    /// </summary>
    protected override IQueryable<NomTablaisr> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomTablaisrs.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Desdef);
}

/// <summary>
/// An ISR table of the session's company, one per code.
/// </summary>
public partial class IncomeTaxTableFormPageViewModel : FormPageViewModel<NomTablaisr, NomTablaisrViewModel>
{
    protected override async Task<string?> CheckSaveAsync(NomTablaisr entity)
    {
        // The company is overwritten before the duplicate query uses it.
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        // The duplicate query runs only when IsNew is true; because of &&, an edit is never
        // refused for matching its own stored row.
        return IsNew && await context.NomTablaisrs.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.Codigo == entity.Codigo)
            ? "Ya existe una tabla con ese código" : null;
    }
}
