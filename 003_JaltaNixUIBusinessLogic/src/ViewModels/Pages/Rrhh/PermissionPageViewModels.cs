/*
 * Permissions of the session's company are listed newest first with their employee and type, and
 * edited in a form that also exposes its item as Permiso. On save, the form stamps the company,
 * defaults the vacation flag, derives the hours, minutes and day count, and checks the employee
 * and dates through EmployeeRecords. The form loads the type choices before opening a record,
 * fills the employee and the authorizer from picks, and lists the company's permissions for
 * lookup. Both pages build a detail report from the selected or open permission, or give null.
 */
using System.ComponentModel;
using System.Data;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// One row of the form's lookup, with the permission's id, its employee's code and name, and its
/// first and last dates.
/// </summary>
public record PermissionLookup(int Id, string? Codigo, string? Nombre, DateOnly FechaInicio, DateOnly FechaFinal);

/// <summary>
/// The company's permissions, newest first (PermissionViewPage).
/// </summary>
public class PermissionViewPageViewModel : ListPageViewModel<NomEmppermiso, NomEmppermisoViewModel>
{
    protected override IQueryable<NomEmppermiso> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomEmppermisos.Include(x => x.NomEmpleado).Include(x => x.IdTipopermisoNavigation)
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdPermiso);

    public Task<DataTable?> ReportData() => SelectedItem == null ? Task.FromResult<DataTable?>(null) : PermissionDetailReportData.BuildAsync(SelectedItem);
}

/// <summary>
/// A permission of an employee of the session's company (PermissionFormPage): its days run from the
/// first to the last date, its time from the start to the end hour.
/// </summary>
public partial class PermissionFormPageViewModel : FormPageViewModel<NomEmppermiso, NomEmppermisoViewModel>
{
    [ObservableProperty] private List<NomTippermisoViewModel> tiposPermiso = [];

    public NomEmppermisoViewModel? Permiso { get => Item; set => Item = value; }

    /// <summary>
    /// Permiso only wraps Item, so each change raised for Item is raised again for Permiso, which
    /// keeps bindings to either name current.
    /// </summary>
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Permiso));
    }

    protected override Task<string?> CheckSaveAsync(NomEmppermiso entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        // An unset vacation flag is stored as 'N'.
        if (entity.PermVacaciones == default) entity.PermVacaciones = 'N';
        // The time is the end hour minus the start hour, and it is zero when either hour fails to
        // parse. 08:30 to 11:15 gives 2 h 45 min, which is stored as "2" and "45". TimeOnly
        // subtraction wraps past midnight, so 22:00 to 02:00 gives 4 hours.
        var time = TimeOnly.TryParse(entity.PermHorai, out var start) && TimeOnly.TryParse(entity.PermHoraf, out var end) ? end - start : TimeSpan.Zero;
        (entity.PermTiempohora, entity.PermTiempominuto) = (time.Hours.ToString(), time.Minutes.ToString());
        // Both dates are counted, so a permission that starts and ends on one day gives 1.
        entity.DiaPermisos = entity.PermFechaf.DayNumber - entity.PermFechai.DayNumber + 1;
        (entity.NomEmpleado, entity.IdTipopermisoNavigation) = (null!, null!);
        // The refusal comes back when the employee is missing from the session's company or the
        // last date is before the first.
        return EmployeeRecords.CheckAsync(entity.EmpCod, entity.PermFechai, entity.PermFechaf);
    }

    /// <summary>
    /// The type choices are loaded before the record opens.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadTipoPermisoList();
        await base.OpenAsync(isNew);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeRecords.FindAsync(code);
        // A blank or unknown code, or no open record, changes nothing.
        if (employee == null || Item == null) return;
        (Item.EmpCod, Item.EmpNom) = (employee.EmpCod, employee.EmpNom);
    }

    public void SetAuthorizer(string? name)
    {
        // A null name, or no open record, keeps the authorizer already set.
        if (name != null && Item != null) Item.PermAutoriza = name;
    }

    public async Task<List<PermissionLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The projection reads the employee's name through the navigation inside the query, so no
        // Include is needed to fill Nombre.
        return await context.NomEmppermisos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdPermiso)
            .Select(x => new PermissionLookup(x.IdPermiso, x.EmpCod, x.NomEmpleado.EmpNom, x.PermFechai, x.PermFechaf)).ToListAsync();
    }

    public async Task LoadTipoPermisoList() => TiposPermiso = Mapper.Map<List<NomTippermisoViewModel>>(await EmployeeRecords.ListAsync<NomTippermiso>());

    /// <summary>
    /// A new permission, or no open record, gives no report.
    /// </summary>
    public Task<DataTable?> ReportData() => IsNew || Item == null ? Task.FromResult<DataTable?>(null) : PermissionDetailReportData.BuildAsync(Item);
}
