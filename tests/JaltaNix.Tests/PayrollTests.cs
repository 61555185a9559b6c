/*
 * Runs payroll periods end to end through the payroll page, open, close and reverse view models,
 * checking computed amounts against the rates of each scenario. Scenario seeds rates, a type, two
 * employees, an income and a loan directly in the database, while Entered builds a similar setup
 * through the entry forms; both open the type's first fortnight. Generate then loads and computes
 * the open period the way the payroll page does, and Stored reads back a header state and a loan
 * balance. The tests cover generation, closing, reversal, bank-paid periods, opening the next
 * period, deductions from per-capita discounts and invoices, and payroll type maintenance.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// Payroll runs through the view models of PayrollViewPage, PayrollOpenWindow, PayrollCloseWindow and
/// PayrollReverseFormPage (and PayrollService's SQL functions), and payroll types. Per scenario: a
/// fortnightly type (share 1/2 of the monthly salary) with TSS and ISR; employee 1 earns 30,000 a month
/// with a 2,000 income (counts for AFP, SFS and ISR) and a loan (instalment 1,000, balance 2,500);
/// employee 2 earns 100,000; AFP 2.87 %, SFS 3.04 %, the 2026 ISR brackets.
/// </summary>
[Collection("database"), FreshDatabase]
public class PayrollTests
{
    /// <summary>
    /// Runs before each test and resets SharedData to user 1, id 1 and company "0001"; the reversal
    /// test depends on user 1 being signed in.
    /// </summary>
    public PayrollTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// The code prefixes the type, income and loan type names and the two employee codes (code +
    /// "1", code + "2"), so calls with different codes give separate records.
    /// </summary>
    internal static async Task<(TiposNominaViewModel Type, string Emp1, string Emp2)> Scenario(string code)
    {
        await using var context = new JaltanixContext();
        // The TSS rates and ISR table are added only when no "TSS26" row exists.
        if (!await context.NomAfps.AnyAsync(a => a.AfpCodigo == "TSS26"))
        {
            context.NomAfps.Add(new NomAfp { AfpCodigo = "TSS26", CiaCodigo = "0001", AfpDesde = new(2026, 1, 1), AfpHasta = new(2026, 12, 31), AfpEmple = 2.87m, SeguroSocial = 3.04m });
            // No first-bracket rate is set, so income up to 416,220 a year is taxed at 0, and
            // employee 1's 383,887.20 a year gives no ISR.
            context.NomTablaisrs.Add(new NomTablaisr
            {
                CiaCodigo = "0001", Codigo = "ISR26", Desdef = new(2026, 1, 1), Hastaf = new(2026, 12, 31),
                Desdev1 = 0, Hastav1 = 416220m, Desdev2 = 416220.01m, Hastav2 = 624329m, Porcie2 = 15,
                Desdev3 = 624329.01m, Hastav3 = 867123m, Porcie3 = 20, Desdev4 = 867123.01m, Porcie4 = 25,
            });
        }
        var type = new TiposNomina { CiaCodigo = "0001", TipoCodigo = code, TipoDescripcion = "Quincenal " + code, TipoFrecuencia = 2, TipoDiasFrecuencia = 15, TipoTss = 1, TipoIsr = 1, Status = true,
            CuentaSueldo = "", CuentaAfp = "", CuentaSfs = "", CuentaSeg = "", CuentaIsr = "", IdentificadorTss = "", IndetificadorTssSalarioMinimo = "" };
        var income = new TiposIngreso { CiaCodigo = "0001", TipoNombre = "Incentivo " + code, TipoMonto = 2000, TipoAfp = 1, TipoTss = 1, TipoIsr = 1, TipoStatus = 'A' };
        var loanType = new TiposPrestamo { CiaCodigo = "0001", TipoPrestamoNombre = "Avance " + code };
        // Saving here gives type, income and loan type their generated keys, which the employees,
        // the income row and the loan below need.
        context.AddRange(type, income, loanType);
        await context.SaveChangesAsync();
        // Employee 1 earns 30,000 and employee 2 earns 100,000 a month; both are active and belong
        // to the new type.
        foreach (var (emp, salary) in new[] { (code + "1", 30000m), (code + "2", 100000m) })
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = emp, EmpNombres = "Empleado", EmpApellidos = emp, EmpImagen = [], EmpSue = salary, EmpAct = 'A', EmpFechai = new(2025, 1, 1), TipoNominaId = type.Id });
        // The income is attached to the type's Id and sequence 1, the period opened at the end of
        // this method.
        context.OtrosIngresos.Add(new OtrosIngreso { CiaCodigo = "0001", EmpCod = code + "1", Id = type.Id, TipoSecuencia = 1, TipoId = income.IdTipo });
        // Balance 2,500 and instalment 1,000: a generation withholds 1,000, and a close leaves
        // 1,500.
        context.NomPrestamos.Add(new NomPrestamo { CiaCodigo = "0001", PreDoc = "P-" + code, EmpCod = code + "1", PreFecha = new(2026, 2, 1), PreMonto = 3000, PreDescuento = 1000, PreBalance = 2500, PreCuotas = 3, TipoPrestamoId = loanType.TipoPrestamoId });
        await context.SaveChangesAsync();

        // As PayrollOpenWindow does for a type with no period yet.
        var open = new PayrollOpenWindowViewModel { SelectedTipoNomina = new AutoMapper.Mapper(JaltaNix.UI.BusinessLogic.AutoMapperConfig.CreateMap()).Map<TiposNominaViewModel>(type),
            SelectedStartDate = new(2026, 3, 1), SelectedEndDate = new(2026, 3, 15) };
        await open.OpenPayroll();
        // Here the open confirmation is read from Result.Data, whereas Entered reads the same text
        // from Result.Message.
        Assert.Equal("Nomina Aperturada", open.Result.Data);
        return (open.SelectedTipoNomina, code + "1", code + "2");
    }

    /// <summary>
    /// The same rates entered through their screens (TSS configuration, ISR table), a fortnightly payroll type
    /// with the "Incluye algún tipo de salario fijo" option picked on its form, one employee of it entered in
    /// the employee form (EmployeeTests.OpenFormAsync), and its first period (1-15 March) opened.
    /// </summary>
    internal static async Task<(TiposNominaViewModel Type, string Emp)> Entered(int option, decimal salary)
    {
        // The TSS configuration and ISR table are entered through their forms with the same
        // figures as Scenario; their result messages are not checked.
        await PayrollCatalogTests.Save(new TssConfigurationFormPageViewModel(), new NomAfpViewModel(), a => (a.AfpDesde, a.AfpHasta, a.AfpEmple, a.SeguroSocial) = (new(2026, 1, 1), new(2026, 12, 31), 2.87m, 3.04m));
        await PayrollCatalogTests.Save(new IncomeTaxTableFormPageViewModel(), new NomTablaisrViewModel(), t =>
            (t.Codigo, t.Desdef, t.Hastaf, t.Hastav1, t.Desdev2, t.Hastav2, t.Porcie2, t.Desdev3, t.Hastav3, t.Porcie3, t.Desdev4, t.Porcie4) =
            ("ISR26", new(2026, 1, 1), new(2026, 12, 31), 416220m, 416220.01m, 624329m, 15, 624329.01m, 867123m, 20, 867123.01m, 25));
        var form = new PayrollTypeFormPageViewModel();
        Assert.Equal("Registro añadido con éxito", await PayrollCatalogTests.Save(form, new TiposNominaViewModel(), t =>
        {
            (t.TipoCodigo, t.TipoDescripcion, t.TipoFrecuencia) = ("QE", "QUINCENAL", 2);
            // The option is passed to the salary-selection command as its string form; tests use 1
            // and 2.
            form.ChangeSalarySelectionCommand.Execute($"{option}");
        }));

        // The employee form's photo, salary and payroll type.
        var employee = await EmployeeTests.OpenFormAsync(null);
        var emp = employee.NomEmpleadoView;
        (emp.EmpNombres, emp.EmpApellidos, emp.EmpImagen, emp.EmpSue, emp.EmpFechai, emp.TipoNominaId) = ("Ana", "Peña", [1], salary, new(2025, 1, 1), form.Tipo!.Id);
        await employee.Save();
        // The result message is passed as the failure text, so a refused employee save shows why.
        Assert.True(employee.Result.Success, employee.Result.Message);

        var open = new PayrollOpenWindowViewModel { SelectedTipoNomina = form.Tipo, SelectedStartDate = new(2026, 3, 1), SelectedEndDate = new(2026, 3, 15) };
        await open.OpenPayroll();
        Assert.Equal("Nomina Aperturada", open.Result.Message);
        // EmpCod is read after the save.
        return (form.Tipo, emp.EmpCod);
    }

    /// <summary>As PayrollViewPage does: the types, then the type's combo (its open period is selected), then LoadData.</summary>
    internal static async Task<PayrollViewPageViewModel> Generate(TiposNominaViewModel type)
    {
        var list = new PayrollViewPageViewModel();
        // Types and configuration are loaded before the type is selected.
        await list.LoadNomina();
        await list.LoadConfiguracion();
        // The type is taken from the page's own list, so the selection is that instance and not
        // the argument.
        list.SelectedTipoNomina = list.NominaViewModel.Single(t => t.Id == type.Id);
        await list.LoadDataCommand.ExecuteAsync(null);
        // A failed generation stops the calling test here, showing the page's message.
        Assert.True(list.Result.Success, list.Result.Message);
        return list;
    }

    private static async Task<(char State, decimal Balance)> Stored(TiposNominaViewModel type, string emp)
    {
        await using var context = new JaltanixContext();
        // Reads the state of the type's first period and the single loan of the employee; Single
        // throws if the employee has no loan or more than one.
        return ((await context.Encabezados.SingleAsync(e => e.Id == type.Id && e.TipoSecuencia == 1)).TipoEstado,
                (await context.NomPrestamos.SingleAsync(p => p.EmpCod == emp)).PreBalance);
    }

    [Fact]
    public async Task A_payroll_is_opened_once_and_generated_with_each_employees_amounts_and_detail()
    {
        var (type, emp1, emp2) = await Scenario("PG");
        // A second period for a type that still has an open one is refused.
        var twice = new PayrollOpenWindowViewModel { SelectedTipoNomina = type, SelectedStartDate = new(2026, 3, 16), SelectedEndDate = new(2026, 3, 31) };
        await twice.OpenPayroll();
        Assert.StartsWith("Las siguientes nominas ya estan abierta", twice.Result.Message);

        var list = await Generate(type);
        // Net 14,995.30 = 15,000 + 2,000 − 487.90 (2.87 % of 17,000) − 516.80 (3.04 % of 17,000) −
        // 0 ISR − 1,000 loan instalment.
        var one = list.ListNomina.Single(r => r.Emp_cod == emp1);
        // 30,000 / 2; AFP and SFS on 15,000 + 2,000; ISR: (17,000 - 1,004.70) x 24 = 383,887.20 a year, under the first bracket.
        Assert.Equal((15000m, 2000m, 487.90m, 516.80m, 0m, 1000m, 14995.30m),
            (one.Emp_sue, one.Monto_ingresos, one.Monto_afp, one.Monto_sfs, one.Monto_isr, one.Monto_prest, one.total));
        // 1,435 and 1,520 are 2.87 % and 3.04 % of the fortnight's 50,000; employee 2 has no
        // income row.
        var two = list.ListNomina.Single(r => r.Emp_cod == emp2);
        // 100,000 / 2; ISR: (50,000 - 2,955) x 24 = 1,129,080 a year: 15 % of 208,108.99 + 20 % of 242,793.99
        // + 25 % of 261,956.99 = 145,264.39, / 24 = 6,052.68.
        Assert.Equal((50000m, 1435m, 1520m, 6052.68m), (two.Emp_sue, two.Monto_afp, two.Monto_sfs, two.Monto_isr));
        // The page's TotalNeto is the sum of the two rows' nets.
        Assert.Equal(one.total + two.total, list.TotalNeto);

        // The drawer: the employee's row, the income behind it and the loan it withholds.
        await list.LoadSelectedDetalle(emp1);
        Assert.Equal(emp1, Assert.Single(list.DataView).Emp_cod);
        Assert.Single(list.Detalle.ListOtrosIngreso);
        // Generation leaves the stored balance alone, so the loan still shows 2,500 before the
        // close.
        Assert.Equal(2500m, Assert.Single(list.Detalle.ListPrestamo).PreBalance);
    }

    [Fact]
    public async Task Closing_pays_the_loan_once_and_reversing_reopens_and_gives_it_back()
    {
        var (type, emp1, _) = await Scenario("PC");
        var list = await Generate(type);

        // As PayrollCloseWindow does with the page's selected period.
        var close = new PayrollCloseWindowViewModel { Encabezado = list.SelectedEncabezado! };
        await close.ClosePayroll();
        Assert.Equal("Nomina cerrada.", close.Message);
        // Closing sets the state to 'C' and takes the instalment: 2,500 − 1,000 = 1,500.
        Assert.Equal(('C', 1500m), await Stored(type, emp1));
        await using (var closed = new JaltanixContext())
        {
            // Generation dated the payment at the period end; the close keeps that date and closes on it.
            var header = await closed.Encabezados.SingleAsync(e => e.Id == type.Id && e.TipoSecuencia == 1);
            Assert.Equal((new DateOnly(2026, 3, 15), new DateOnly(2026, 3, 15)), (header.FechaPago, header.FechaCierre));
        }
        // Closing a period that is already closed fails with an error message.
        await close.ClosePayroll();
        Assert.Equal("Ocurrio un error al cerrar la nomina!", close.Message);
        // The failed second close does not take another instalment; the balance stays 1,500.
        Assert.Equal(1500m, (await Stored(type, emp1)).Balance);

        // As PayrollReverseFormPage does: the closed periods, one picked, the flags, Reversar.
        var reverse = new PayrollReverseFormPageViewModel();
        // Loads the types with their closed periods; this type has exactly one, as the next lines
        // require.
        await reverse.GetPayrolls();
        reverse.SelectedTipoNomina = reverse.TipoNominaViewList.Single(t => t.Id == type.Id);
        reverse.SelectedEncabezado = Assert.Single(reverse.SelectedTipoNomina.Encabezados);
        // Both flags are set, so the reversal also removes the loan payments and the other
        // incomes, as checked below.
        reverse.RevertirNomina.BorrarPrestamos = true;
        reverse.RevertirNomina.BorrarIngresos = true;
        // The authorization dialog asks for the signed-in user's own password.
        SharedData.UsuaItem = 1;
        // With user 1 signed in, the authorization password is "ADMIN".
        Assert.Equal("ADMIN", reverse.GetAuthorizationPassword());
        await reverse.ProccesPayroll();
        Assert.True(reverse.Result.Success, reverse.Result.Message);
        // Reversal reopens the period ('A') and gives the 1,000 back to the balance: 1,500 + 1,000
        // = 2,500.
        Assert.Equal(('A', 2500m), await Stored(type, emp1));
        await using var context = new JaltanixContext();
        Assert.False(await context.OtrosIngresos.AnyAsync(o => o.EmpCod == emp1));
        Assert.False(await context.PrestamosPagos.AnyAsync(p => p.EmpCod == emp1));
        // After the income rows are deleted, a fresh generation shows no income for employee 1.
        Assert.Equal(0m, (await Generate(type)).ListNomina.Single(r => r.Emp_cod == emp1).Monto_ingresos);
    }

    [Fact]
    public async Task A_period_paid_to_the_bank_is_not_recalculated_and_after_closing_the_next_one_opens()
    {
        var (type, _, _) = await Scenario("PB");
        var list = await Generate(type);
        // The period of the last generation is marked as paid to the bank.
        await list.MarkPayrollAsPaidToBank();
        Assert.True(list.Result.Success);
        bool paid = false;
        // The handler is attached after marking, so only the reload below can set paid.
        list.nominaPagadaGenerada += (_, _) => paid = true;
        // Reloading a bank-paid period raises nominaPagadaGenerada and leaves ListNomina empty
        // instead of computing the rows again.
        await list.LoadDataCommand.ExecuteAsync(null);
        Assert.True(paid);
        Assert.Empty(list.ListNomina);

        await new PayrollCloseWindowViewModel { Encabezado = list.SelectedEncabezado! }.ClosePayroll();
        // The types are reloaded after the close so that the page sees the type with no open
        // period.
        await list.LoadNomina();
        list.SelectedTipoNomina = list.NominaViewModel.Single(t => t.Id == type.Id);
        Assert.Null(list.SelectedEncabezado);
        // PayrollOpen opens the next period, sequence 2, covering the fortnight right after the
        // closed one.
        await list.PayrollOpen();
        Assert.True(list.Result.Success, list.Result.Message);
        Assert.Equal((2, new DateOnly(2026, 3, 16), new DateOnly(2026, 3, 31)),
            (list.SelectedEncabezado!.TipoSecuencia, list.SelectedEncabezado.FechaInicio, list.SelectedEncabezado.FechaFinal));
    }

    [Fact]
    public async Task A_payroll_type_saved_with_its_TSS_and_ISR_option_withholds_them()
    {
        // Option 1 on the type form, with a 100,000 salary, gives the same withholdings as
        // Scenario's employee 2.
        var (type, emp) = await Entered(1, 100000m);
        var row = (await Generate(type)).ListNomina.Single(r => r.Emp_cod == emp);
        Assert.Equal((50000m, 1435m, 1520m, 6052.68m), (row.Emp_sue, row.Monto_afp, row.Monto_sfs, row.Monto_isr));
    }

    [Fact]
    public async Task Other_income_and_discount_entered_through_their_forms_change_the_net_by_what_was_entered()
    {
        var (type, emp) = await Entered(1, 30000m);
        // The type's only employee is the one Entered created, so the list has a single row; this
        // row is the baseline before the income and discount exist.
        var before = (await Generate(type)).ListNomina.Single();
        // The type forms: name, amount and, for the income, the AFP/SFS/ISR boxes.
        var incomeType = new IncomeTypeFormPageViewModel { Item = new TiposIngresoViewModel() };
        // The income type is saved with its AFP, TSS and ISR boxes set, so the amount below also
        // counts toward those withholdings.
        await incomeType.OpenAsync(true);
        (incomeType.Item!.TipoNombre, incomeType.Item.TipoMonto, incomeType.Item.TipoAfp, incomeType.Item.TipoTss, incomeType.Item.TipoIsr) = ("Incentivo", 2000, 1, 1, 1);
        await incomeType.RibbonSaveCommand.ExecuteAsync(null);
        var discountType = new DiscountTypeFormPageViewModel { Item = new TiposDescuentoViewModel() };
        await discountType.OpenAsync(true);
        (discountType.Item!.TipoNombre, discountType.Item.TipoMonto) = ("Uniforme", 300);
        await discountType.RibbonSaveCommand.ExecuteAsync(null);

        // The entry forms opened from the payroll: the employee and payroll preloaded, the type picked.
        var income = new NewOtherIncomeFormPageViewModel();
        await income.OpenAsync(true);
        // Sequence 1 is the period Entered opened.
        await income.PreloadAsync(emp, type.Id, 1);
        await income.LoadTiposIngresoAsync();
        // Only one income type exists in this test, so Tipos holds exactly that one.
        income.Item!.TipoId = income.Tipos.Single().IdTipo;
        await income.RibbonSaveCommand.ExecuteAsync(null);
        var discount = new NewOtherDiscountFormPageViewModel();
        await discount.OpenAsync(true);
        await discount.PreloadAsync(emp, type.Id, 1);
        await discount.LoadTiposDescuentoAsync();
        discount.Item!.TipoId = discount.Tipos.Single().IdTipo;
        await discount.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Registro añadido con éxito", discount.Result!.Message);

        // AFP and SFS on 15,000 + 2,000 (430.50 + 456 before); ISR still 0.
        var row = (await Generate(type)).ListNomina.Single();
        Assert.Equal((2000m, 300m, 487.90m, 516.80m, 0m), (row.Monto_ingresos, row.Monto_desc, row.Monto_afp, row.Monto_sfs, row.Monto_isr));
        // 57.40 and 60.80 are 2.87 % and 3.04 % of the added 2,000, taken on top of the 300
        // discount.
        Assert.Equal(before.total + 2000 - 300 - 57.40m - 60.80m, row.total);
    }

    [Fact]
    public async Task A_per_capita_discount_and_an_assigned_invoice_are_deducted_and_closing_lowers_the_invoice_balance()
    {
        // Option 2 is picked on the type form this time.
        var (type, emp) = await Entered(2, 30000m);
        var perCapita = new InsuranceDiscountFormPageViewModel { Descuento = new DescuentoSeguroViewModel() };
        await perCapita.OpenAsync(true);
        await perCapita.SetEmployeeAsync(emp);
        perCapita.Item!.SegDependiente = 1200;
        await perCapita.RibbonSaveCommand.ExecuteAsync(null);
        // No screen gives an employee a client code or enters CxC invoices.
        await using (var context = new JaltanixContext())
        {
            // The client code is set directly in the database, because the test enters the CxC
            // invoice by SQL instead of through a form.
            await context.NomEmpleados.Where(e => e.EmpCod == emp).ExecuteUpdateAsync(u => u.SetProperty(e => e.ClieCodigo, "C01"));
            // The invoice belongs to client C01, the employee's client code, with a balance of
            // 1,500.
            await context.Database.ExecuteSqlRawAsync("INSERT INTO cxc_factura (cia_codigo, fact_tipo, fact_codigo, fact_pagare, clie_codigo, fact_balance, fact_fecha) VALUES ('0001', 'FA', 'F100', '1', 'C01', 1500, '2026-02-10')");
        }
        var invoice = new OutstandingInvoicesAccountsReceivableViewPageViewModel();
        await invoice.OpenAsync(true);
        await invoice.SetEmployeeAsync(emp);
        (invoice.SelectedNomina, invoice.SelectedFactura, invoice.Item!.MontoDescuento) = (invoice.Nominas.Single(), invoice.Facturas.Single(), 500);
        await invoice.RibbonSaveCommand.ExecuteAsync(null);

        // 1,200 a month is 600 a fortnight.
        var list = await Generate(type);
        Assert.Equal((600m, 500m), (list.ListNomina.Single().Monto_seguros, list.ListNomina.Single().Monto_desc));
        await new PayrollCloseWindowViewModel { Encabezado = list.SelectedEncabezado! }.ClosePayroll();
        await using var check = new JaltanixContext();
        // Closing the period lowers the invoice balance by the 500 deducted: 1,500 − 500 = 1,000.
        Assert.Equal(1000m, (await check.CxcFacturas.SingleAsync()).FactBalance);
    }

    [Fact]
    public async Task Payroll_types_are_saved_listed_named_once_and_kept_while_an_employee_uses_them()
    {
        var form = new PayrollTypeFormPageViewModel { Tipo = new TiposNominaViewModel() };
        await form.OpenAsync(true);
        form.Tipo!.TipoCodigo = "TM";
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // The message is read through the FormPageViewModel base type; a missing description is
        // refused before anything is stored.
        Assert.Equal("La descripción del tipo de nómina es obligatoria", ((FormPageViewModel<TiposNomina, TiposNominaViewModel>)form).Result!.Message);
        form.Tipo.TipoDescripcion = "MENSUAL";
        // Frequency 3, which the list shows as "Mensual" below.
        form.Tipo.TipoFrecuencia = 3;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.Result!.Success, form.Result.Message);

        var list = new PayrollTypeViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var type = Assert.Single(list.Items, t => t.TipoCodigo == "TM");
        // FrecuenciaTexto is derived from the frequency; it does not come from the uppercase
        // description typed in.
        Assert.Equal("Mensual", type.FrecuenciaTexto);

        var twin = new PayrollTypeFormPageViewModel { Tipo = new TiposNominaViewModel() };
        await twin.OpenAsync(true);
        (twin.Tipo!.TipoCodigo, twin.Tipo.TipoDescripcion) = ("TM", "OTRA");
        await twin.RibbonSaveCommand.ExecuteAsync(null);
        // A second type with the same code "TM" is refused, even with another description.
        Assert.Equal("Ya existe un tipo de nómina con ese identificador", twin.Result!.Message);

        await using (var context = new JaltanixContext())
        {
            // An employee that uses the type makes the delete below fail with the dependents
            // message.
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "TM1", EmpNombres = "Ana", EmpApellidos = "Peña", EmpImagen = [], TipoNominaId = type.Id });
            await context.SaveChangesAsync();
        }
        list.SelectedItem = type;
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.Equal("Este registro no se puede eliminar pues tiene datos dependientes", list.Result!.Message);
    }
}
