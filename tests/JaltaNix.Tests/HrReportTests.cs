/*
 * Runs the human-resources report pages and several HR form pages the way their UI does, against a
 * database the tests seed directly through JaltanixContext. Each test inserts just enough rows:
 * the Employee helper supplies a REPD employee, and the test adds the type, payroll or setting
 * rows the report joins to. It then calls the view model's load methods in the page's order and
 * asserts the rows, computed fields and filter text. Some tests write the CSV a page would print
 * and invoke the report host's entry point to check the rendered HTML. The company-wide values in
 * SharedData are set before each test.
 */
using System.Data;
using System.Reflection;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// xUnit runs tests that share the "database" collection one at a time, so the seeded rows of one
/// test are never read by another test while it runs.
/// </summary>
[Collection("database"), FreshDatabase]
public class HrReportTests
{
    /// <summary>
    /// Captured once per test run and used for hire and birthday dates, so the age and tenure
    /// assertions compare against the same day the seeded rows were built from.
    /// </summary>
    private static readonly DateOnly Today = DateOnly.FromDateTime(DateTime.Today);

    /// <summary>
    /// xUnit builds a new instance for each test, so company "0001", user 1 and RNC "101000001" are
    /// set again before every test. The RNC is the one the News sheet header is expected to
    /// contain.
    /// </summary>
    public HrReportTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo, SharedData.RNC) = (1m, 1m, "0001", "101000001");

    // Employee REPn of department REPD, born on 10 March 1990 and hired on the 1st of this month.
    private static async Task<NomEmpleado> Employee(string code, char status = 'A')
    {
        // Each call uses its own context, so the saved employee is detached when it is returned
        // and later reads go back to the database.
        await using var context = new JaltanixContext();
        // Some tests call this twice, for example REP2 then REP3. The department is added only
        // when REPD is missing, so the second call does not insert a duplicate key.
        if (!await context.NomDepartamentos.AnyAsync(d => d.DepCodigo == "REPD"))
            context.NomDepartamentos.Add(new NomDepartamento { CiaCodigo = "0001", DepCodigo = "REPD", DepNombre = "Reportes", DepStatus = 'A' });
        // Hiring on the 1st of the current month makes tenure "0 años, 0 meses" for the whole
        // month. The fixed birth date, 10 March 1990, gives a known birthday and age.
        var employee = new NomEmpleado
        {
            CiaCodigo = "0001", EmpCod = code, EmpNombres = "Rosa", EmpApellidos = code, EmpNom = $"Rosa {code}", EmpCed = $"001-{code}", EmpAct = status,
            DepCodigo = "REPD", EmpSex = 'F', EmpSue = 30000, EmpFechan = new DateOnly(1990, 3, 10), EmpFechai = new DateOnly(Today.Year, Today.Month, 1), EmpImagen = []
        };
        context.NomEmpleados.Add(employee);
        await context.SaveChangesAsync();
        return employee;
    }

    [Fact]
    public async Task Absence_and_permission_reports_list_the_company_rows_with_names_and_the_filters_they_print()
    {
        // Only the employee row is needed before the absence and permission rows that reference it
        // by CiaCodigo and EmpCod.
        await Employee("REP1");
        await using (var context = new JaltanixContext())
        {
            var absenceType = new NomTipoAusencia { TipoAusNombre = "Diligencia personal" };
            var permissionType = new NomTippermiso { TipopNombre = "Cita bancaria" };
            context.AddRange(absenceType, permissionType);
            // Saving the two type rows first fills in their generated keys, which the absence and
            // permission rows below then reference.
            await context.SaveChangesAsync();
            context.NomEmpAusencias.Add(new NomEmpAusencia { CiaCodigo = "0001", EmpCod = "REP1", IdTipoAusencia = absenceType.IdTipoAusencia, AusFecha = new(2026, 5, 4), AusFechaf = new(2026, 5, 4) });
            context.NomEmppermisos.Add(new NomEmppermiso { CiaCodigo = "0001", EmpCod = "REP1", IdTipopermiso = permissionType.IdTipopermiso, PermFechai = new(2026, 5, 6), PermFechaf = new(2026, 5, 6), PermTiempohora = "2", PermTiempominuto = "0" });
            await context.SaveChangesAsync();
        }

        // As the pages do: LoadData fills the panel's lists, then the search with the panel as it stands.
        var absences = new EmployeeAbsenceReportPageViewModel();
        // LoadData fills the panel's choice lists. LoadAusencia then searches with the panel as
        // loaded, where nothing is selected, so every company row qualifies.
        await absences.LoadData();
        await absences.LoadAusencia();
        var absence = Assert.Single(absences.ListAusencia, a => a.EmpCod == "REP1");
        Assert.Equal(("Rosa REP1", "Diligencia personal"), (absence.EmpNom, absence.TipoAusenciaNom));
        // With nothing chosen in the panel, grouping is index 0 and labelled "Sin Agrupar".
        Assert.Equal((0, "Sin Agrupar"), (absences.AgruparSelecionado, absences.AgruparPorLabel));
        Assert.Equal("Todos...", absences.GetFilter().Rows[0]["Empleado"]);

        var permissions = new EmployeePermissionsReportPageViewModel();
        await permissions.LoadData();
        await permissions.LoadPermisos();
        var permission = Assert.Single(permissions.ListPermisos, p => p.EmpCod == "REP1");
        // PermTiempohora is stored as the text "2" and is compared as a string.
        Assert.Equal(("Rosa REP1", "Cita bancaria", "2"), (permission.EmpNom, permission.TipoPermisoNombre, permission.PermTiempohora));
    }

    [Fact]
    public async Task Admonition_and_sanction_reports_list_the_rows_a_department_filter_keeps()
    {
        await Employee("REP8");
        await using (var context = new JaltanixContext())
        {
            var admonitionType = new NomTipoAmonestacion { TipoAmoNombre = "Uso del uniforme" };
            var sanctionType = new NomTipoSancione { TipoSanNombre = "Descuento de día" };
            context.AddRange(admonitionType, sanctionType);
            await context.SaveChangesAsync();
            context.NomEmpAmonestaciones.Add(new NomEmpAmonestacione { CiaCodigo = "0001", EmpCod = "REP8", IdTipoAmonestacion = admonitionType.IdTipoAmonestacion, AmoFecha = new(2026, 4, 1) });
            context.NomEmpSanciones.Add(new NomEmpSancione { CiaCodigo = "0001", EmpCod = "REP8", IdTipoSancion = sanctionType.IdTipoSancion, SanFecha = new(2026, 4, 2), SanFechai = new(2026, 4, 3), SanFechaf = new(2026, 4, 5) });
            await context.SaveChangesAsync();
        }
        var admonitions = new EmployeeAdmonitionReportPageViewModel();
        await admonitions.LoadData();
        await admonitions.LoadAmonestacion();
        var admonition = Assert.Single(admonitions.ListAmonestacion, a => a.EmpCod == "REP8");
        // The admonition row's name and type are reached through its navigation properties, so the
        // search must load them.
        Assert.Equal(("Rosa REP8", "Uso del uniforme"), (admonition.NomEmpleado!.EmpNom, admonition.IdTipoAmonestacionNavigation!.TipoAmoNombre));

        var sanctions = new EmployeeSanctionsReportPageViewModel();
        await sanctions.LoadData();
        await sanctions.LoadSanciones();
        Assert.Equal("Descuento de día", Assert.Single(sanctions.ListSanciones, s => s.EmpCod == "REP8").IdTipoSancionNavigation!.TipoSanNombre);
        // The panel narrowed to employee REP8, as a user ticks it: only that employee's rows.
        var employee = (MultiChoiceFilterField)sanctions.Filters.AllFields.Single(f => f.Key == "Empleado");
        employee.Items.Single(i => i.codigo == "REP8").check = true;
        // After the tick, the field's selection is refreshed so the next search reads it.
        employee.RefreshSelection();
        await sanctions.LoadSanciones();
        // Assert.All also passes on an empty list. The single REP8 row asserted above is what
        // makes this a real check.
        Assert.All(sanctions.ListSanciones, s => Assert.Equal("REP8", s.EmpCod));
        Assert.Contains("REP8", sanctions.FilterData().Rows[0]["Empleado"].ToString());
    }

    [Fact]
    public async Task Birthday_overall_and_fixed_staff_reports_read_the_employees_of_the_company()
    {
        await Employee("REP2");
        // Status 'L' is expected to appear as "LIQUIDADOS" in the overall report and to be left
        // out of the fixed-staff sheet.
        await Employee("REP3", 'L');

        var birthdays = new EmployeeBirthdayReportPageViewModel();
        await birthdays.LoadData();
        await birthdays.LoadBirthday();
        var birthday = Assert.Single(birthdays.ListEmpleado, e => e.EmpCod == "REP2");
        // The birthday is moved into the current year: 10 March 1990 becomes 10 March of
        // Today.Year. The department name comes from the REPD row.
        Assert.Equal((new DateOnly(Today.Year, 3, 10), "Reportes"), (birthday.FechaCumple, birthday.DepNombre));

        var overall = new EmployeeOverallReportPageViewModel();
        await overall.LoadData();
        await overall.LoadEmployee();
        var row = Assert.Single(overall.ListEmpleado, e => e.EmpCod == "REP3");
        Assert.Equal(("LIQUIDADOS", "Femenino", "0 años, 0 meses"), (row.Estado, row.SexoEmp, row.TiempoEmp));
        // Age in whole years. If the test runs on 9 March 2026 this gives 2026 − 1990 − 1 = 35;
        // from 10 March onward it gives 36.
        Assert.Equal(Today.Year - 1990 - (Today < new DateOnly(Today.Year, 3, 10) ? 1 : 0), row.EdadEmp);

        // The fixed-staff sheet leaves out liquidated employees.
        var fixedStaff = new FixedEmployeeSheetReportPageViewModel();
        // LoadData alone fills ListEmpleado for this sheet, with no separate search call.
        await fixedStaff.LoadData();
        Assert.Contains(fixedStaff.ListEmpleado, e => e.EmpNom == "Rosa REP2");
        Assert.DoesNotContain(fixedStaff.ListEmpleado, e => e.EmpNom == "Rosa REP3");
    }

    [Fact]
    public async Task Medical_license_report_lists_the_license_with_its_type_and_who_authorized_it()
    {
        await Employee("REP4");
        await using (var context = new JaltanixContext())
        {
            // The license type row is saved first so its generated IdTipoLicencia can be used by
            // the license.
            var type = new NomTiposLicenciasMedica { TipoLicNombre = "Accidente laboral", TipoLicFechaAdd = Today };
            context.Add(type);
            await context.SaveChangesAsync();
            context.NomLicenciasMedicas.Add(new NomLicenciasMedica
            {
                CiaCodigo = "0001", EmpCod = "REP4", IdTipoLicencia = type.IdTipoLicencia, LicFechaAdd = Today, LicFechaInicial = new(2026, 2, 1),
                LicFechaFinal = new(2026, 2, 10), LicFechaEfectiva = new(2026, 2, 1), LicDias = 10, LicAutorizada = "REP4", LicMedico = "Dr. Peña"
            });
            await context.SaveChangesAsync();
        }
        var report = new EmployeeLicenseMedicalReportPageViewModel();
        await report.LoadData();
        await report.LoadLicenciaMedica();
        var license = Assert.Single(report.ListLicenciaMedica, l => l.EmpCod == "REP4");
        // LicAutorizada holds an employee code, and the report resolves it to that employee's
        // name, "Rosa REP4". LicDias is compared as a decimal.
        Assert.Equal(("Accidente laboral", "Rosa REP4", 10m), (license.TipoLicNombre, license.NameAutorizador, license.LicDias));
    }

    [Fact]
    public async Task News_and_Infotep_sheets_write_the_month_as_fixed_width_lines()
    {
        await Employee("REP5");
        // MonthToList must be set before LoadData, because the sheet is built for that month.
        var news = new NewsSheetReportPageViewModel { MonthToList = DateTime.Today };
        await news.LoadData();
        // The first record is the header: "ENV", the company RNC, two spaces, then the month as
        // MMyyyy, for example "ENV101000001  052026" in May 2026.
        Assert.Equal($"ENV101000001  {DateTime.Today:MMyyyy}", news.Registros[0]);
        // Detail lines start with "DIN", the company code and the employee code, contain the name,
        // and end with the 30000 salary written with two decimals.
        Assert.Contains(news.Registros, r => r.StartsWith("DIN001REP5") && r.Contains("Rosa REP5") && r.EndsWith("30000.00"));

        var infotep = new InfotepSheetReportPageViewModel { MonthToList = DateTime.Today };
        await infotep.LoadData();
        // No closed payroll paid anyone this month: each employee's line shows 0.
        Assert.Contains(infotep.Registros, r => r.StartsWith("D001REP5") && r.EndsWith("0.00"));
        // The last record of the Infotep sheet is the summary line starting with "S".
        Assert.StartsWith("S", infotep.Registros[^1]);
    }

    [Fact]
    public async Task A_closed_2019_payroll_feeds_the_IR13_listing_and_the_13th_salary_that_is_saved_then_updated()
    {
        await Employee("REP9");
        await using (var context = new JaltanixContext())
        {
            // The account and TSS text columns are filled with empty strings only so the row can
            // be saved.
            var type = new TiposNomina { CiaCodigo = "0001", TipoCodigo = "R9", TipoDescripcion = "Mensual", TipoEstado = 'A', TipoSecuencia = 1, CuentaSueldo = "", CuentaAfp = "", CuentaSfs = "", CuentaSeg = "", CuentaIsr = "", IdentificadorTss = "", IndetificadorTssSalarioMinimo = "" };
            context.Add(type);
            await context.SaveChangesAsync();
            // The header's Id is the payroll type's Id, and 'C' marks it closed. Its June 2019
            // dates place it in the year the listings read.
            context.Add(new Encabezado { Id = type.Id, CiaCodigo = "0001", TipoSecuencia = 1, TipoEstado = 'C', TipoEntradacnt = "", DocumentoEntradacnt = "", FechaInicio = new(2019, 6, 1), FechaFinal = new(2019, 6, 30), FechaPago = new(2019, 6, 30), FechaAdd = DateTime.Now });
            // The detail line ties REP9 to payroll type Id and sequence 1 with salary 24000, AFP
            // 688.8 and ISR 100. These are the amounts the IR13 line must show.
            context.Add(new Detalle { CiaCodigo = "0001", TipoNominaId = type.Id, TipoNominaSecuencia = 1, EmpCod = "REP9", EmpNom = "Rosa REP9", DepCodigo = "REPD", Numcen = "", DocumentoNd = "", CuentaBancaria = "", EmpSue = 24000, DescAfp = 688.8m, DescIsr = 100 });
            context.Add(new NomBonificacion { CiaCodigo = "0001", EmpCod = "REP9", Ano = "2019", Monto = 5000 });
            await context.SaveChangesAsync();
        }

        var ir13 = new ListingIR13ReportViewModel();
        ((YearFilterField)ir13.Filters.AllFields.Single(f => f.Key == "Year")).Value = new DateTime(2019, 1, 1);
        await ir13.LoadIR13();
        var line = Assert.Single(ir13.ListTemp, t => t.codigo == "REP9");
        // totalpag is salary plus bonus: 24000 + 5000 = 29000. AFP and ISR pass through as stored.
        Assert.Equal((24000m, 5000m, 29000m, 688.8m, 100m), (line.sueldos, line.bonificacion, line.totalpag, line.afp, line.isr));

        // As GenerateSalary13ReportPage: Process (LoadDataCommand), then Guardar (SaveCommand) twice: the second updates the row.
        var salary13 = new GenerateSalary13ReportPageViewModel { YearSelected = new(2019, 12, 1), PaymentDateSelected = new(2019, 12, 20) };
        await salary13.LoadDataCommand.ExecuteAsync(null);
        // The 13th salary is the year's salary divided by twelve: 24000 / 12 = 2000. The bonus is
        // not part of it.
        Assert.Equal(2000m, Assert.Single(salary13.ListRegalia, r => r.EmpCod == "REP9").Regalia);
        await salary13.SaveCommand.ExecuteAsync(null);
        // Saving a second time must update the stored row. Otherwise SingleAsync below would find
        // two rows for REP9 in 2019.
        await salary13.SaveCommand.ExecuteAsync(null);
        Assert.True(salary13.Result.Success, salary13.Result.Message);
        await using (var context = new JaltanixContext())
        {
            var stored = await context.NomRegalia.SingleAsync(r => r.EmpCod == "REP9" && r.Ano == 2019);
            // FecPago is the payment date chosen on the page, not the date of the payroll.
            Assert.Equal((2000m, new DateOnly(2019, 12, 20)), (stored.Regalia, stored.FecPago));
        }

        // The bonus sheet lists the year's bonus and the text file the page saves.
        var bonus = new BonusSheetReportPageViewModel { YearSelected = new(2019, 1, 1) };
        await bonus.LoadData();
        Assert.Equal(5000m, Assert.Single(bonus.ListEmpleado, e => e.EmpCod == "REP9").Monto);
        // FileData is the text the page saves, and it holds a detail line prefixed "D" with the
        // company and employee codes.
        Assert.Contains("D001REP9", bonus.FileData);
        Assert.Equal("Bonificacion2019.txt", bonus.FileName);
    }

    [Fact]
    public async Task Saving_the_13th_salary_with_no_employees_listed_is_refused()
    {
        var salary13 = new GenerateSalary13ReportPageViewModel();
        // No load has run, so ListRegalia is empty and the save is refused with a message instead
        // of writing anything.
        await salary13.SaveCommand.ExecuteAsync(null);
        Assert.Equal((false, "No hay empleados a los que guardar el salario 13"), (salary13.Result.Success, salary13.Result.Message));
    }

    // As TssConfigurationFormPage does: Item from the list, OpenAsync, then the ribbon's save.
    private static async Task<Result> SaveTss(DateOnly? desde, DateOnly hasta, Action<NomAfpViewModel>? set = null)
    {
        // A fresh view model passed to OpenAsync(true) opens the form as a new record.
        var form = new TssConfigurationFormPageViewModel { Item = new NomAfpViewModel() };
        await form.OpenAsync(true);
        (form.Item!.AfpDesde, form.Item.AfpHasta, form.Item.AfpEmple) = (desde, hasta, 2.87m);
        set?.Invoke(form.Item);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // Result is read through the base form type after the ribbon save.
        return ((FormPageViewModel<NomAfp, NomAfpViewModel>)form).Result!;
    }

    [Fact]
    public async Task TSS_periods_are_saved_with_the_next_code_listed_edited_and_refused_without_dates_or_overlapping_the_last()
    {
        // A period with no start date is refused before anything is stored.
        Assert.Equal("La fecha de inicio es obligatoria", (await SaveTss(null, new(2030, 12, 31))).Message);
        var saved = await SaveTss(new(2030, 1, 1), new(2030, 12, 31));
        Assert.True(saved.Success, saved.Message);
        // This period starts on 1 June 2030, inside the saved 1 January to 31 December 2030
        // period. It is refused, and the message quotes the start date as dd-MM-yyyy.
        Assert.StartsWith("La fecha inicial de este registro (01-06-2030)", (await SaveTss(new(2030, 6, 1), new(2031, 5, 31))).Message);

        var list = new TssConfigurationViewPageViewModel();
        await list.Load();
        var stored = Assert.Single(list.Items, a => a.AfpDesde == new DateOnly(2030, 1, 1));
        // The company code on the stored row comes from SharedData, not from the form.
        Assert.Equal(("0001", 2.87m), (stored.CiaCodigo, stored.AfpEmple));

        var form = new TssConfigurationFormPageViewModel { Item = stored };
        await form.OpenAsync(false);
        // Opening an existing record is read-only until the ribbon's edit command runs. Without
        // it, the change below would not be saved.
        form.RibbonEditCommand.Execute(null);
        form.Item!.SfsPatrono = 7.09m;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(((FormPageViewModel<NomAfp, NomAfpViewModel>)form).Result!.Success);
        await using var context = new JaltanixContext();
        // The edit is checked in a new context by the stored AfpCodigo, so it must really be in
        // the database.
        Assert.Equal(7.09m, (await context.NomAfps.SingleAsync(a => a.AfpCodigo == stored.AfpCodigo)).SfsPatrono);
    }

    [Fact]
    public async Task Legal_representative_is_saved_and_read_back_and_refused_without_a_name()
    {
        await using (var context = new JaltanixContext())
        {
            // One city with its province and country, and one nationality, so the page's lists
            // have entries the record can point to.
            context.Add(new SisCiudade { CiuNombre = "Moca", SisProvincium = new SisProvincium { ProvNombre = "Espaillat", IdPaisNavigation = new SisPaise() } });
            context.Add(new NomNacionalidade { NacNombre = "Dominicana" });
            await context.SaveChangesAsync();
        }
        // As LegalRepresentativePage does on loading: the lists and the stored record (or a blank one), then OpenAsync.
        var page = new LegalRepresentativePageViewModel();
        await page.LoadData();
        // NomConfLiquidacionsView holds the stored record, or a blank one with Id 0 when none
        // exists.
        page.Item = page.NomConfLiquidacionsView;
        // Id 0 opens the form as new; otherwise it opens as existing and needs the edit command
        // before saving.
        await page.OpenAsync(page.Item!.Id == 0);
        if (!page.IsNew) page.RibbonEditCommand.Execute(null);
        var item = page.Item!;
        (item.AdmNombre, item.AdmCedula, item.AdmDireccion, item.AdmEstadoCivil) = ("", "001-0000001-1", "C/ Duarte 1", "CASADA");
        (item.NacionalidadId, item.CiudadId) = (page.NomNacionalidadeViewList![^1].NacionalidadId, page.SisCiudadeViewModelViewList!.First(c => c.CiuNombre == "Moca").IdCiudad);
        // The result is read again after each save rather than captured once.
        var result = () => ((FormPageViewModel<NomConfLiquidacionInfo, NomConfLiquidacionInfoViewModel>)page).Result!;
        await page.RibbonSaveCommand.ExecuteAsync(null);
        // An empty name is refused even though every other field is filled.
        Assert.Equal("El nombre del representante es obligatorio", result().Message);

        item.AdmNombre = "Marta Peña";
        await page.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(result().Success, result().Message);
        // A fresh page reloads the record, so the assertion checks what was stored, including the
        // city resolved back to "Moca" by its id.
        var again = new LegalRepresentativePageViewModel();
        await again.LoadData();
        Assert.Equal(("Marta Peña", "C/ Duarte 1", "Moca"), (again.NomConfLiquidacionsView!.AdmNombre, again.NomConfLiquidacionsView.AdmDireccion,
            again.SisCiudadeViewModelViewList!.Single(c => c.IdCiudad == again.NomConfLiquidacionsView.CiudadId).CiuNombre));
    }

    [Fact]
    public async Task Status_change_records_the_old_and_new_status_and_updates_the_employee()
    {
        await Employee("REP6");
        var page = new EmployeeStatusChangeFormPageViewModel();
        _ = page.EmpActivacion; // the page's bindings read it before an employee is chosen
        // REPX was never seeded, so the save must fail on the employee lookup.
        page.NomEmpleado = new NomEmpleado { CiaCodigo = "0001", EmpCod = "REPX", EmpAct = 'A' };
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Equal("No existe un nomEmpleado con este código, campo: 'Empleado'", page.Result.Message);

        await using (var context = new JaltanixContext())
            page.NomEmpleado = await context.NomEmpleados.AsNoTracking().SingleAsync(e => e.EmpCod == "REP6");
        page.EmpActivacion.EmpNota = "Fin de contrato";
        // Changing EmpAct on the copy to 'D' is the new status the save records, with 'A' kept as
        // the old one.
        page.NomEmpleado.EmpAct = 'D';
        await page.SaveCommand.ExecuteAsync(null);
        Assert.True(page.Result.Success, page.Result.Message);

        await using var check = new JaltanixContext();
        var change = await check.NomActivacions.SingleAsync(a => a.EmpCod == "REP6");
        // The change row keeps the old status, the new status and the note typed on the page.
        Assert.Equal(('A', 'D', "Fin de contrato"), (change.EmpEsta, change.EmpNest, change.EmpNota));
        // The employee's own EmpAct is updated as well, not just the change log.
        Assert.Equal('D', (await check.NomEmpleados.SingleAsync(e => e.EmpCod == "REP6")).EmpAct);
    }

    [Fact]
    public async Task IR4_listing_sums_each_employees_month_amounts_by_column_and_writes_its_spreadsheet()
    {
        await Employee("REP4");
        await using (var context = new JaltanixContext())
        {
            // Codes K1 and K2 belong to REP4, K3 to no employee, K4 has no settings; amounts of company 5 in May 2026, one in April, one of company 4.
            foreach (var (code, emp, share) in new[] { ("K1", "REP4", 0.25m), ("K2", "REP4", 0.5m), ("K3", "NADIE", 1m) })
                await context.Database.ExecuteSqlAsync($"INSERT INTO nom.ir4_configuracion (sucursal, codigo, anio, mes, emp_cod, porcentaje_ingreso) VALUES ('00', {code}, 2026, 5, {emp}, {share})");
            // Each tuple is company, code, month, type, column and amount. Only company 5 amounts
            // dated May 2026 are meant to reach the listing.
            foreach (var (company, code, month, type, column, amount) in new[] { (5, "K1", 5, "C", "A02", 10000m), (5, "K1", 5, "D", "B", 600m), (5, "K2", 5, "I", "A02", 1000m), (5, "K3", 5, "C", "A03", 999m), (5, "K4", 5, "C", "A04", 50m), (5, "K1", 4, "C", "A02", 99m), (4, "K1", 5, "C", "A02", 99m) })
                await context.Database.ExecuteSqlAsync($"INSERT INTO nom.ir4_monto (empresa, codigo, anio, mes, tipo, columna, monto) VALUES ({company}, {code}, 2026, {month}, {type}, {column}, {amount})");
        }

        // As the page's Process: the month in the panel, then LoadIR4.
        var ir4 = new ListingIR4ReportViewModel();
        ((MonthYearFilterField)ir4.Filters.AllFields.Single(f => f.Key == "Mes")).Value = new DateTime(2026, 5, 1);
        await ir4.LoadIR4();
        // Type C takes K1's 25% share; the D amount in column B and K2's I amount in A02 pass whole; K3 and K4 name no employee.
        // The grid and the Excel export read them under the page's names: A02 as Sueldos, B as Diferencia, A03 as OtrosRe.
        var row = Assert.Single(ir4.DataIRList);
        // Sueldos: K1's type C 10000 × 0.25 = 2500, plus K2's type I 1000 whole, gives 3500.
        // Diferencia is K1's D 600. K3's 999 belongs to no employee, so OtrosRe stays 0.
        Assert.Equal(("Rosa REP4", "001-REP4", 3500m, 600m, 0m), (row.Nombre, row.Cedula, row.Sueldos, row.Diferencia, row.OtrosRe));
        Assert.True(ir4.Result.Success, ir4.Result.Message);
        // Result.Data carries the path of the spreadsheet written during LoadIR4.
        Assert.True(File.Exists((string)ir4.Result.Data));

        // As its Print: the grid's rows as CSV, then the host with the page's arguments.
        var folder = JaltaNix.Utilities.Routes.Report.FileView();
        await File.WriteAllLinesAsync(folder + "ListingIR4.csv", ["Nombre,Cedula,Sueldo", $"{row.Nombre},{row.Cedula},{row.Sueldos:0.00}"]);
        var host = Assembly.Load("JaltaNix.Report.Crystall").EntryPoint!;
        // The entry point takes one string array, passed as the single element of the invoke
        // array. It returns 0 when the report renders.
        Assert.Equal(0, host.Invoke(null, [new[] { @"Rrhh\ListingIR4Report", "Empresa", "C/ 1", "101000001", "809", "admin", "ListingIR4", "ListingIR4" }]));
        // The rendered HTML is written next to the CSV under the same base name.
        Assert.Contains("3500.00", await File.ReadAllTextAsync(folder + "ListingIR4.html"));
    }

    [Fact]
    public async Task The_report_host_stand_in_turns_the_CSV_a_page_writes_into_its_report()
    {
        await Employee("REP7");
        var report = new EmployeeOverallReportPageViewModel();
        await report.LoadEmployee();
        // As the page's Print: the rows and the filters as FunctionCsv writes them into the Report folder, then the host with its arguments.
        var folder = JaltaNix.Utilities.Routes.Report.FileView();
        // The header and one line per employee, in the column names the host expects.
        await File.WriteAllLinesAsync(folder + "HrReportTest.csv", ["Codigo,Nombre,Estado", .. report.ListEmpleado.Select(e => $"{e.EmpCod},{e.EmpNom},{e.Estado}")]);
        var filter = report.FilterData();
        // Only the first two filter cells, employee and department, are written for the host.
        await File.WriteAllLinesAsync(folder + "HrReportTestFilter.csv", ["Empleado,Departamento", $"{filter.Rows[0][0]},{filter.Rows[0][1]}"]);

        var host = Assembly.Load("JaltaNix.Report.Crystall").EntryPoint!;
        // Beyond the first seven, the arguments carry the grouping index and label as the page
        // passes them.
        string[] args = [@"Rrhh\EmployeeOverallReport", "Empresa", "C/ 1", "101000001", "809", "admin", "EmployeeOverview", "HrReportTest", "0", "Sin Agrupar", "", "true"];
        Assert.Equal(0, host.Invoke(null, [args]));
        var html = await File.ReadAllTextAsync(folder + "HrReportTest.html");
        Assert.Contains("Rosa REP7", html);
        Assert.Contains("Todos...", html);
        // The first seven arguments with a CSV name that has no file make the host return 1
        // instead of 0.
        Assert.Equal(1, host.Invoke(null, [args[..7].Append("Missing").ToArray()]));
    }
}
