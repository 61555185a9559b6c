/*
 * Runs each payroll report view model the way its page does, over a payroll that has been
 * generated and closed. Each test asserts on the messages in Result and on the DataTable that
 * GetFilter or the Data methods hand to the printer. ClosedPayroll prepares that payroll under a
 * prefix of its own for each test. The two helpers at the end read report cells and set the date
 * filter. In each test the calls follow the page's order: list loads first, then codes typed
 * through ValidationSearchCode or filter fields, then the process call. The last test checks the
 * report menu routes against the user's screens and against the compiled WPF pages.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// Payroll reports through the view models their pages drive, on the PayrollTests scenario (employee 1: 30,000 a
/// month, a 2,000 income and a 1,000 loan instalment; employee 2: 100,000) generated for 1-15 March 2026 and closed.
/// </summary>
[Collection("database"), FreshDatabase]
public class PayrollReportTests
{
    public PayrollReportTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// Builds the PayrollTests scenario under a code prefix and names each of its employees
    /// "Empleado " followed by the employee's code. It then generates the payroll and closes it
    /// with a pay date set after the period's end. Because each test passes a different prefix, the
    /// employees matched by StartsWith stay apart from those of other tests.
    /// </summary>
    private static async Task<(TiposNominaViewModel Type, string Emp1, string Emp2)> ClosedPayroll(string code)
    {
        var scenario = await PayrollTests.Scenario(code);
        await using (var context = new JaltanixContext())   // names as the employee form keeps them
            await context.NomEmpleados.Where(e => e.EmpCod.StartsWith(code)).ExecuteUpdateAsync(u => u.SetProperty(e => e.EmpNom, e => "Empleado " + e.EmpCod));
        var list = await PayrollTests.Generate(scenario.Type);
        list.SelectedEncabezado!.FechaPago = new(2026, 3, 20);   // paid after the period's end
        // The close window receives the same header the payroll list selected, so it carries the
        // pay date set just above.
        await new PayrollCloseWindowViewModel { Encabezado = list.SelectedEncabezado }.ClosePayroll();
        return scenario;
    }

    [Fact]
    public async Task Employee_record_lists_the_employees_closed_payrolls_in_detail_or_by_concept()
    {
        var (_, emp1, _) = await ClosedPayroll("RR");
        // As EmployeeRecordReportView does: the employees, then the code typed in the box, then Process.
        var report = new EmployeeRecordReportViewModel();
        // ValidationSearchCode fills EmpleadoBlock and FechaIngresoBox from the typed code, and
        // the hire date comes back as day/month/year text.
        await report.LoadEmployee();
        report.ValidationSearchCode("textBoxEmpleado", emp1);
        Assert.Equal(("Empleado " + emp1, "01/01/2025"), (report.EmpleadoBlock, report.FechaIngresoBox));
        await report.LoadRecord();
        Assert.True(report.Result.Success, report.Result.Message);

        // There is a single detailed row for the employee's one closed payroll. Sueldo is 15,000,
        // which is half of the 30,000 monthly salary for the fortnight.
        var row = Assert.Single(report.GetDataDetallada()!.Rows.Cast<System.Data.DataRow>());
        Assert.Equal((15000m, 2000m, 1000m), (D(row["Sueldo"]), D(row["Ingresos"]), D(row["Prestamos"])));
        var detalle = Assert.Single(report.ListRecord);
        // Net is recomputed from the record's own deductions: the salary plus the 2,000 income,
        // less AFP, SFS and ISR, less the 1,000 loan instalment.
        Assert.Equal(detalle.EmpSue + 2000 - detalle.DescAfp - detalle.DescSfs - detalle.DescIsr - 1000, D(row["Neto"]));
        Assert.Equal("RECORD DE EMPLEADO", report.GetFilter().Rows[0]["Titulo"]);

        // Summary: the same payroll summed by concept.
        report.RadioDetallado = false;
        // After the mode changes the record is loaded again, and the summary is read from
        // GetDataResumida rather than from the detailed table.
        report.RadioVerification();
        await report.LoadRecord();
        var concepts = report.GetDataResumida()!.Rows.Cast<System.Data.DataRow>().ToDictionary(r => (string)r["Concepto"], r => D(r["Monto"]));
        // Concepts are keyed by their names, so the salary and the loan show the same amounts as
        // in the detail.
        Assert.Equal((15000m, 1000m), (concepts["Sueldo"], concepts["Préstamos"]));
    }

    [Fact]
    public async Task Employee_record_warns_of_an_unknown_code_an_empty_box_and_a_range_without_payrolls()
    {
        var (_, emp1, _) = await ClosedPayroll("RW");
        var report = new EmployeeRecordReportViewModel();
        await report.LoadEmployee();
        report.ValidationSearchCode("textBoxEmpleado", "NOPE");
        // An unknown code fails with the code in its message and clears the name shown.
        Assert.Equal((false, "El empleado NOPE no existe", ""), (report.Result.Success, report.Result.Message, report.EmpleadoBlock));

        report.ValidationSearchCode("textBoxEmpleado", "");
        await report.LoadRecord();
        // With the box emptied no employee is chosen, so LoadRecord refuses with its message.
        Assert.Equal("Debe seleccionar un empleado", report.Result.Message);

        // Nothing to print: no table, so the page starts no report.
        report.ValidationSearchCode("textBoxEmpleado", emp1);
        // An end date before the closed payroll's period leaves no payrolls to list, so the load
        // fails and no detailed table is returned.
        report.HastaFilter = new(2026, 2, 28);
        await report.LoadRecord();
        Assert.False(report.Result.Success);
        Assert.Null(report.GetDataDetallada());
    }

    [Fact]
    public async Task Pay_slips_are_one_a_employee_of_the_closed_period_or_of_the_employee_chosen()
    {
        var (type, emp1, emp2) = await ClosedPayroll("RS");
        // As PrintPaymentSlipPage does: load, Process with no period, then the type's closed period.
        var slips = new PrintPaymentSlipPageViewModel();
        await slips.LoadData();
        await slips.LoadRecord();
        // Without a chosen closed period, LoadRecord refuses and GetFilter returns null, so the
        // page has nothing to print.
        Assert.Equal("Debe seleccionar una nómina cerrada", slips.Result.Message);
        Assert.Null(slips.GetFilter());

        slips.SelectedNomina = slips.ListNomina.Single(t => t.Id == type.Id);
        // The scenario leaves the type with a single closed period, which is why Single is used
        // here.
        slips.SelectedEncabezado = Assert.Single(slips.ListEncabezado);
        await slips.LoadRecord();
        var rows = slips.GetFilter()!.Rows.Cast<System.Data.DataRow>().ToList();
        // There is one slip row per employee, in the order emp1 then emp2.
        Assert.Equal([emp1, emp2], rows.Select(r => r["EmpCod"]));
        // The second slip shows the period start, the pay date that ClosedPayroll set, and a
        // 50,000 fortnightly salary taken from the 100,000 monthly one.
        Assert.Equal(("01/03/2026", "20/03/2026", 50000m), (rows[1]["Desde"], rows[1]["FechaPago"], D(rows[1]["Sueldo"])));

        // As the page's Process: the slips written into the Report folder (as FunctionCsv does), then the host.
        var folder = JaltaNix.Utilities.Routes.Report.FileView();
        var table = slips.GetFilter()!;
        // The CSV holds a header line of column names, followed by one line per row with its
        // values joined by commas.
        await File.WriteAllLinesAsync(folder + "PaymentSlipTest.csv", [string.Join(",", table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)),
            .. table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray))]);
        // The report host is loaded by assembly name and its entry point is called directly. Its
        // last argument is the CSV's base name, and the HTML file it writes beside the CSV takes
        // that same name.
        var host = System.Reflection.Assembly.Load("JaltaNix.Report.Crystall").EntryPoint!;
        // A return code of 0 is taken as success, after which the HTML output must contain the
        // second employee's name.
        Assert.Equal(0, host.Invoke(null, [new[] { @"Nom\PaymentSlipReport", "Empresa", "C/ 1", "101000001", "809", "admin", "PaymentSlip", "PaymentSlipTest" }]));
        Assert.Contains("Empleado " + emp2, await File.ReadAllTextAsync(folder + "PaymentSlipTest.html"));

        slips.ValidationSearchCode("textBoxEmpleado", emp2);
        await slips.LoadRecord();
        // With an employee's code typed, the next load narrows the slips to that one employee.
        Assert.Equal(emp2, Assert.Single(slips.ListDetalle).EmpCod);
    }

    [Fact]
    public async Task Employee_concept_report_lists_the_income_of_one_type_paid_in_closed_payrolls()
    {
        var (_, emp1, _) = await ClosedPayroll("RC");
        // As EmployeeConcept does: employees, payroll types, concept lists; then the concept code and Process.
        var report = new EmployeeConceptPageViewModel();
        await report.LoadEmployee();
        await report.LoadNominaList();
        report.LoadCheckList();
        // The income type is found by the name carrying this test's prefix, and its id is then
        // typed as the concept code.
        var income = report.TipoIngresoList.Single(t => t.TipoNombre == "Incentivo RC");
        report.ValidationSearchCode("TipoConcepto_codigoTextBox", $"{income.IdTipo}");
        Assert.Equal("Incentivo RC", report.SelectedTipoNom);
        await report.LoadRecord();

        var row = Assert.Single(report.GetFilter()!.Rows.Cast<System.Data.DataRow>());
        // The single income row gives the employee, the concept, the payroll type's description,
        // the 2,000 paid and the INGRESOS kind.
        Assert.Equal((emp1, "Incentivo RC", "Quincenal RC", 2000m, "INGRESOS"), (row["EmpCod"], row["Concepto"], row["Nomina"], D(row["Monto"]), row["Tipo"]));

        // The same code read as a discount type names none; discounts of the range give nothing to print.
        report.SelectedTipoCheck = false;
        // With the check cleared, the same code is read as a discount type, and no discount type
        // has that id, so the lookup fails.
        report.ValidationSearchCode("TipoConcepto_codigoTextBox", $"{income.IdTipo}");
        Assert.False(report.Result.Success);
        report.ValidationSearchCode("TipoConcepto_codigoTextBox", "");
        await report.LoadRecord();
        // An empty code with no discounts in the range yields no table, so GetFilter is null.
        Assert.Null(report.GetFilter());
    }

    [Fact]
    public async Task General_payroll_report_prints_the_closed_payroll_by_employee_by_concept_and_per_employee()
    {
        var (type, emp1, emp2) = await ClosedPayroll("RG");
        // As GeneralPayrollReportsPage does: LoadData and Refresh, then the payroll's type, its closed period and Process.
        var report = new GeneralPayrollReportsPageViewModel();
        await report.LoadData();
        report.Refresh();
        report.SelectedNomina = report.ListNomina.Single(t => t.Id == type.Id);
        report.SelectedEncabezado = Assert.Single(report.ListEncabezado);
        (report.DesdeFilter, report.HastaFilter) = (report.SelectedEncabezado.FechaInicio, report.SelectedEncabezado.FechaFinal);
        await report.CambioReportes();
        var rows = report.GetFilter()!.Rows.Cast<System.Data.DataRow>().ToList();
        Assert.Equal([emp1, emp2], rows.Select(r => r["EmpCod"]));
        // Grouped by employee, the salaries are 15,000 and 50,000.
        Assert.Equal((15000m, 50000m), (D(rows[0]["Sueldo"]), D(rows[1]["Sueldo"])));

        report.SelectOption = 2;
        // Option 2 applied through SelectedCheck switches to the by-concept report, and
        // CambioReportes then rebuilds the data.
        report.SelectedCheck();
        await report.CambioReportes();
        var total = report.GetFilter()!.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["Concepto"] == "Sueldo");
        // The Sueldo concept sums both employees, 15,000 + 50,000 = 65,000, under the payroll
        // type's description.
        Assert.Equal((65000m, "Quincenal RG"), (D(total["Monto"]), total["Nomina"]));
        report.ListadoIndex = 1;   // per employee
        // Changing ListadoIndex alone changes what GetFilter returns, without a new CambioReportes
        // call; the per-employee listing here has 20 rows.
        Assert.Equal(20, report.GetFilter()!.Rows.Count);

        // A department code that does not exist warns; one with no rows leaves nothing to print.
        report.ValidationSearchCode("textBoxDepartamento", "NODEP");
        // A department code that does not exist fails, with the code quoted in the message.
        Assert.Equal((false, "El código NODEP no existe"), (report.Result.Success, report.Result.Message));
        await using (var context = new JaltanixContext())
        {
            context.NomDepartamentos.Add(new NomDepartamento { CiaCodigo = "0001", DepCodigo = "RGD", DepNombre = "Vacío", DepStatus = 'A' });
            await context.SaveChangesAsync();
        }
        // LoadData runs again so that the department saved through a separate context can be found
        // by its code.
        await report.LoadData();
        report.ValidationSearchCode("textBoxDepartamento", "RGD");
        Assert.Equal(("RGD", "Vacío"), (report.DepartamentoBox, report.DepartamentoBlock));
        await report.CambioReportes();
        // The new department has no employees, so the report produces no table to print.
        Assert.Null(report.GetFilter());
    }

    [Fact]
    public async Task Advance_account_statement_shows_the_loan_and_the_payment_its_closed_payroll_made()
    {
        var (_, emp1, _) = await ClosedPayroll("RA");
        // As EmployeeAccountStatusPage does: Process with the panel as it stands; first with no employee.
        var report = new EmployeeAccountStatusPageViewModel();
        // Processing with no employee in the filter panel is refused with a message.
        await report.LoadPrestamosCommand.ExecuteAsync(null);
        Assert.Equal("Debe seleccionar un empleado", report.Result.Message);

        ((EmployeeFilterField)report.Filters.AllFields.Single(f => f.Key == "Empleado")).EmpCod = emp1;
        await report.LoadPrestamosCommand.ExecuteAsync(null);
        // With the employee's filter field set, the statement lists the loan (P), the payment the
        // closed payroll made (PP) and a third row with no type.
        Assert.Equal(["P", "PP", null], report.TransaccionesPrestamos.Select(t => t.Tipo));
        // The general balance is debits less credits, 3,000 - 1,000 = 2,000.
        Assert.Equal((3000m, 1000m, 2000m), (report.TotalDebitos, report.TotalCreditos, report.BalanceGeneral));
        // Balances are held as text with thousands separators and two decimals.
        Assert.Equal("1,500.00", report.TransaccionesPrestamos[1].Balance);
    }

    [Fact]
    public async Task Employee_news_lists_the_employees_income_and_absence_of_the_range_and_details_one_kind()
    {
        var (_, emp1, _) = await ClosedPayroll("RN");
        await using (var context = new JaltanixContext())
        {
            var absenceType = new NomTipoAusencia { TipoAusNombre = "Diligencia RN" };
            context.Add(absenceType);
            await context.SaveChangesAsync();
            // The absence falls on a single day inside the range the report uses.
            context.NomEmpAusencias.Add(new NomEmpAusencia { CiaCodigo = "0001", EmpCod = emp1, IdTipoAusencia = absenceType.IdTipoAusencia, AusFecha = new(2026, 3, 10), AusFechaf = new(2026, 3, 10) });
            await context.SaveChangesAsync();
        }
        // As EmployeeNewsReportPage does: the payroll types, Process before an employee is chosen, then the chosen one.
        var report = new EmployeeNewsReportPageViewModel();
        await report.LoadTipoNomina();
        await report.LoadData();
        // LoadData run before an employee is chosen is refused.
        Assert.Equal("Debe seleccionar un empleado", report.Result.Message);

        var employee = report.Employees.Single(e => e.EmpCod == emp1);
        (report.EmpleadoView, report.EmpleadoBox, report.EmpleadoBlock) = (employee, employee.EmpCod, employee.EmpNom!.Trim());
        (report.Desde, report.Hasta) = (new DateTime(2026, 3, 1), new DateTime(2026, 3, 31));
        await report.LoadData();
        // The month holds the paid 2,000 income and the absence, and the absence carries no amount
        // or state.
        Assert.Equal([("Ingreso", "Incentivo RN", 2000m, "Pagado"), ("Ausencia", "Diligencia RN", null, null)],
            report.FilteredNovedades.Select(n => (n.Tipo, n.Concepto, n.Monto, n.Estado)));
        // ShowDetail opens the drawer titled with the chosen item's kind, while GetFilter still
        // prints both news rows.
        report.ShowDetail(report.FilteredNovedades[1]);
        Assert.Equal(("Ausencia", true), (report.DrawerTitle, report.IsDrawerOpen));
        Assert.Equal(2, report.GetFilter()!.Rows.Count);
    }

    [Fact]
    public async Task Other_income_and_discount_reports_list_the_rows_of_the_payrolls_paid_in_the_range()
    {
        var (type, emp1, _) = await ClosedPayroll("RO");
        await using (var context = new JaltanixContext())
        {
            var discount = new TiposDescuento { CiaCodigo = "0001", TipoNombre = "Cafetería RO", TipoMonto = 350, TipoStatus = 'A' };
            context.Add(discount);
            await context.SaveChangesAsync();
            // The discount is tied to the scenario's payroll period (Id equal to the type's id,
            // sequence 1) and to employee 1. It is added after the payroll was closed.
            context.OtrosDescuentos.Add(new OtrosDescuento { CiaCodigo = "0001", EmpCod = emp1, Id = type.Id, TipoSecuencia = 1, TipoId = discount.IdTipo });
            await context.SaveChangesAsync();
        }

        // As the pages do: the panel's lists, then Process with the date range set to March.
        var incomes = new OtherIncomeReportPageViewModel();
        // LoadFiltros comes first, because March looks up the Fecha field among the panel's
        // fields.
        await incomes.LoadFiltros();
        March(incomes.Filters.AllFields);
        await incomes.LoadData();
        var incomeRow = Assert.Single(incomes.ListOtrosIngresos);
        // The single income row names its type, its 2,000 amount and the payroll type's
        // description.
        Assert.Equal(("Incentivo RO", 2000m, "Quincenal RO"), (incomeRow.TipoIngresoNombre, incomeRow.Monto, incomeRow.NominaDescripcion));

        var discounts = new OtherDiscountReportPageViewModel();
        await discounts.LoadFiltros();
        Assert.Null(discounts.GetFilter());   // nothing loaded yet: the page prints nothing
        March(discounts.Filters.AllFields);
        await discounts.LoadData();
        var printed = discounts.GetFilter().Rows[0];
        // The printed row carries the 350 amount of the discount type and the report's title.
        Assert.Equal(("Cafetería RO", 350m, "OTROS DESCUENTOS POR EMPLEADO"), (printed["TipoDescuento"], printed["Monto"], printed["Titulo"]));
    }

    [Fact]
    public async Task The_payroll_report_menu_routes_reach_compiled_pages()
    {
        // The user's modules and their screens give the routes the user's menu can reach.
        var modules = await new UsuarioModulosService().GetModulosWithInclude(SharedData.UsuaItem, "0001");
        var routes = modules.SelectMany(m => m.Pantallas).Select(p => p.Ruta).ToList();
        // Compiled XAML pages are stored in the WPF assembly's g.resources under lower-case .baml
        // keys.
        using var reader = new System.Resources.ResourceReader(typeof(ScreenPermissions).Assembly.GetManifestResourceStream("JaltaNix.UI.WPF.g.resources")!);
        var pages = reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key).ToList();
        foreach (var route in JaltaNix.Utilities.ListModule.ListModuleMenu.Nómina_Reportes.Select(m => m.URI))
        {
            Assert.Contains(route, routes);
            // A route such as /Views/Page.xaml is looked for as views/page.baml.
            Assert.Contains(route.TrimStart('/').Replace(".xaml", ".baml").ToLowerInvariant(), pages);
        }
    }

    /// <summary>
    /// Report cells hold their numbers as text and are parsed with the invariant culture, so the
    /// decimal point is "." whatever the machine's culture. A cell that is not a string throws on
    /// the cast.
    /// </summary>
    private static decimal D(object value) => decimal.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Sets the panel's Fecha range to the whole month of the generated fortnight, so the reports
    /// cover the closed payroll.
    /// </summary>
    private static void March(IEnumerable<FilterFieldViewModel> fields)
    {
        var fecha = (DateRangeFilterField)fields.Single(f => f.Key == "Fecha");
        (fecha.From, fecha.To) = (new DateOnly(2026, 3, 1), new DateOnly(2026, 3, 31));
    }
}
