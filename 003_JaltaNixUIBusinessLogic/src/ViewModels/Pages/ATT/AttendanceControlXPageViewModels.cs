using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// The company's punches (nom_ponchex), newest first, for review (AttendaceControlXViewPage).
/// </summary>
public partial class AttendanceControlXViewPageViewModel : ListPageViewModel<NomPonchex, PoncheViewModel>
{
    protected override IQueryable<NomPonchex> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomPonchexes.Include(p => p.NomEmpleado).Where(p => p.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(p => p.Fecha).ThenBy(p => p.EmpCod);
}

/// <summary>
/// A punch entered or corrected by hand (AttendaceControlXFormPage): the employee must be of the
/// company, the time given, one punch an employee, date and time; changing the date or time of a
/// stored punch replaces it, since they are part of its key.
/// </summary>
public partial class AttendanceControlXFormPageViewModel : FormPageViewModel<NomPonchex, PoncheViewModel>
{
    private (DateOnly Fecha, string? Hora) stored;

    public PoncheViewModel? Ponche { get => Item; set => Item = value; }

    public override async Task OpenAsync(bool isNew)
    {
        await base.OpenAsync(isNew);
        if (isNew) Item!.Fecha = DateOnly.FromDateTime(DateTime.Today);
        stored = (Item!.Fecha, Item.HoraGuardada);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        using var context = new JaltanixContext();
        var employee = await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == code);
        (Item!.EmpCod, Item.EmpNom, Item.Cargo, Item.IdHorario) = (employee?.EmpCod, employee?.EmpNom?.Trim(), employee?.EmpCargo, employee?.IdHorario);
    }

    protected override async Task<string?> CheckSaveAsync(NomPonchex entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        if (!await context.NomEmpleados.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod)) return "El empleado no existe";
        if (string.IsNullOrWhiteSpace(entity.Hora)) return "La hora del ponche es obligatoria";
        bool moved = !IsNew && (entity.Fecha, entity.Hora) != stored;
        if ((IsNew || moved) && await context.NomPonchexes.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Fecha == entity.Fecha && x.Hora == entity.Hora))
            return "Ya existe un Ponche con esta fecha y hora";
        var old = IsNew ? null : await context.NomPonchexes.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Fecha == stored.Fecha && x.Hora == stored.Hora);
        (entity.Archivo, entity.JsonDataEmploye, entity.NombreEquipo) = (old?.Archivo ?? string.Empty, old?.JsonDataEmploye, old?.NombreEquipo ?? Environment.MachineName);
        if (moved && old != null)
        {
            if (!await new GenericService<NomPonchex>().DeleteAsync(old)) return "Error inesperado al actualizar el registro";
            IsNew = true;
        }
        stored = (entity.Fecha, entity.Hora);
        return null;
    }
}

public static class PunchCatalog
{
    /// <summary>
    /// The location a punch was taken at (its json), null for punches from a clock or by hand.
    /// </summary>
    public static async Task<string?> LocationDataAsync(string? empCod, DateOnly fecha, string? hora)
    {
        using var context = new JaltanixContext();
        return await context.NomPonchexes.Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == empCod && x.Fecha == fecha && x.Hora == hora)
            .Select(x => x.JsonDataEmploye).FirstOrDefaultAsync();
    }
}
