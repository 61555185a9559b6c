/*
 * Supplies the list page with the session company's per-capita discount rows by overriding the
 * base list page's query hook.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// The company's per-capita (insurance) discounts, one row per employee.
/// </summary>
public partial class InsuranceDiscountViewPageViewModel : ListPageViewModel<DescuentoSeguro, DescuentoSeguroViewModel>
{
    /// <summary>
    /// Rows of other companies are kept out, and descending Id puts the most recently numbered
    /// discount first.
    /// </summary>
    protected override IQueryable<DescuentoSeguro> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.DescuentoSeguros.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Id);
}
