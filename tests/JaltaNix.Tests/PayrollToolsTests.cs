/*
 * Drives the payroll tool view models: a direct advance payment form, the cash breakdown, the bank
 * layout configuration and the electronic payroll file it feeds, the company payroll
 * configuration, ISR balances in favour, and debit note entries. Most tests build their payroll
 * with PayrollTests first. Each test shows the refusals a page gives, in the order it checks them,
 * before the accepted save. It then reads the stored rows back through a new JaltanixContext. Data
 * that no page enters, such as accounting tables or employee bank fields, is seeded directly with
 * raw SQL or ExecuteUpdate.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Functions;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// Payroll tools on PayrollTests' generated fortnight (employee 1 nets 14,995.30, employee 2 40,992.32):
/// direct advance payments, cash breakdown, bank file layouts, electronic payroll files and debit notes;
/// the payroll configuration and ISR balances in favour.
/// </summary>
[Collection("database"), FreshDatabase]
public class PayrollToolsTests
{
    public PayrollToolsTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public async Task An_advance_paid_directly_lowers_its_balance_and_no_more_than_it_is_paid()
    {
        // Only the scenario is built, with no payroll generated. Employee 1 has the advance and
        // employee 2 has none.
        var (_, emp1, emp2) = await PayrollTests.Scenario("DP");
        var form = new DirectPaymentAdvanceSalaryFormPageViewModel();
        await form.OpenAsync(isNew: true);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe indicar el empleado", form.Result!.Message);

        await form.SetEmployeeAsync(emp2);
        // An employee without pending advances is reported as soon as the code is set.
        Assert.Equal("El empleado no tiene avances pendientes", form.Result!.Message);
        await form.SetEmployeeAsync(emp1);
        // For employee 1 the form picks the pending advance and proposes paying its whole balance
        // of 2,500.
        Assert.Equal(("P-DP", 2500m), (form.Item!.PreDoc, form.Item.PagoMonto));
        // 3,000 exceeds the 2,500 balance, so the save is refused.
        form.Item.PagoMonto = 3000;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("El monto debe ser mayor que cero y no exceder el balance del avance", form.Result!.Message);
        form.Item.PagoMonto = 1000;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Registro añadido con éxito", form.Result!.Message);

        await using var context = new JaltanixContext();
        // The advance balance drops by the payment, 2,500 - 1,000 = 1,500, and the payment row
        // records that new balance.
        Assert.Equal(1500m, (await context.NomPrestamos.SingleAsync(p => p.EmpCod == emp1)).PreBalance);
        var paid = await context.PrestamosPagos.SingleAsync(p => p.EmpCod == emp1);
        Assert.Equal(("P-DP", 1000m, 1500m), (paid.PreDoc, paid.PagoMonto, paid.PagoBalance));
    }

    [Fact]
    public async Task The_cash_breakdown_counts_each_employees_bills_and_the_payrolls_totals()
    {
        var (type, _, _) = await PayrollTests.Scenario("CB");
        await PayrollTests.Generate(type);
        var page = new CashPayrollBreakdownPageViewModel();
        // The payroll types are loaded first, and the period is then picked from the chosen type's
        // Encabezados.
        await page.FillPayrollViewList();
        page.SelectedTipoNomina = page.TipoNominaViewList.Single(t => t.Id == type.Id);
        await page.ProcessCommand.ExecuteAsync(null);
        // A type without a period is refused.
        Assert.Equal("Seleccione un tipo de secuencia válido", page.Result.Message);
        page.SelectedEncabezado = page.SelectedTipoNomina.Encabezados.Single();
        await page.ProcessCommand.ExecuteAsync(null);
        // With no cash denominations configured, there is nothing to break the nets down into.
        Assert.Equal("No hay denominaciones de efectivo configuradas", page.Result.Message);

        await using (var context = new JaltanixContext())
        {
            // Three bills (type 'B') and one coin (type 'M') with a value of 1 are added.
            context.SisDenominaciones.AddRange(new SisDenominacion { Codigo = 1, Valor = 2000, Tipo = 'B' }, new SisDenominacion { Codigo = 2, Valor = 500, Tipo = 'B' },
                new SisDenominacion { Codigo = 3, Valor = 100, Tipo = 'B' }, new SisDenominacion { Codigo = 4, Valor = 1, Tipo = 'M' });
            await context.SaveChangesAsync();
        }
        await page.ProcessCommand.ExecuteAsync(null);
        // 14,995.30 = 7 x 2,000 + 500 + 4 x 100 + 95 x 1 + 0.30; 40,992.32 = 20 x 2,000 + 500 + 4 x 100 + 92 x 1 + 0.32.
        Assert.Equal([7, 1, 4, 95], page.Employees.Single(e => e.EmployeeCode == "CB1").Breakdown.Select(b => b.Quantity));
        // Totals add both employees for each value: 7 + 20 = 27 of 2,000, 1 + 1 = 2 of 500, 4 + 4
        // = 8 of 100, and 95 + 92 = 187 of 1.
        Assert.Equal([(2000m, 27), (500m, 2), (100m, 8), (1m, 187)], page.TotalDenominations.Select(d => (d.Value, d.Quantity)));
        // TotalAmount is both nets, 14,995.30 + 40,992.32 = 55,987.62. The cents that no
        // denomination covers add up to 0.30 + 0.32 = 0.62.
        Assert.Equal((55987.62m, 0.62m), (page.TotalAmount, page.TotalRemainder));
        // A negative amount with no denominations yields no items and a zero remainder.
        Assert.Empty(CashBreakdownCalculator.Calculate(-5, [], out var nothing));
        Assert.Equal(0m, nothing);
    }

    /// <summary>
    /// Seeds, in one save, the bank the layouts name together with the given layouts.
    /// </summary>
    private static async Task Bank(params NomConfarchbanco[] layouts)
    {
        await using var context = new JaltanixContext();
        context.CxcBancos.Add(new CxcBanco { CiaCodigo = "0001", BancCodigo = "BP", BancNombre = "Banco Popular" });
        context.AddRange(layouts);
        await context.SaveChangesAsync();
    }

    [Fact]
    public async Task A_banks_file_layout_is_saved_once_per_bank_then_updated_and_offered_by_the_electronic_payroll()
    {
        // The bank is created through its maintenance form before the layout page is opened.
        var bank = new BankMaintenanceFormPageViewModel { Banco = new CxcBancoViewModel() };
        await bank.OpenAsync(true);
        (bank.Item!.BancCodigo, bank.Item.BancNombre) = ("BP", "Banco Popular");
        await bank.RibbonSaveCommand.ExecuteAsync(null);
        var page = new BankFileConfigurationPageViewModel();
        await page.LoadData();
        // The page offers eleven layouts.
        Assert.Equal(11, ((List<string>)page.LayoutList).Count);
        // The only bank is preselected.
        Assert.Equal("BP", page.SelectedCxcBanco.BancCodigo);
        var config = page.SelectedNomConfarchbanco;
        (config.IdCiaBanco, config.SecEnvio, config.CodBancodestino, config.Correo, page.SelectedNomConfarchbancoIndex) = ("77", "01", "BP", "nomina@empresa.do", 0);
        // Every field except the bank account is filled, with layout index 0 chosen, so the save
        // is refused for the account alone.
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Equal("La cuenta bancaria es obligatoria", page.Result.Message);
        config.CuentaBancaria = "800-1";
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Equal("Registro guardado con éxito", page.Result.Message);

        page = new BankFileConfigurationPageViewModel();
        await page.LoadData();
        page.SelectedCxcBanco = page.CxcBancoList.Single();
        // A fresh page reads the stored row back, and index 0 was saved as layout id 1.
        Assert.Equal((1, "800-1"), (page.SelectedNomConfarchbanco.IdLayout, page.SelectedNomConfarchbanco.CuentaBancaria));
        page.SelectedNomConfarchbanco.SecEnvio = "02";
        await page.SaveCommand.ExecuteAsync(null);
        // Saving a bank that already has a row updates that row, and the single row read below
        // shows no second one was added.
        Assert.Equal("Registro actualizado con éxito", page.Result.Message);
        await using var context = new JaltanixContext();
        Assert.Equal("02", (await context.NomConfarchbancos.SingleAsync()).SecEnvio);

        var electronic = new ElectronicPayrollFormPageViewModel();
        electronic.Reload();
        // Reload is not awaited here, so the test polls up to 100 times at 50 ms intervals until
        // the bank is selected.
        for (int i = 0; i < 100 && electronic.SelectedBanco == null; i++) await Task.Delay(50);
        // The electronic payroll page preselects the configured bank and its account.
        Assert.Equal(("BP", "800-1"), (electronic.SelectedBanco?.BancCodigo, electronic.CuentaBancaria));
    }

    [Fact]
    public async Task The_electronic_payroll_file_follows_the_banks_layout_byte_by_byte()
    {
        var (type, emp1, emp2) = await PayrollTests.Scenario("EP");
        await PayrollTests.Generate(type);
        // Layout 1 is set for the bank that the employees are given next.
        await Bank(new NomConfarchbanco { CiaCodigo = "0001", BancCodigo = "BP", IdCiaBanco = "77", SecEnvio = "01", CodBancodestino = "BP", Correo = "nomina@empresa.do", CuentaBancaria = "800-1", IdLayout = 1 });
        await using (var context = new JaltanixContext())
        {
            foreach (var (emp, account, id) in new[] { (emp1, "1111", "001-0000001-1"), (emp2, "2222", "001-0000002-2") })
                await context.NomEmpleados.Where(e => e.EmpCod == emp).ExecuteUpdateAsync(u => u.SetProperty(e => e.BancCodigo, "BP").SetProperty(e => e.EmpCuenban, account).SetProperty(e => e.EmpCed, id));
        }
        (SharedData.RNC, SharedData.NombreCompany) = ("1-01-00000-1", "Empresa");

        // As ElectronicPayrollViewPage does: Reload (the bank is preselected), a type, its period, Generar.
        var page = new ElectronicPayrollFormPageViewModel();
        page.Reload();
        await page.FillPayrollViewList();
        for (int i = 0; i < 100 && page.SelectedBanco == null; i++) await Task.Delay(50);
        Assert.Equal("800-1", page.CuentaBancaria);
        await page.ProcessCommand.ExecuteAsync(null);
        // Processing before a payroll type is chosen is refused.
        Assert.Equal("Seleccione un tipo de nómina válido", page.Result!.Message);
        page.SelectedTipoNomina = page.TipoNominaViewList.Single(t => t.Id == type.Id);
        page.SelectedEncabezado = page.SelectedTipoNomina.Encabezados.Single();
        bool opened = false;
        // OpenDialog is raised when the file is ready, and the flag records that it was.
        page.OpenDialog += (_, _) => opened = true;
        await page.ProcessCommand.ExecuteAsync(null);
        Assert.True(opened);

        var file = page.finalFile!;
        const string period = " PAGO DE NOMINA DE 01-03-2026 AL 15-03-2026";
        // Each detail line is fixed width. The amount field is the net in cents padded to 13
        // digits, so 14,995.30 becomes 0000001499530 and 40,992.32 becomes 0000004099232. Lines
        // are joined with CRLF, and the last line has no line ending.
        Assert.Equal(
            "N101000001      " + "010000001" + "1111" + new string(' ', 21) + "1214BP822" + "0000001499530" + "CE00100000011  " + new string(' ', 8) + "EMPLEADO EP1" + new string(' ', 18) + period + "\r\n" +
            "N101000001      " + "010000002" + "2222" + new string(' ', 21) + "1214BP822" + "0000004099232" + "CE00100000022  " + new string(' ', 8) + "EMPLEADO EP2" + new string(' ', 18) + period,
            file.fileDetails);
        // The header carries the count of detail lines, 0000002, and the total in cents, with
        // 55,987.62 written as 0000005598762. Today's date follows it.
        Assert.StartsWith("H101000001      " + "Empresa" + new string(' ', 28) + "01" + "01" + $"{page.SelectedEncabezado.FechaPago:yyyyMMdd}" + new string('0', 28) + "0000002" + "0000005598762" + new string('0', 15) + $"{DateTime.Today:yyyyMMdd}", file.fileHeader);
        Assert.EndsWith("nomina@empresa.do", file.fileHeader);
        // The content is the header, then CRLF, then the detail lines.
        Assert.Equal(file.fileHeader + "\r\n" + file.fileDetails, file.fileContent);
        // The file name embeds today's month and day. TotalNomina is the sum of both nets.
        Assert.Equal(($"PE0000102{DateTime.Today:MMdd}01E", 55987.62m), (file.fileName, page.TotalNomina));

        // Layout 6 writes each amount with its cents, and so the header's total.
        await using (var context = new JaltanixContext())
            await context.NomConfarchbancos.ExecuteUpdateAsync(u => u.SetProperty(c => c.IdLayout, 6));
        // A fresh page is used after the stored layout has been changed to 6.
        var layout6 = new ElectronicPayrollFormPageViewModel();
        layout6.Reload();
        await layout6.FillPayrollViewList();
        for (int i = 0; i < 100 && layout6.SelectedBanco == null; i++) await Task.Delay(50);
        layout6.SelectedTipoNomina = layout6.TipoNominaViewList.Single(t => t.Id == type.Id);
        layout6.SelectedEncabezado = layout6.SelectedTipoNomina.Encabezados.Single();
        await layout6.ProcessCommand.ExecuteAsync(null);
        // Layout 6 writes the total with its decimal point, so 55,987.62 appears as
        // 00000055987.62.
        Assert.Contains("00000055987.62", layout6.finalFile!.fileHeader);

        // The page's answer to "marcar la nomina como pagada a banco".
        await page.ChangedStatePayroll();
        await using var check = new JaltanixContext();
        Assert.True((await check.Encabezados.SingleAsync(e => e.Id == type.Id)).NominaPagadaBanco);
    }

    [Fact]
    public async Task The_payroll_configuration_is_saved_once_per_company_and_keeps_what_the_page_does_not_show()
    {
        var (type, _, _) = await PayrollTests.Scenario("CF");
        await using (var context = new JaltanixContext())
        {
            // This is the company's only discount type, so page.TiposDescuento.Single picks it.
            context.TiposDescuentos.Add(new TiposDescuento { CiaCodigo = "0001", TipoNombre = "Licencia", CuentaDescuento = "", TipoStatus = 'A' });
            await context.SaveChangesAsync();
        }
        var page = new ConfigurationsPageViewModel();
        await page.Load();
        var config = page.ConfiguracionView;
        // 25:00 is not a valid hour, so the save stops at the format check.
        config.InicioHorasNocturnas = "25:00";
        await page.Save();
        Assert.Equal("La hora debe tener el formato HH:mm", page.Result!.Message);
        config.InicioHorasNocturnas = "21:00";
        await page.Save();
        // Once the time is valid, the next check is the payroll type.
        Assert.StartsWith("Debe seleccionar el tipo de nómina", page.Result!.Message);
        (config.TipoNomina, config.TipoIngresoDiasFeriados, config.TipoIngresoHorasDoble, config.TipoDescuentoLicenciaHosp, config.MaxDenominacion) =
            (type.Id, page.TiposIngreso.Single().IdTipo, page.TiposIngreso.Single().IdTipo, page.TiposDescuento.Single().IdTipo, 2000);
        // With the type set, both income settings taking the scenario's single income type, the
        // discount setting filled and 2,000 as the maximum denomination, the save succeeds.
        await page.Save();
        Assert.True(page.Result!.Success, page.Result.Message);

        // RetenerInfoted is changed directly in the table, outside the page.
        await using (var context = new JaltanixContext())
            await context.Configuraciones.ExecuteUpdateAsync(u => u.SetProperty(c => c.RetenerInfoted, true));
        await page.Load();
        page.ConfiguracionView.MaxDenominacion = 1000;
        // Cancel brings back the stored values and drops the unsaved 1,000.
        await page.CancelProcessCommand.ExecuteAsync(null);
        Assert.Equal(2000m, page.ConfiguracionView.MaxDenominacion);
        page.ConfiguracionView.MaxDenominacion = 500;
        await page.Save();
        await using var check = new JaltanixContext();
        var stored = await check.Configuraciones.SingleAsync();
        // A single stored row holds the page's 500, the time saved earlier, and RetenerInfoted as
        // the database had it.
        Assert.Equal((500m, "21:00", true), (stored.MaxDenominacion, stored.InicioHorasNocturnas, stored.RetenerInfoted));
    }

    [Fact]
    public async Task An_isr_balance_in_favour_is_one_per_employee_and_year_listed_edited_and_deleted()
    {
        await using (var context = new JaltanixContext())
        {
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = "ISR1", EmpNombres = "Ana", EmpApellidos = "Peña", EmpImagen = [] });
            await context.SaveChangesAsync();
        }
        // Opens the form on the given record as new or existing, running Edit first for an
        // existing one. It then fills the record, saves, and returns the form so that its Result
        // can be read.
        async Task<IncomeTaxFormPageViewModel> Save(SaldoFavorIsrViewModel saldo, bool isNew, Action<IncomeTaxFormPageViewModel> fill)
        {
            var form = new IncomeTaxFormPageViewModel { Saldo = saldo };
            await form.OpenAsync(isNew);
            if (!isNew) form.RibbonEditCommand.Execute(null);
            fill(form);
            await form.RibbonSaveCommand.ExecuteAsync(null);
            return form;
        }
        // A new record with only a year fails first on the employee check.
        var form = await Save(new(), true, f => f.Saldo!.Ano = "2026");
        Assert.Equal("Debe indicar el empleado", form.Result!.Message);
        await form.SetEmployeeAsync("NADIE");
        Assert.Equal("El empleado no existe", form.Result!.Message);
        await form.SetEmployeeAsync("ISR1");
        (form.Saldo!.Ano, form.Saldo.MontoIsrFavor) = ("26", 1500);
        // A two-digit year is refused.
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("El año debe tener cuatro dígitos", form.Result!.Message);
        form.Saldo!.Ano = "2026";
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Registro añadido con éxito", form.Result!.Message);
        // A second balance for the same employee and year is refused.
        Assert.Equal("Este empleado ya tiene un saldo a favor para ese año",
            (await Save(new(), true, f => { (f.Saldo!.EmpCod, f.Saldo.Ano, f.Saldo.MontoIsrFavor) = ("ISR1", "2026", 10); })).Result!.Message);

        var list = new IncomeTaxViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var row = Assert.Single(list.Items);
        // The list row carries the employee, the company code and the amount.
        Assert.Equal(("ISR1", "0001", 1500m), (row.EmpCod, row.CiaCodigo, row.MontoIsrFavor));
        // Editing the listed row through the form updates it.
        Assert.Equal("Registro actualizado con éxito", (await Save(row, false, f => f.Saldo!.MontoIsrFavor = 1200)).Result!.Message);
        // The form's lookup lists the single employee with the full name.
        Assert.Equal("Ana Peña", Assert.Single(await new IncomeTaxFormPageViewModel().GetLookupAsync()).EmpNom);
        await list.LoadCommand.ExecuteAsync(null);
        Assert.Equal(1200m, list.Items.Single().MontoIsrFavor);
        list.SelectedItem = list.Items.Single();
        // Deleting the selected item also refreshes the list, which is then empty.
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.Empty(list.Items);
    }

    [Fact]
    public async Task Debit_notes_are_entered_in_the_open_accounting_lot_for_each_employee_paid_by_bank()
    {
        var (type, emp1, _) = await PayrollTests.Scenario("ND");
        var payroll = await PayrollTests.Generate(type);
        // Seeds accounting rows: two accounts, an ND type and family, a period with an open lot
        // covering the payroll month, and a bank account row whose last document is 000010. It
        // also adds a department with account 2101 and gives employee 1 that department and a bank
        // account.
        await using (var context = new JaltanixContext())
            await context.Database.ExecuteSqlRawAsync($"""
                INSERT INTO cntrecue (cia_codigo, cuecue) VALUES ('0001', '1101'), ('0001', '2101');
                INSERT INTO cntretip (cia_codigo, tiptip) VALUES ('0001', 'ND');
                INSERT INTO cntrefam (cia_codigo, tiptra, ordfam, tipfam, estfam) VALUES ('0001', 'ND', 1, 'NOM', 'A');
                INSERT INTO sis_periodo (cia_codigo, numper) VALUES ('0001', '2026');
                INSERT INTO sis_lote (cia_codigo, numper, numlot, inilot, finlot, estlot) VALUES ('0001', '2026', '03', '20260301', '20260331', 'A');
                INSERT INTO cntrebat (cia_codigo, cueban, cuecue, tipban, debban, facban, tmo) VALUES ('0001', 'BP-1', '1101', 'BP', '000010', 'N', 'N');
                INSERT INTO nom_departamentos (cia_codigo, dep_codigo, dep_nombre, dep_sueneto) VALUES ('0001', 'D1', 'Ventas', '2101');
                UPDATE nom_empleado SET dep_codigo = 'D1', emp_cuenban = '1111' WHERE emp_cod = '{emp1}';
                """);
        SharedData.Nombre = "admin";

        // The window takes the payroll type and its generated header directly.
        var window = new EmployeeDebitNoteGenerationWindowViewModel { SelectedTipoNominaView = type, EncabezadoViews = payroll.SelectedEncabezado! };
        await window.LoadData();
        // Only employee 1, the one given a bank account here, is listed, and the total to pay is
        // that employee's net.
        Assert.Equal((emp1, 14995.30m), (Assert.Single(window.DetalleViews).EmpCod, window.TotalPagar));
        await window.SaveCommand.ExecuteAsync(null);
        // Saving without a chosen bank account is refused.
        Assert.Equal("Debe seleccionar una cuenta de banco para generar la nota de débito.", window.Result.Message);
        (window.SelectedCntrebatView, window.SelectedCntrefamView, window.Date) = (window.CntrebatViews.Single(), window.CntrefamViews.Single(), new(2026, 4, 2));
        await window.SaveCommand.ExecuteAsync(null);
        // A date outside the open lot finds no active accounting period.
        Assert.Equal("No existe un período contable activo en la fecha digitada.", window.Result.Message);
        window.Date = new(2026, 3, 15);
        await window.SaveCommand.ExecuteAsync(null);
        // A date inside the lot succeeds.
        Assert.True(window.Result.Success, window.Result.Message);

        await using var check = new JaltanixContext();
        var note = await check.Cntretras.SingleAsync();
        // The entry's period joins the period and lot numbers. Its document is the bank type
        // followed by the bank row's last number plus one, 000010 + 1 = 000011. The amount is the
        // net.
        Assert.Equal(("202603", "BP000011", 14995.30m, "NOM"), (note.Pertra, note.Doctra, note.Montra, note.Distra));
        // The department's account is debited and the bank row's account is credited, both for the
        // same net.
        Assert.Equal([("2101", 14995.30m, 0m), ("1101", 0m, 14995.30m)], await check.Cntreites.OrderBy(i => i.Colite).Select(i => new ValueTuple<string, decimal, decimal>(i.Cuecue, i.Debite, i.Creite)).ToListAsync());
        Assert.Equal("BP000011", (await check.Detalles.SingleAsync(d => d.EmpCod == emp1)).DocumentoNd);
        // The bank row's last document advances to the one just used.
        Assert.Equal("000011", (await check.Cntrebats.SingleAsync()).Debban);
        // The header is marked as having its debit notes generated.
        Assert.True((await check.Encabezados.SingleAsync(e => e.Id == type.Id)).NotasdebitoGeneradas);
    }
}
