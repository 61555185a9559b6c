using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public record SalaryScaleRow(string? EmpCod, string? EmpNom, decimal Actual, decimal Nuevo);

/// <summary>
/// Raises by a percentage the salary of every active employee of a department (none chosen: all)
/// whose salary lies in the scale Desde..Hasta (Hasta 0: no upper limit). Item holds the date,
/// reason and notified person written on each employee's change row.
/// </summary>
public partial class GroupScaleSalaryAdjustmentFormPageViewModel : FormPageViewModel<NomEmpsueldo, NomEmpSueldoViewModel>
{
    [ObservableProperty] private List<NomDepartamentoViewModel> departamentos = [];
    [ObservableProperty] private NomDepartamentoViewModel? selectedDepartamento;
    [ObservableProperty] private decimal desde;
    [ObservableProperty] private decimal hasta;
    [ObservableProperty] private decimal porcentaje;

    /// <summary>
    /// The employees the adjustment reaches, with their salary now and after it.
    /// </summary>
    [ObservableProperty] private List<SalaryScaleRow> rows = [];

    public static decimal Adjusted(decimal salary, decimal percent) =>
        Math.Round(salary * (1 + percent / 100m), 2, MidpointRounding.AwayFromZero);

    public async Task LoadDepartamentosAsync()
    {
        using var context = new JaltanixContext();
        Departamentos = Mapper.Map<List<NomDepartamentoViewModel>>(await context.NomDepartamentos.Where(d => d.CiaCodigo == SharedData.CiaCodigo).AsNoTracking().ToListAsync());
    }

    public async Task CalculateAsync() => Rows = (await GroupAsync())
        .Select(e => new SalaryScaleRow(e.EmpCod, e.EmpNom, e.EmpSue, Adjusted(e.EmpSue, Porcentaje))).ToList();

    private async Task<List<NomEmpleado>> GroupAsync()
    {
        using var context = new JaltanixContext();
        string? dep = SelectedDepartamento?.DepCodigo;
        return await context.NomEmpleados.AsNoTracking()
            .Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpAct == 65 && (dep == null || e.DepCodigo == dep)
                && e.EmpSue >= Desde && (Hasta == 0 || e.EmpSue <= Hasta))
            .OrderBy(e => e.EmpCod).ToListAsync();
    }

    /// <summary>
    /// The base stores the first employee's change row (entity); the others are stored here.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(NomEmpsueldo entity)
    {
        if (Porcentaje <= 0) return "El porcentaje del ajuste debe ser mayor a cero";
        var employees = await GroupAsync();
        if (employees.Count == 0) return "Ningún empleado está en el grupo y la escala indicados";
        foreach (var employee in employees)
        {
            var row = employee == employees[0] ? entity
                : new NomEmpsueldo { EmpsFecha = entity.EmpsFecha, EmpsMotivo = entity.EmpsMotivo, EmpsAutorizado = entity.EmpsAutorizado };
            row.EmpsNuevo = Adjusted(employee.EmpSue, Porcentaje);
            if (!await SalaryAdjustmentFormPageViewModel.ApplyAsync(row, employee)
                || (row != entity && !await new GenericService<NomEmpsueldo>().AddAsync(row)))
                return $"Error inesperado al ajustar el sueldo del empleado {employee.EmpCod}";
        }
        return null;
    }
}
