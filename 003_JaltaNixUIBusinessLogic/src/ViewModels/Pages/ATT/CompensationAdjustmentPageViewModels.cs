/*
 * Lists, opens, saves and deletes hour adjustments of five types through one NomHorasExtra-shaped
 * model. CompensationHours reads each type's rows for the session company and copies them by
 * matching property names into NomHorasExtra, tagged with their Tipo from 1 to 5. On save or
 * delete it copies them back into the type's own entity class. The list page and the form pass
 * these helpers the Tipo carried by the selected or edited item. Tipo 2 is stored in NomHorasExtra
 * itself and is also the fallback for any other number.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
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
/// The five hour tables by Tipo (nom_horas_normale, _extra, _doble, _nocturna, _feriada), alike in
/// their columns: rows are carried as NomHorasExtra and deleted through CompensationAdjustmentService.
/// </summary>
internal static class CompensationHours
{
    /// <summary>
    /// Reflection copy: each public property of T takes the value of the source property with the
    /// same name and exactly the same type. A property that is missing on the source, or has
    /// another type, keeps T's default.
    /// </summary>
    public static T Copy<T>(object source) where T : new()
    {
        var copy = new T();
        foreach (var p in typeof(T).GetProperties())
            if (source.GetType().GetProperty(p.Name) is { } q && q.PropertyType == p.PropertyType) p.SetValue(copy, q.GetValue(source));
        return copy;
    }

    /// <summary>
    /// Loads all five tables in full for the company, each with its NomEmpleado, and merges them
    /// newest date first. FindAsync and the lookup reuse this method, so each of their calls reads
    /// every row of every table.
    /// </summary>
    public static async Task<List<(int Tipo, NomHorasExtra Hora)>> AllAsync()
    {
        using var context = new JaltanixContext();
        // CiaCodigo is read by column name through EF.Property, so one generic query serves all
        // five classes.
        async Task<IEnumerable<(int, NomHorasExtra)>> Rows<T>(int tipo) where T : class =>
            (await context.Set<T>().Include("NomEmpleado").Where(x => EF.Property<string>(x, "CiaCodigo") == SharedData.CiaCodigo).AsNoTracking().ToListAsync()).Select(x => (tipo, Copy<NomHorasExtra>(x)));
        return [.. (await Rows<NomHorasNormale>(1)).Concat(await Rows<NomHorasExtra>(2)).Concat(await Rows<NomHorasDoble>(3)).Concat(await Rows<NomHorasNocturna>(4)).Concat(await Rows<NomHorasFeriada>(5)).OrderByDescending(x => x.Item2.Fecha)];
    }

    /// <summary>
    /// Ids are per table, so a row is identified by Tipo and Id together. With no match the default
    /// tuple is returned and Hora is null.
    /// </summary>
    public static async Task<NomHorasExtra?> FindAsync(int tipo, int id) => (await AllAsync()).FirstOrDefault(x => x.Tipo == tipo && x.Hora.Id == id).Hora;

    public static CompensationHourViewModel Model(IMapper mapper, int tipo, NomHorasExtra hora)
    {
        var model = mapper.Map<CompensationHourViewModel>(hora);
        (model.Tipo, model.TipoHora) = (tipo, CompensationHourViewModel.TipoNombre(tipo));
        return model;
    }

    public static Task<bool> DeleteAsync(int tipo, NomHorasExtra h)
    {
        var service = new CompensationAdjustmentService();
        // Tipo 2 and any number outside 1 to 5 delete the NomHorasExtra as it is; the other types
        // are first copied into their own class.
        return tipo switch { 1 => service.DeleteHoursAsync(Copy<NomHorasNormale>(h)), 3 => service.DeleteHoursAsync(Copy<NomHorasDoble>(h)), 4 => service.DeleteHoursAsync(Copy<NomHorasNocturna>(h)), 5 => service.DeleteHoursAsync(Copy<NomHorasFeriada>(h)), _ => service.DeleteHoursAsync(h) };
    }

    public static Task<bool> SaveAsync(int tipo, NomHorasExtra h, bool added) => tipo switch { 1 => Save<NomHorasNormale>(h, added), 3 => Save<NomHorasDoble>(h, added), 4 => Save<NomHorasNocturna>(h, added), 5 => Save<NomHorasFeriada>(h, added), _ => Save<NomHorasExtra>(h, added) };

    /// <summary>
    /// For an update, the row stored under h.Id is fetched and handed to the service with the copy.
    /// Afterwards row is copied back so that an Id set during the add reaches h.
    /// </summary>
    private static async Task<bool> Save<T>(NomHorasExtra h, bool added) where T : class, new()
    {
        var row = Copy<T>(h);
        var service = new GenericService<T>();
        using var context = new JaltanixContext();
        bool saved = added ? await service.AddAsync(row) : await service.UpdateAsync(row, (await context.Set<T>().FindAsync(h.Id))!);
        h.Id = Copy<NomHorasExtra>(row).Id;
        return saved;
    }
}

/// <summary>
/// The company's hours adjustments of every type, newest first (CompensationAdjustmentViewPage).
/// </summary>
public partial class CompensationAdjustmentViewPageViewModel : ListPageViewModel<NomHorasExtra, CompensationHourViewModel>
{
    /// <summary>
    /// Replaces the base load with the merged five-table list, each row mapped with its Tipo and
    /// type name.
    /// </summary>
    public override async Task Load() => Items = [.. (await CompensationHours.AllAsync()).Select(x => CompensationHours.Model(Mapper, x.Tipo, x.Hora))];

    /// <summary>
    /// The table to delete from is picked by SelectedItem's Tipo, so SelectedItem must be the row
    /// being deleted.
    /// </summary>
    protected override Task<bool> DeleteAsync(NomHorasExtra entity) => CompensationHours.DeleteAsync(SelectedItem!.Tipo, entity);
}

/// <summary>
/// An hours adjustment (of the Tipo its Item carries, overtime by default) of an employee of the company, paid with the payroll (TipoNomina) and
/// sequence given (CompensationAdjustmentFormPage).
/// </summary>
public partial class CompensationAdjustmentFormPageViewModel : FormPageViewModel<NomHorasExtra, CompensationHourViewModel>
{
    [ObservableProperty] private List<TiposNominaViewModel> nominas = [];

    public CompensationHourViewModel Hora { get => Item!; set => Item = value; }

    public bool IsSaved => !IsNew;

    public Dictionary<int, string> Tipos { get; } = Enumerable.Range(1, 5).ToDictionary(t => t, CompensationHourViewModel.TipoNombre);

    public override async Task OpenAsync(bool isNew)
    {
        var preset = Item;
        // An existing record of Tipo other than 0 or 2 is opened through LoadRecordAsync.
        // Otherwise the base opening runs, and a new record keeps a preset Tipo of 1 to 5 (else 2)
        // and fills the employee from a preset code. Example: a preset with Tipo 4 and EmpCod set
        // opens a new night-hours entry for that employee.
        if (!isNew && preset!.Tipo is not (0 or 2)) { await LoadRecordAsync(preset.Tipo, preset.Id); return; }
        await base.OpenAsync(isNew);
        if (isNew) Item!.Tipo = preset?.Tipo is >= 1 and <= 5 ? preset.Tipo : 2;
        if (isNew && preset?.EmpCod != null) await SetEmployeeAsync(preset.EmpCod);
    }

    public async Task LoadRecordAsync(int tipo, int id)
    {
        // Tipo 2 goes through the base loader by id; the other types come from the merged list and
        // are opened with IsEnabled set to false.
        if (tipo == 2) { await LoadRecordAsync(id); return; }
        IsEnabled = false;
        (Item, IsNew) = (CompensationHours.Model(Mapper, tipo, (await CompensationHours.FindAsync(tipo, id))!), false);
    }

    protected override Task<bool> SaveAsync(NomHorasExtra entity, bool added) => CompensationHours.SaveAsync(Item!.Tipo, entity, added);

    protected override Task<bool> DeleteAsync(NomHorasExtra entity) => CompensationHours.DeleteAsync(Item!.Tipo, entity);

    protected override CompensationHourViewModel ToModel(NomHorasExtra entity) => CompensationHours.Model(Mapper, Item!.Tipo, entity);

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
        return (await CompensationHours.AllAsync())
            .Select(t => new CompensationHourLookup(t.Hora.Id, CompensationHourViewModel.TipoNombre(t.Tipo), t.Hora.EmpCod, t.Hora.NomEmpleado?.EmpNom, t.Hora.TipNom, t.Hora.NominaSecuenciaId, t.Hora.Fecha.ToString("dd/MM/yyyy"), t.Hora.CantHoras, t.Hora.Monto)).ToList();
    }

    /// <summary>
    /// The lookup's type name is mapped back to its number through Tipos, so TipoNombre must give
    /// five distinct names.
    /// </summary>
    public Task LoadRecordAsync(CompensationHourLookup selected) => LoadRecordAsync(Tipos.First(t => t.Value == selected.TipoHora).Key, selected.Id);

    protected override async Task<string?> CheckSaveAsync(NomHorasExtra entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        if (await EmployeeAsync(entity.EmpCod) == null) return "El empleado no existe";
        if (entity.CantHoras <= 0) return "Las horas deben ser mayores que cero";
        var nomina = await context.TiposNominas.FirstOrDefaultAsync(x => x.CiaCodigo == entity.CiaCodigo && x.TipoCodigo == entity.TipNom);
        if (nomina == null) return "Seleccione una nómina";
        // Price, amount, NomNum, notes and original hours are kept from the stored row, and
        // RegistroManual is set to true. A row with no stored match starts with HorasOriginales
        // equal to CantHoras and with zero price and amount. Example: editing a stored 8-hour row
        // down to 6 keeps HorasOriginales at 8.
        var old = await CompensationHours.FindAsync(Item!.Tipo, entity.Id);
        (entity.NominaId, entity.HorasOriginales, entity.RegistroManual) = (nomina.Id, old?.HorasOriginales ?? entity.CantHoras, true);
        (entity.PrecioHoras, entity.Monto, entity.NomNum, entity.Notas) = (old?.PrecioHoras ?? 0, old?.Monto ?? 0, old?.NomNum, old?.Notas);
        return null;
    }
}
