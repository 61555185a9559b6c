/*
 * Checks the view model that assigns an employee's receivable invoice to an open payroll with an
 * amount to deduct. Each test seeds its rows through a JaltanixContext that is disposed before the
 * view model reads them. It then drives the form as its page would: OpenAsync on a new record,
 * SetEmployeeAsync with the typed code, the payroll and invoice selections, and the ribbon's Save
 * command. The assertions read the message left in Result and the stored rows.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// Outstanding employee invoices (OutstandingInvoicesAccountsReceivableViewPage): an employee's CxC
/// invoice with a balance assigned to an open payroll with the amount to deduct.
/// </summary>
[Collection("database"), FreshDatabase]
public class OutstandingInvoiceTests
{
    /// <summary>
    /// The session user, id and company go in before each test, and every row seeded here uses the
    /// same company code 0001.
    /// </summary>
    public OutstandingInvoiceTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public async Task An_employee_invoice_is_deducted_in_an_open_payroll_within_its_balance_once()
    {
        await using (var context = new JaltanixContext())
        {
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "INV1", EmpNombres = "Ana", EmpApellidos = "Peña", ClieCodigo = "C01", Numcen = "01", EmpImagen = [] });
            var type = new TiposNomina { CiaCodigo = "0001", TipoCodigo = "Q", TipoDescripcion = "Quincenal", TipoEstado = 'A', TipoSecuencia = 1, CuentaSueldo = "", CuentaAfp = "", CuentaSfs = "", CuentaSeg = "", CuentaIsr = "", IdentificadorTss = "", IndetificadorTssSalarioMinimo = "" };
            context.Add(type);
            // Saved first so that the generated type.Id exists, because the payroll period added
            // next takes that same value as its Id.
            await context.SaveChangesAsync();
            context.Add(new Encabezado { Id = type.Id, CiaCodigo = "0001", TipoSecuencia = 1, TipoEstado = 'A', TipoEntradacnt = "", DocumentoEntradacnt = "", FechaInicio = new(2026, 3, 1), FechaFinal = new(2026, 3, 15), FechaAdd = DateTime.Now });
            await context.SaveChangesAsync();
            // Two invoices for the employee's client code are seeded, one with a balance of 1500
            // and one at zero. The single invoice asserted below shows that the zero-balance
            // invoice is not offered.
            await context.Database.ExecuteSqlRawAsync("INSERT INTO cxc_factura (cia_codigo, fact_tipo, fact_codigo, fact_pagare, clie_codigo, fact_balance, fact_fecha) VALUES ('0001', 'FA', 'F100', '1', 'C01', 1500, '2026-02-10'), ('0001', 'FA', 'F101', '1', 'C01', 0, '2026-02-11')");
        }

        // As the page does: a new record, then the employee typed in its code box.
        var form = new OutstandingInvoicesAccountsReceivableViewPageViewModel();
        // The employee is set only after the form has been opened as a new record, which is the
        // order the page uses.
        await form.OpenAsync(true);
        await form.SetEmployeeAsync("INV1");
        form.SelectedNomina = Assert.Single(form.Nominas);
        form.SelectedFactura = Assert.Single(form.Facturas);
        Assert.Equal(("Ana Peña", 1500m), (form.EmpNom, form.Item!.FactBalance));
        // 2000 exceeds the invoice's 1500 balance, so the save is refused, and the single stored
        // row read later shows nothing was written for it.
        form.Item.MontoDescuento = 2000;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("El monto a descontar debe ser mayor que cero y no mayor que el balance de la factura", form.Result!.Message);

        form.Item.MontoDescuento = 500;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Registro añadido con éxito", form.Result!.Message);
        await using (var context = new JaltanixContext())
        {
            var row = await context.FacturasNominas.SingleAsync();
            // The stored balance is what remains after the deduction, 1500 - 500 = 1000. The
            // invoice date comes from the invoice row, and the payroll id comes from the selected
            // period.
            Assert.Equal(("INV1", "F100", 500m, 1000m, new DateOnly(2026, 2, 10), form.SelectedNomina.Id), (row.EmpCod, row.FactCodigo, row.MontoDescuento, row.MontoBalance, row.FactFecha, row.TipoNominaId));
        }

        // New keeps the payroll shown: the same invoice for the same payroll.
        form.RibbonNewCommand.Execute(null);
        // After New the employee is set again while SelectedNomina is kept, so choosing the same
        // invoice again meets the check for an invoice already assigned to that payroll.
        await form.SetEmployeeAsync("INV1");
        form.SelectedFactura = form.Facturas[0];
        form.Item!.MontoDescuento = 100;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("La factura ya está asignada a esa nómina", form.Result!.Message);
    }

    [Fact]
    public async Task Saving_without_an_employee_or_an_invoice_is_refused()
    {
        var form = new OutstandingInvoicesAccountsReceivableViewPageViewModel();
        await form.OpenAsync(true);
        // An unknown code reports its message and leaves no employee set, so the save that follows
        // is refused as if no employee had been given.
        await form.SetEmployeeAsync("NOPE");
        Assert.Equal("El empleado no existe", form.Result!.Message);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe indicar el empleado", form.Result!.Message);
    }
}
