using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// A salary advance of an employee of the session's company; a new one owes its whole amount.
/// </summary>
public partial class SalaryAdvanceFormPageViewModel : FormPageViewModel<NomPrestamo, NomPrestamoViewModel>
{
    /// <summary>
    /// A new advance opened for an employee (EmployeeActions, news report) keeps that employee.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        string? preset = Item?.EmpCod;
        await base.OpenAsync(isNew);
        if (isNew) Item!.EmpCod = preset;
    }

    protected override async Task<string?> CheckSaveAsync(NomPrestamo entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        entity.PreFecha ??= DateOnly.FromDateTime(DateTime.Today);
        if (IsNew) entity.PreBalance = entity.PreMonto;
        using var context = new JaltanixContext();
        if (!await context.NomEmpleados.AnyAsync(e => e.CiaCodigo == entity.CiaCodigo && e.EmpCod == entity.EmpCod)) return "El empleado no existe";
        return await context.TiposPrestamos.AnyAsync(t => t.CiaCodigo == entity.CiaCodigo && t.TipoPrestamoId == entity.TipoPrestamoId)
            ? null : "Debe seleccionar un tipo de avance";
    }
}
