/*
 * Lists the session company's sanctions, highest id first, with each one's employee and sanction
 * type loaded, and builds the report table for the selected sanction.
 */
using System.Data;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// The company's sanctions, newest first (SanctionsViewPage).
/// </summary>
public class SanctionsViewPageViewModel : ListPageViewModel<NomEmpSancione, NomEmpSancioneViewModel>
{
    /// <summary>
    /// Both navigations are included so each list row can show the employee and the sanction type;
    /// the company filter keeps the list to the session's company.
    /// </summary>
    protected override IQueryable<NomEmpSancione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomEmpSanciones.Include(x => x.NomEmpleado).Include(x => x.IdTipoSancionNavigation)
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdSancion);

    /// <summary>
    /// Clears the employee and type objects that Query loaded, so the entity goes on to the delete
    /// without them; returning null lets the delete go ahead.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(NomEmpSancione entity)
    {
        (entity.NomEmpleado, entity.IdTipoSancionNavigation) = (null, null!);
        return Task.FromResult<string?>(null);
    }

    /// <summary>
    /// Null while nothing is selected; otherwise SanctionDetailReportData builds the table for the
    /// selected sanction.
    /// </summary>
    public Task<DataTable?> ReportData() => SelectedItem == null ? Task.FromResult<DataTable?>(null) : SanctionDetailReportData.BuildAsync(SelectedItem);
}
