/*
 * Edits one employee admonition of the session's company. The type choices load before the record
 * opens. Saving stamps the company, fills in a missing date, clears the employee and type objects,
 * and passes the date to EmployeeRecords.CheckAsync, whose answer is returned as the save's
 * refusal or null. Lookup rows carry the employee's and type's names, and report data is built
 * only for a stored record.
 */
using System.ComponentModel;
using System.Data;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Nombre and TipoAmonestacion are filled through navigations in the lookup query.
/// </summary>
public record AdmonitionLookup(int Id, string Codigo, string? Nombre, string? TipoAmonestacion, DateOnly Fecha);

/// <summary>
/// An admonition of an employee of the session's company (AdmonitionFormPage); dated today when none is given.
/// </summary>
public partial class AdmonitionFormPageViewModel : FormPageViewModel<NomEmpAmonestacione, NomEmpAmonestacioneViewModel>
{
    [ObservableProperty] private List<NomTipoAmonestacionViewModel> tiposAmonestacion = [];

    public NomEmpAmonestacioneViewModel? Amonestacion { get => Item; set => Item = value; }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // Amonestacion only mirrors Item, so its bindings refresh whenever Item changes.
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Amonestacion));
    }

    protected override Task<string?> CheckSaveAsync(NomEmpAmonestacione entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        // An unset date is the DateOnly default (year 1), which is replaced by today.
        if (entity.AmoFecha == default) entity.AmoFecha = DateOnly.FromDateTime(DateTime.Today);
        (entity.NomEmpleado, entity.IdTipoAmonestacionNavigation) = (null!, null!);
        // One date serves as both ends of the range, so the check sees a span of a single day.
        return EmployeeRecords.CheckAsync(entity.EmpCod, entity.AmoFecha, entity.AmoFecha);
    }

    /// <summary>
    /// The type choices are loaded before the record opens.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadTipoAmonestacionList();
        await base.OpenAsync(isNew);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeRecords.FindAsync(code);
        if (employee == null || Item == null) return;
        Item.EmpCod = employee.EmpCod;
        // Unlike the absence form, the whole employee is mapped into NomEmpleado, not only code
        // and name.
        Item.NomEmpleado = Mapper.Map<NomEmpleadoViewModel>(employee);
    }

    public void SetNotifier(string? code)
    {
        if (code != null && Item != null) Item.AmoNotificada = code;
    }

    public async Task<List<AdmonitionLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The employee and type names are read inside the query's projection instead of by loading
        // the related entities.
        return await context.NomEmpAmonestaciones.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdAmonestacion)
            .Select(x => new AdmonitionLookup(x.IdAmonestacion, x.EmpCod, x.NomEmpleado.EmpNom, x.IdTipoAmonestacionNavigation.TipoAmoNombre, x.AmoFecha)).ToListAsync();
    }

    public async Task LoadTipoAmonestacionList() => TiposAmonestacion = Mapper.Map<List<NomTipoAmonestacionViewModel>>(await EmployeeRecords.ListAsync<NomTipoAmonestacion>());

    /// <summary>
    /// Null until the admonition is stored.
    /// </summary>
    public Task<DataTable?> ReportData() => IsNew || Item == null ? Task.FromResult<DataTable?>(null) : AdmonitionDetailReportData.BuildAsync(Item);
}
