/*
 * Assigns an employee's unpaid receivable invoice to an open payroll as a manual deduction.
 * Opening the page loads the company's open payrolls. Entering an employee code sets the record's
 * employee and cost center and loads that employee's invoices with a positive balance. Picking a
 * payroll or an invoice copies its keys into the record. Before a save, the deduction is checked
 * against the invoice's balance as read from the database, the payroll must still be open, and the
 * same invoice may not already sit in that payroll.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

/// <summary>
/// An employee's outstanding CxC invoice (matched through the employee's client code) assigned to an
/// open payroll with the amount to deduct in it (a FacturasNomina row, deleted when the payroll is
/// reversed with its invoices).
/// </summary>
public partial class OutstandingInvoicesAccountsReceivableViewPageViewModel : FormPageViewModel<FacturasNomina, CxcFacturaViewModel>
{
    [ObservableProperty] private string? empNom;
    /// <summary>
    /// Payrolls whose TipoEstado is not 'C', loaded in OpenAsync for the payroll combo.
    /// </summary>
    [ObservableProperty] private List<EncabezadoViewModel> nominas = [];
    [ObservableProperty] private EncabezadoViewModel? selectedNomina;
    /// <summary>
    /// Filled by SetEmployeeAsync and empty until an employee is found.
    /// </summary>
    [ObservableProperty] private List<CxcFacturaViewModel> facturas = [];
    [ObservableProperty] private CxcFacturaViewModel? selectedFactura;

    public override async Task OpenAsync(bool isNew)
    {
        await base.OpenAsync(isNew);
        using var context = new JaltanixContext();
        // Payrolls in state 'C' are left out, so only open ones can be picked. The list is
        // reloaded on every open.
        Nominas = Mapper.Map<List<EncabezadoViewModel>>(await context.Encabezados.Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.TipoEstado != 'C').AsNoTracking().ToListAsync());
    }

    // A new record (New) keeps the payroll the combo still shows.
    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);
        // When the base swaps in a new record (Id 0), SelectedNomina has not changed, so its
        // handler would not run. Calling it here copies the payroll still shown in the combo into
        // the new record.
        if (e.PropertyName == nameof(Item) && Item?.Id == 0) OnSelectedNominaChanged(SelectedNomina);
    }

    partial void OnSelectedNominaChanged(EncabezadoViewModel? value)
    {
        // A payroll is keyed by type Id plus sequence, and both go into the record.
        if (value != null && Item != null) (Item.TipoNominaId, Item.TipoNominaSecuencia) = (value.Id, value.TipoSecuencia);
    }

    partial void OnSelectedFacturaChanged(CxcFacturaViewModel? value)
    {
        // Copies the invoice's keys, balance and date into the record. CheckSaveAsync later
        // re-reads the balance from the database rather than trusting these.
        if (value != null && Item != null)
            (Item.FactTipo, Item.FactCodigo, Item.FactPagare, Item.FactBalance, Item.FactFecha) = (value.FactTipo, value.FactCodigo, value.FactPagare, value.FactBalance, value.FactFecha);
    }

    public async Task SetEmployeeAsync(string? code)
    {
        if (string.IsNullOrWhiteSpace(code) || Item == null) return;
        if (await PayrollEmployees.FindAsync(code) is not { } employee)
        {
            Notify(false, "El empleado no existe");
            return;
        }
        (Item.EmpCod, Item.FactNumcen, EmpNom) = (employee.EmpCod, employee.Numcen, $"{employee.EmpNombres} {employee.EmpApellidos}");
        using var context = new JaltanixContext();
        // Invoices are matched through the employee's client code, not EmpCod. Only those with a
        // balance above zero are offered.
        Facturas = Mapper.Map<List<CxcFacturaViewModel>>(await context.CxcFacturas
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.ClieCodigo == employee.ClieCodigo && x.FactBalance > 0).AsNoTracking().ToListAsync());
    }

    /// <summary>
    /// The deduction must fit the invoice's balance, which is what stays after it; an invoice goes once
    /// into a payroll, and only into an open one.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(FacturasNomina entity)
    {
        (entity.CiaCodigo, entity.FactNumcen, entity.DescuentoManual) = (SharedData.CiaCodigo, entity.FactNumcen ?? "", true);
        // Checked after the company, cost center and manual flag are stamped, so even a refused
        // save leaves those set on the entity.
        if (string.IsNullOrWhiteSpace(entity.EmpCod)) return "Debe indicar el empleado";
        using var context = new JaltanixContext();
        // The invoice is found by company, code and pagaré, so the balance used below is the
        // stored one, not the copy on the form.
        var factura = await context.CxcFacturas.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == entity.CiaCodigo && x.FactCodigo == entity.FactCodigo && x.FactPagare == entity.FactPagare);
        if (factura == null) return "Debe seleccionar una factura";
        // Example: with a balance of 500, any amount from just above 0 up to 500 passes, while 0
        // or 600 is refused. At exactly 500, MontoBalance becomes 0.
        if (entity.MontoDescuento <= 0 || entity.MontoDescuento > factura.FactBalance) return "El monto a descontar debe ser mayor que cero y no mayor que el balance de la factura";
        (entity.MontoBalance, entity.FactFecha) = (factura.FactBalance - entity.MontoDescuento, factura.FactFecha ?? DateOnly.FromDateTime(DateTime.Today));
        // The payroll must exist for this company with the record's type Id and sequence, and must
        // not be closed ('C').
        if (!await context.Encabezados.AnyAsync(h => h.CiaCodigo == entity.CiaCodigo && h.Id == entity.TipoNominaId && h.TipoSecuencia == entity.TipoNominaSecuencia && h.TipoEstado != 'C'))
            return "Debe seleccionar una nómina abierta";
        // Excluding the record's own Id lets an existing assignment be re-saved. The same invoice
        // in a different payroll is not refused.
        return await context.FacturasNominas.AnyAsync(f => f.CiaCodigo == entity.CiaCodigo && f.FactCodigo == entity.FactCodigo && f.FactPagare == entity.FactPagare
            && f.TipoNominaId == entity.TipoNominaId && f.TipoNominaSecuencia == entity.TipoNominaSecuencia && f.Id != entity.Id) ? "La factura ya está asignada a esa nómina" : null;
    }
}
