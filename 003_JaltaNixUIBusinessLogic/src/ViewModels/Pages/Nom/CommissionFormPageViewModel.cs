/*
 * Edits an employee commission of the session's company and places it in an open payroll.
 * OpenAsync keeps any employee code set before opening and resolves it through SetEmployeeAsync,
 * which also fills the display name. Choosing a payroll copies its Id and TipoSecuencia into the
 * record. CheckSaveAsync confirms that both the employee and an open payroll with that pair exist.
 * GetLookupAsync projects every commission into CommissionLookup rows for the search.
 */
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
public record CommissionLookup(int IdComision, string? EmpCod, string EmpNom, string Nomina, int TipoSecuencia, decimal Monto);

/// <summary>
/// A commission of an employee of the session's company, paid in an open payroll.
/// </summary>
public partial class CommissionFormPageViewModel : FormPageViewModel<Comisione, ComisioneViewModel>
{
    /// <summary>
    /// The "names surnames" text built by SetEmployeeAsync; it is held on the page, not on Item.
    /// </summary>
    [ObservableProperty] private string? empNom;

    /// <summary>
    /// The company's open payrolls; choosing one places the commission in it.
    /// </summary>
    [ObservableProperty] private List<EncabezadoViewModel> nominas = [];

    /// <summary>
    /// Setting this runs OnSelectedNominaChanged, which writes the payroll key into Item.
    /// </summary>
    [ObservableProperty] private EncabezadoViewModel? selectedNomina;

    public ComisioneViewModel? Comision { get => Item; set => Item = value; }

    /// <summary>
    /// A new commission opened for an employee (EmployeeActions, news report) keeps that employee.
    /// </summary>
    public override async Task OpenAsync(bool isNew)
    {
        // The code is read before base.OpenAsync, which may replace Item, so an employee chosen by
        // the caller survives opening.
        string? preset = Item?.EmpCod;
        await base.OpenAsync(isNew);
        // A null or blank preset makes SetEmployeeAsync return without change.
        if (isNew) await SetEmployeeAsync(preset);
    }

    partial void OnSelectedNominaChanged(EncabezadoViewModel? value)
    {
        // A null selection or no open record leaves Item untouched. Id together with TipoSecuencia
        // is the payroll key that CheckSaveAsync looks up.
        if (value != null && Item != null) (Item.Id, Item.TipoSecuencia) = (value.Id, value.TipoSecuencia);
    }

    protected override async Task<string?> CheckSaveAsync(Comisione entity)
    {
        // The company is always overwritten with the session's company.
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        if (!await context.NomEmpleados.AnyAsync(e => e.CiaCodigo == entity.CiaCodigo && e.EmpCod == entity.EmpCod)) return "El empleado no existe";
        // A payroll in state 'C' fails here, the same state LoadNominasAsync leaves out of the
        // combo.
        return await context.Encabezados.AnyAsync(h => h.CiaCodigo == entity.CiaCodigo && h.Id == entity.Id && h.TipoSecuencia == entity.TipoSecuencia && h.TipoEstado != 'C')
            ? null : "Debe seleccionar una nómina abierta";
    }

    public async Task LoadNominasAsync()
    {
        using var context = new JaltanixContext();
        // Replaces the whole list, so the combo shows only payrolls not in state 'C'.
        Nominas = Mapper.Map<List<EncabezadoViewModel>>(await context.Encabezados.Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.TipoEstado != 'C').AsNoTracking().ToListAsync());
    }

    public async Task SetEmployeeAsync(string? code)
    {
        // A blank code, or no open record, is ignored with no message.
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        // The property pattern binds only a non-null result; null means the code is unknown.
        if (await PayrollEmployees.FindAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        (Item.EmpCod, EmpNom) = (employee.EmpCod, $"{employee.EmpNombres} {employee.EmpApellidos}");
    }

    public async Task<List<CommissionLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The projection runs in the database. EmpNom joins names and surnames with one space, and
        // Nomina is the payroll's TipoDescripcion reached through IdNavigation.
        return await context.Comisiones.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .Select(x => new CommissionLookup(x.IdComision, x.EmpCod, x.NomEmpleado!.EmpNombres + " " + x.NomEmpleado.EmpApellidos, x.IdNavigation.TipoDescripcion, x.TipoSecuencia, x.Monto)).ToListAsync();
    }
}
