/*
 * Lists the session company's commissions, newest first. The list narrows to one employee when
 * SearchText holds an employee code, and the Search command reloads it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// The company's commissions, narrowed to one employee when the payroll page opens it.
/// </summary>
public partial class CommissionViewPageViewModel : ListPageViewModel<Comisione, ComisioneViewModel>
{
    /// <summary>
    /// This is an exact employee code; null or empty shows every commission of the company.
    /// </summary>
    [ObservableProperty] private string? searchText;

    /// <summary>
    /// Reloads the list with the current SearchText.
    /// </summary>
    [RelayCommand]
    private Task Search() => Load();

    /// <summary>
    /// The SearchText test sits inside the expression, so blank text drops the employee filter.
    /// Rows are ordered by IdComision descending.
    /// </summary>
    protected override IQueryable<Comisione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.Comisiones.Where(x => x.CiaCodigo == SharedData.CiaCodigo && (string.IsNullOrEmpty(SearchText) || x.EmpCod == SearchText)).OrderByDescending(x => x.IdComision);
}
