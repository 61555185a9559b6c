using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// A row of the adjustments lookup on CompensationAdjustmentFormPage.
/// </summary>
public record CompensationHourLookup(int Id, string TipoHora, string? EmpCod, string? EmpNom, string? Nomina, int NominaSecuenciaId, string FechaTexto, decimal Horas, decimal Monto);

/// <summary>
/// The company's overtime adjustments (nom_horas_extra, Tipo 2), newest first (CompensationAdjustmentViewPage).
/// </summary>
public partial class CompensationAdjustmentViewPageViewModel : ListPageViewModel<NomHorasExtra, CompensationHourViewModel>
{
    protected override IQueryable<NomHorasExtra> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomHorasExtras.Include(x => x.NomEmpleado).Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Fecha);
}

/// <summary>
/// An overtime adjustment of an employee of the company, paid with the payroll (TipoNomina) and
/// sequence given (CompensationAdjustmentFormPage).
/// </summary>
public partial class CompensationAdjustmentFormPageViewModel : FormPageViewModel<NomHorasExtra, CompensationHourViewModel>
{
    [ObservableProperty] private List<TiposNominaViewModel> nominas = [];

    public CompensationHourViewModel Hora { get => Item!; set => Item = value; }

    public bool IsSaved => !IsNew;

    public override async Task OpenAsync(bool isNew)
    {
        var preset = Item;
        await base.OpenAsync(isNew);
        if (isNew && preset?.EmpCod != null) await SetEmployeeAsync(preset.EmpCod);
    }

    public async Task LoadNominasAsync()
    {
        using var context = new JaltanixContext();
        Nominas = Mapper.Map<List<TiposNominaViewModel>>(await context.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderBy(x => x.TipoDescripcion).ToListAsync());
    }

    private static async Task<NomEmpleado?> EmployeeAsync(string? code)
    {
        using var context = new JaltanixContext();
        return await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == code);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        var employee = await EmployeeAsync(code);
        (Item!.EmpCod, Item.Codigo, Item.Nombre) = (employee?.EmpCod, employee?.EmpCod, employee?.EmpNom?.Trim());
    }

    public async Task SetAuthorizerAsync(string? code) => Item!.AutorizadoPor = (await EmployeeAsync(code))?.EmpNom?.Trim();

    public async Task<List<CompensationHourLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return (await context.NomHorasExtras.Include(x => x.NomEmpleado).Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.Fecha).ToListAsync())
            .Select(x => new CompensationHourLookup(x.Id, CompensationHourViewModel.TipoNombre(2), x.EmpCod, x.NomEmpleado?.EmpNom, x.TipNom, x.NominaSecuenciaId, x.Fecha.ToString("dd/MM/yyyy"), x.CantHoras, x.Monto)).ToList();
    }

    public Task LoadRecordAsync(CompensationHourLookup selected) => LoadRecordAsync(selected.Id);

    protected override async Task<string?> CheckSaveAsync(NomHorasExtra entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        if (await EmployeeAsync(entity.EmpCod) == null) return "El empleado no existe";
        if (entity.CantHoras <= 0) return "Las horas deben ser mayores que cero";
        var nomina = await context.TiposNominas.FirstOrDefaultAsync(x => x.CiaCodigo == entity.CiaCodigo && x.TipoCodigo == entity.TipNom);
        if (nomina == null) return "Seleccione una nómina";
        var old = await context.NomHorasExtras.AsNoTracking().FirstOrDefaultAsync(x => x.Id == entity.Id);
        (entity.NominaId, entity.HorasOriginales, entity.RegistroManual) = (nomina.Id, old?.HorasOriginales ?? entity.CantHoras, true);
        (entity.PrecioHoras, entity.Monto, entity.NomNum, entity.Notas) = (old?.PrecioHoras ?? 0, old?.Monto ?? 0, old?.NomNum, old?.Notas);
        return null;
    }
}
