/*
 * Two form view models link an employee of the session's company to either a schedule or a punch
 * location. Each one loads its choices into Opciones, sorted by name, for the picker. In
 * CheckSaveAsync each stamps the company code, asks Assignment.RefuseAsync, and then refuses a
 * pair that is already stored. A null result lets the base form go on to save. Each call opens its
 * own context and disposes it when it returns.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Assigns a schedule (Opciones) to an employee of the session's company (ScheduleAssignmentFormPage).
/// </summary>
public partial class ScheduleAssignmentFormPageViewModel : FormPageViewModel<NomEmpleadoEmpHorario, EmployeeAssignmentRowViewModel>
{
    [ObservableProperty] private List<EmpHorarioViewModel> opciones = [];

    public async Task LoadOpcionesAsync()
    {
        using var context = new JaltanixContext();
        // Every schedule is offered, not only the company's, ordered by NomHorario.
        Opciones = Mapper.Map<List<EmpHorarioViewModel>>(await context.EmpHorarios.OrderBy(x => x.NomHorario).ToListAsync());
    }

    /// <summary>
    /// The company code is written onto the entity before any check, so both the duplicate query
    /// and the saved row use the session company.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(NomEmpleadoEmpHorario entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        // The option's existence is queried before RefuseAsync is called, so that query runs even
        // when the employee code is blank. The ?? reaches the duplicate check only when
        // RefuseAsync returns null.
        return await Assignment.RefuseAsync(context, entity.EmpCod, await context.EmpHorarios.AnyAsync(x => x.Id == entity.IdHorario), "Seleccione un horario")
            ?? (await context.NomEmpleadoEmpHorarios.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.IdHorario == entity.IdHorario)
                ? "El empleado ya tiene asignado este horario" : null);
    }
}

/// <summary>
/// Assigns a punch location (Opciones) to an employee of the session's company (LocationAssignmentFormPage).
/// </summary>
public partial class LocationAssignmentFormPageViewModel : FormPageViewModel<NomEmpleadoPoncheLocalizacion, NomEmpleadoPoncheLocalizacionViewModel>
{
    [ObservableProperty] private List<PoncheLocalizacionViewModel> opciones = [];

    public async Task LoadOpcionesAsync()
    {
        using var context = new JaltanixContext();
        Opciones = Mapper.Map<List<PoncheLocalizacionViewModel>>(await context.PoncheLocalizacions.OrderBy(x => x.LocationName).ToListAsync());
    }

    protected override async Task<string?> CheckSaveAsync(NomEmpleadoPoncheLocalizacion entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        // Same order as the schedule form: blank code, unknown employee, unknown location, then an
        // existing employee and location pair.
        return await Assignment.RefuseAsync(context, entity.EmpCod, await context.PoncheLocalizacions.AnyAsync(x => x.LocationId == entity.LocationId), "Seleccione una localización")
            ?? (await context.NomEmpleadoPoncheLocalizacions.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.LocationId == entity.LocationId)
                ? "El empleado ya tiene asignada esta localización" : null);
    }
}

/// <summary>
/// Shared refusal rules, also used by the rest-day form, checked in this order: blank code, no such
/// employee in the session's company, then no option; null means the entity is accepted.
/// </summary>
internal static class Assignment
{
    /// <summary>
    /// The employee code must name an employee of the session's company, and an option must be chosen.
    /// </summary>
    internal static async Task<string?> RefuseAsync(JaltanixContext context, string? empCod, bool optionExists, string noOption) =>
        string.IsNullOrWhiteSpace(empCod) ? "El código del empleado no puede estar en blanco"
        : !await context.NomEmpleados.AnyAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == empCod) ? "El empleado no existe"
        : optionExists ? null : noOption;
}
