using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// An employee's salary change (nom_empsueldo: salary before and after, date, hour, user, who was
/// notified, reason); saving it sets the employee's salary to the new one.
/// </summary>
public partial class SalaryAdjustmentFormPageViewModel : FormPageViewModel<NomEmpsueldo, NomEmpSueldoViewModel>
{
    [ObservableProperty] private string? empNom;

    public async Task SetEmployeeAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await FindEmployeeAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        (Item.EmpCod, Item.EmpsActual, EmpNom) = (employee.EmpCod, employee.EmpSue, employee.EmpNom);
    }

    public async Task SetNotificadoAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await FindEmployeeAsync(code) is not { } employee) Notify(false, "El empleado notificado no existe");
        else Item.EmpsAutorizado = employee.EmpNom?.Trim();
    }

    protected override async Task<string?> CheckSaveAsync(NomEmpsueldo entity)
    {
        if (string.IsNullOrWhiteSpace(entity.EmpCod)) return "Debe seleccionar un empleado";
        if (entity.EmpsNuevo <= 0) return "El nuevo sueldo debe ser mayor a cero";
        if (await FindEmployeeAsync(entity.EmpCod) is not { } employee) return "El empleado no existe";
        return await ApplyAsync(entity, employee) ? null : "Error inesperado al actualizar el sueldo del empleado";
    }

    internal static async Task<NomEmpleado?> FindEmployeeAsync(string code)
    {
        using var context = new JaltanixContext();
        return await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == code.Trim());
    }

    /// <summary>
    /// Completes the change row from the employee (company, salary before, today when no date,
    /// hour, user) and stores the new salary on the employee, with its audit row.
    /// </summary>
    internal static async Task<bool> ApplyAsync(NomEmpsueldo row, NomEmpleado employee)
    {
        (row.CiaCodigo, row.EmpCod, row.EmpsActual, row.EmpsHora, row.EmpsUsuario) =
            (employee.CiaCodigo, employee.EmpCod, employee.EmpSue, DateTime.Now.ToString("HH:mm:ss"), SharedData.Nombre);
        if (row.EmpsFecha == default) row.EmpsFecha = DateOnly.FromDateTime(DateTime.Today);
        var stored = await FindEmployeeAsync(employee.EmpCod!);
        employee.EmpSue = row.EmpsNuevo;
        return await new GenericService<NomEmpleado>().UpdateAsync(employee, stored!);
    }
}
