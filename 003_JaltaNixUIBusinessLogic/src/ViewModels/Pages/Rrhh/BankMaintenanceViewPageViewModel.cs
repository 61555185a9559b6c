/*
 * Lists the company's banks and refuses to delete one still in use; the bank form reuses the same
 * check.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Banks of the session's company (BankMaintenanceViewPage): a bank that employees or a bank file
/// layout use is not deleted.
/// </summary>
public partial class BankMaintenanceViewPageViewModel : ListPageViewModel<CxcBanco, CxcBancoViewModel>
{
    /// <summary>
    /// The filter criteria are not applied; only the company limits the rows.
    /// </summary>
    protected override IQueryable<CxcBanco> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.CxcBancos.Where(b => b.CiaCodigo == SharedData.CiaCodigo);

    protected override Task<string?> CheckDeleteAsync(CxcBanco entity) => RefuseInUseAsync(entity);

    /// <summary>
    /// The layout query runs only when no employee uses the bank: if an employee does, the first
    /// test returns InUse and ?? skips the second. A bank used by neither gives null, and the
    /// delete goes on.
    /// </summary>
    internal static async Task<string?> RefuseInUseAsync(CxcBanco bank) =>
        await Refusals.IfAnyAsync<NomEmpleado>(e => e.CiaCodigo == bank.CiaCodigo && e.BancCodigo == bank.BancCodigo, Refusals.InUse)
        ?? await Refusals.IfAnyAsync<NomConfarchbanco>(c => c.CiaCodigo == bank.CiaCodigo && c.BancCodigo == bank.BancCodigo, Refusals.InUse);
}
