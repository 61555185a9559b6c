using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// What the forms of an employee's records (admonitions, absences, licenses, permissions,
/// recognitions, sanctions) share: the employee of the session's company a code names, and the
/// refusal a record gets when that employee is missing or its dates run backwards.
/// </summary>
internal static class EmployeeRecords
{
    internal static async Task<NomEmpleado?> FindAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code)) return null;
        using var context = new JaltanixContext();
        return await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == code.Trim());
    }

    internal static async Task<string?> CheckAsync(string? code, DateOnly from, DateOnly to) =>
        await FindAsync(code) == null ? "El empleado no existe" : to < from ? "La fecha final no puede ser anterior a la inicial" : null;

    internal static async Task<List<T>> ListAsync<T>() where T : class
    {
        using var context = new JaltanixContext();
        return await context.Set<T>().AsNoTracking().ToListAsync();
    }
}
