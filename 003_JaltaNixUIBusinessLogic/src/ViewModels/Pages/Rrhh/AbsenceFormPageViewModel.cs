/*
 * Edits one employee absence of the session's company. Opening loads the absence type choices
 * first. Saving stamps the company, clears the employee and type objects, and hands the date range
 * to EmployeeRecords.CheckAsync, whose answer becomes the save's refusal message or null. Lookup
 * rows and report data are read separately, each through its own context.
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
/// One row of the absence search, read straight from the table's columns.
/// </summary>
public record AbsenceLookup(int IdAusencia, string EmpCod, DateOnly AusFecha, DateOnly AusFechaf);

/// <summary>
/// An absence of an employee of the session's company (AbsenceFormPage), from one date to another.
/// </summary>
public partial class AbsenceFormPageViewModel : FormPageViewModel<NomEmpAusencia, NomEmpAusenciaViewModel>
{
    [ObservableProperty] private List<NomTipoAusenciaViewModel> tiposAusencia = [];

    public NomEmpAusenciaViewModel? Ausencia { get => Item; set => Item = value; }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // Ausencia only mirrors Item, so its bindings are told to refresh whenever Item changes.
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Ausencia));
    }

    protected override Task<string?> CheckSaveAsync(NomEmpAusencia entity)
    {
        // The related employee and type objects are dropped next, so the save goes by the entity's
        // own columns and not by those objects; the range AusFecha to AusFechaf is passed on as
        // given.
        entity.CiaCodigo = SharedData.CiaCodigo;
        (entity.NomEmpleado, entity.IdTipoAusenciaNavigation) = (null!, null!);
        return EmployeeRecords.CheckAsync(entity.EmpCod, entity.AusFecha, entity.AusFechaf);
    }

    /// <summary>
    /// The type choices are loaded before the record opens.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadTipoAusenciaList();
        await base.OpenAsync(isNew);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeRecords.FindAsync(code);
        // An unknown code, or no open record, leaves the form as it is.
        if (employee == null || Item == null) return;
        (Item.EmpCod, Item.EmpNom) = (employee.EmpCod, employee.EmpNom);
    }

    public void SetNotifier(string? code)
    {
        if (code != null && Item != null) Item.AusNotificada = code;
    }

    public async Task<List<AbsenceLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // Only this company's absences, newest id first, projected to the four lookup columns
        // inside the query.
        return await context.NomEmpAusencias.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdAusencia)
            .Select(x => new AbsenceLookup(x.IdAusencia, x.EmpCod, x.AusFecha, x.AusFechaf)).ToListAsync();
    }

    public async Task LoadTipoAusenciaList() => TiposAusencia = Mapper.Map<List<NomTipoAusenciaViewModel>>(await EmployeeRecords.ListAsync<NomTipoAusencia>());

    /// <summary>
    /// Null until the absence is stored.
    /// </summary>
    public Task<DataTable?> ReportData() => IsNew || Item == null ? Task.FromResult<DataTable?>(null) : AbsenceDetailReportData.BuildAsync(Item);
}
