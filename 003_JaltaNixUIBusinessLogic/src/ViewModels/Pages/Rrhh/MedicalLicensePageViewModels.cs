/*
 * Medical licenses of the session's company are listed newest first with their employee and type,
 * and edited in a form. On save, the form stamps the company, fills the empty dates, counts the
 * days and checks the employee and dates through EmployeeRecords. Both pages build the detail
 * report from the selected or open license, and give null when there is none.
 */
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
/// The company's medical licenses, newest first (MedicalLicenseViewPage).
/// </summary>
public class MedicalLicenseViewPageViewModel : ListPageViewModel<NomLicenciasMedica, NomLicenciasMedicaViewModel>
{
    protected override IQueryable<NomLicenciasMedica> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomLicenciasMedicas.Include(x => x.NomEmpleado).Include(x => x.IdTipoLicenciaNavigation)
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdLicencia);

    public Task<DataTable?> ReportData() => SelectedItem == null ? Task.FromResult<DataTable?>(null) : MedicalLicenseDetailReportData.BuildAsync(SelectedItem);
}

/// <summary>
/// A medical license of an employee of the session's company (MedicalLicenseFormPage): its days
/// run from the initial to the final date, both counted.
/// </summary>
public partial class MedicalLicenseFormPageViewModel : FormPageViewModel<NomLicenciasMedica, NomLicenciasMedicaViewModel>
{
    [ObservableProperty] private List<NomTiposLicenciasMedicaViewModel> tiposLicencia = [];

    protected override Task<string?> CheckSaveAsync(NomLicenciasMedica entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        // An empty entry date becomes today's date, so an existing entry date is kept on later
        // saves.
        if (entity.LicFechaAdd == default) entity.LicFechaAdd = DateOnly.FromDateTime(DateTime.Today);
        // An empty effective date starts with the license, so a license typed without one takes
        // effect on its initial date.
        if (entity.LicFechaEfectiva == default) entity.LicFechaEfectiva = entity.LicFechaInicial;
        // Both ends are counted, so the 3rd to the 5th gives 5 − 3 + 1 = 3 days. A final date
        // before the initial gives a count below one, and the check below then returns its
        // refusal.
        entity.LicDias = entity.LicFechaFinal.DayNumber - entity.LicFechaInicial.DayNumber + 1;
        (entity.NomEmpleado, entity.IdTipoLicenciaNavigation) = (null, null!);
        // The save check returns the refusal when the code names no employee of the session's
        // company or the dates run backwards, and null otherwise.
        return EmployeeRecords.CheckAsync(entity.EmpCod, entity.LicFechaInicial, entity.LicFechaFinal);
    }

    /// <summary>
    /// The type choices are loaded before the record opens.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        await LoadTipoLicenciaList();
        await base.OpenAsync(isNew);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeRecords.FindAsync(code);
        // A blank or unknown code, or no open record, leaves the item as it was.
        if (employee == null || Item == null) return;
        (Item.EmpCod, Item.EmpNom) = (employee.EmpCod, employee.EmpNom);
    }

    public async Task LoadTipoLicenciaList() => TiposLicencia = Mapper.Map<List<NomTiposLicenciasMedicaViewModel>>(await EmployeeRecords.ListAsync<NomTiposLicenciasMedica>());

    /// <summary>
    /// A new license, or no open record, gives no report.
    /// </summary>
    public Task<DataTable?> ReportData() => IsNew || Item == null ? Task.FromResult<DataTable?>(null) : MedicalLicenseDetailReportData.BuildAsync(Item);
}
