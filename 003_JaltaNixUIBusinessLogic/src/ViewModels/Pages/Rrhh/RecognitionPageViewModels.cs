/*
 * Lists, edits and reports on the recognitions of the session's company. The list page reads
 * recognitions newest first, with their employee and motive included. It passes the selected row
 * to RecognitionDetailReportData to build its report table. The form page loads the motive choices
 * before it opens a record and fills the employee from a typed code. On save it stamps the company
 * and a default date, then checks the motive and the employee. GetLookupAsync projects the same
 * company's recognitions into RecognitionLookup rows.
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
/// One row of GetLookupAsync: the recognition id, the employee's code and name, and the motive's
/// description.
/// </summary>
public record RecognitionLookup(int Id, string? Codigo, string? Nombre, string? Motivo);

/// <summary>
/// The company's recognitions, newest first (RecognitionAndType/RecognitionViewPage, the menu's).
/// </summary>
public class RecognitionViewPageViewModel : ListPageViewModel<Reconocimiento, ReconocimientoViewModel>
{
    protected override IQueryable<Reconocimiento> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.Reconocimientos.Include(x => x.NomEmpleado).Include(x => x.IdMotivoNavigation)
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Id);

    /// <summary>
    /// This check never refuses a delete. It only clears the employee and motive navigations that
    /// Query included, so the entity is passed on without them.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(Reconocimiento entity)
    {
        (entity.NomEmpleado, entity.IdMotivoNavigation) = (null, null!);
        return Task.FromResult<string?>(null);
    }

    public Task<DataTable?> ReportData() => SelectedItem == null ? Task.FromResult<DataTable?>(null) : RecognitionDetailReportData.BuildAsync(SelectedItem);
}

/// <summary>
/// A recognition of an employee of the session's company for a motive (RecognitionFormPage); dated today when none is given.
/// </summary>
public partial class RecognitionFormPageViewModel : FormPageViewModel<Reconocimiento, ReconocimientoViewModel>
{
    [ObservableProperty] private List<MotivoViewModel> motivos = [];

    public ReconocimientoViewModel? Reconocimiento { get => Item; set => Item = value; }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // Reconocimiento is only an alias of Item, so each Item change is raised again under
        // Reconocimiento; otherwise bindings to the alias would not refresh.
        if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Reconocimiento));
    }

    /// <summary>
    /// The company and a missing date are stamped before any check, so they are set even when the
    /// save is refused. An entity whose Fecha is still default(DateOnly) is dated today. A motive
    /// id of 0 is refused first, then an unknown employee code; null lets the save go on.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(Reconocimiento entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        if (entity.Fecha == default) entity.Fecha = DateOnly.FromDateTime(DateTime.Today);
        (entity.NomEmpleado, entity.IdMotivoNavigation) = (null, null!);
        if (entity.IdMotivo == 0) return "Debe seleccionar un motivo";
        return await EmployeeRecords.FindAsync(entity.EmpCod) == null ? "El empleado no existe" : null;
    }

    /// <summary>
    /// The type choices are loaded before the record opens.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadMotivoList();
        await base.OpenAsync(isNew);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeRecords.FindAsync(code);
        // An unknown code, or no open record, leaves the record unchanged.
        if (employee == null || Item == null) return;
        Item.EmpCod = employee.EmpCod;
        Item.NomEmpleado = Mapper.Map<NomEmpleadoViewModel>(employee);
    }

    public async Task<List<RecognitionLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return await context.Reconocimientos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Id)
            .Select(x => new RecognitionLookup(x.Id, x.EmpCod, x.NomEmpleado!.EmpNom, x.IdMotivoNavigation.Descripcion)).ToListAsync();
    }

    public async Task LoadMotivoList() => Motivos = Mapper.Map<List<MotivoViewModel>>(await EmployeeRecords.ListAsync<Motivo>());

    public Task<DataTable?> ReportData() => IsNew || Item == null ? Task.FromResult<DataTable?>(null) : RecognitionDetailReportData.BuildAsync(Item);
}
