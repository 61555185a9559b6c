using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// A row of the [ID] link's search.
/// </summary>
public record InsuranceDiscountLookup(int Id, string EmpCod, string EmpNom, decimal SegDependiente);

/// <summary>
/// The per-capita discount of one employee of the session's company.
/// </summary>
public partial class InsuranceDiscountFormPageViewModel : FormPageViewModel<DescuentoSeguro, DescuentoSeguroViewModel>
{
    /// <summary>
    /// Name of the chosen employee, shown beside the code.
    /// </summary>
    [ObservableProperty] private string? empNom;

    public DescuentoSeguroViewModel? Descuento { get => Item; set => Item = value; }

    protected override async Task<string?> CheckSaveAsync(DescuentoSeguro entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        if (entity.DateAdd == default) entity.DateAdd = DateTime.Now;
        if (string.IsNullOrWhiteSpace(entity.EmpCod)) return "Debe indicar el empleado";
        using var context = new JaltanixContext();
        return await context.DescuentoSeguros.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Id != entity.Id)
            ? "Este empleado ya tiene un descuento per cápita" : null;
    }

    /// <summary>
    /// Code typed or picked: an employee of the company fills the record, another code is refused.
    /// </summary>
    public async Task SetEmployeeAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await PayrollEmployees.FindAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        (Item.EmpCod, EmpNom) = (employee.EmpCod, $"{employee.EmpNombres} {employee.EmpApellidos}");
    }

    public async Task<List<InsuranceDiscountLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        return await context.DescuentoSeguros.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .Select(x => new InsuranceDiscountLookup(x.Id, x.EmpCod, x.NomEmpleado.EmpNombres + " " + x.NomEmpleado.EmpApellidos, x.SegDependiente)).ToListAsync();
    }
}
