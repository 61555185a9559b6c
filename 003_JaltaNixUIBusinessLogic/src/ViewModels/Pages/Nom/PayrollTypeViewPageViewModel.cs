/*
 * Lists the session company's payroll types in Id order and refuses to delete one that is still in
 * use. The form page calls the same static check.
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
/// The company's payroll types; one that an employee or a payroll uses is not deleted.
/// </summary>
public partial class PayrollTypeViewPageViewModel : ListPageViewModel<TiposNomina, TiposNominaViewModel>
{
    protected override IQueryable<TiposNomina> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderBy(x => x.Id);

    protected override Task<string?> CheckDeleteAsync(TiposNomina entity) => RefuseInUseAsync(entity.Id);

    /// <summary>
    /// In use means an employee has this TipoNominaId or a payroll header (Encabezado) has this Id.
    /// Neither query filters by company. The first query already true skips the second.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.RefuseIf(async context =>
        await context.NomEmpleados.AnyAsync(x => x.TipoNominaId == id) || await context.Encabezados.AnyAsync(x => x.Id == id));
}
