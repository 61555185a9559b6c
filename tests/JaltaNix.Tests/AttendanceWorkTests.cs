/*
 * Drives the attendance, clock and hour-compensation view models the way their pages do, against a
 * database filled through JaltanixContext. Each test seeds employees, schedules, punches or
 * payroll types with AddEmployee, AddPunches or direct inserts. It then calls the view-model
 * methods and commands in page order (open, set fields, save) and checks the Result messages and
 * the rows stored afterwards. The SharedData values set in the constructor are static state shared
 * by every test in the class. The clock test also depends on a connection file written to the
 * working directory.
 */
using System.Xml.Serialization;
using JaltaNix.Clock.StaticClass;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another, so tests in the "database" collection
/// never use the database at the same time.
/// </summary>
[Collection("database"), FreshDatabase]
public class AttendanceWorkTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the static SharedData user, id and
    /// company code to 1, 1 and "0001" before every test, whatever an earlier test left there.
    /// </summary>
    public AttendanceWorkTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// Inserts an active ('A') employee named Ana Peña in company "0001". The cédula falls back to
    /// the code itself, so callers that pass none still get a different cédula per code.
    /// requierePonche is stored as given, 0 unless passed.
    /// </summary>
    private static async Task AddEmployee(string code, string? cedula = null, short requierePonche = 0)
    {
        // The context is disposed when the method returns, so each call saves in its own unit of
        // work.
        await using var context = new JaltanixContext();
        context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = "Peña", EmpNom = "Ana Peña", EmpAct = 'A', EmpCed = cedula ?? code, RequierePonche = requierePonche, EmpImagen = [] });
        await context.SaveChangesAsync();
    }

    [Fact]
    public async Task The_clock_records_a_punch_for_a_known_employee_and_refuses_an_unknown_code()
    {
        // The clock reads its connection from App.Select.config in the working directory.
        var c = SharedData.Connection;
        // Host, database, user name and password are written encrypted with EncryptionHelper,
        // while the port stays a plain number; that is what lets the end of the test swap the port
        // by text replacement.
        using (var file = File.Create("App.Select.config"))
            new XmlSerializer(typeof(Connection)).Serialize(file, new Connection
            {
                Host = EncryptionHelper.Encrypt(c.Host!), Database = EncryptionHelper.Encrypt(c.Database!),
                Username = EncryptionHelper.Encrypt(c.Username!), Password = EncryptionHelper.Encrypt(c.Password!), Port = c.Port,
            });
        // K1 is stored with the dashed cédula "001-1234567-8" and requierePonche 1; the clock is
        // later given the same digits without dashes.
        await AddEmployee("K1", "001-1234567-8", 1);

        var company = new CompanyClockViewModel();
        await company.LoadData();
        // With no company chosen, btnAccept refuses with a message. Only after a real row from
        // ListCompania is picked does DataCompany hold "0001".
        company.CompaniaView = null!;
        company.btnAccept();
        Assert.Equal("No ha seleccionado una compañia valida", company.Result.Message);
        company.CompaniaView = Assert.Single(company.ListCompania, x => x.CiaCodigo == "0001");
        company.btnAccept();
        Assert.Equal("0001", DataCompany.CiaCodigo);

        // As ClockWindow starts: the round trip (no punch yet is no error) and the server's time.
        var clock = new ClockViewModel();
        // The start-up order of the clock. An empty message shows that neither step reported an
        // error, and FechaHora must lie within a day of the local clock.
        clock.LoadTemporal();
        clock.GetDateTimeFromServer();
        Assert.Equal("", clock.Result.Message);
        Assert.True(Math.Abs((clock.FechaHora - DateTime.Now).TotalDays) < 1);
        // A time the clock's own two-minute check lets through again, so the repeat meets the duplicate rule.
        string time = DateTime.Now.Hour == 8 ? "10:05" : "08:05";
        // The clock's text uses " a.m.", and the stored punch comes back in the list as "hh:mm
        // am": for example, "08:05 a.m." is listed as "08:05 am".
        clock.TextTime = time + " a.m.";
        // "00112345678" is K1's stored "001-1234567-8" with the dashes taken out, so success here
        // shows that the lookup matches the cédula by its digits.
        await clock.FilterEmployee("00112345678");
        Assert.True(clock.Result.Success, clock.Result.Message);
        Assert.Equal("REGISTRO EXITOSO DE: Ana", clock.Bienvenida);
        // The punch is among those the attendance control lists.
        var punches = new AttendanceControlXViewPageViewModel();
        await punches.LoadCommand.ExecuteAsync(null);
        Assert.Equal(time + " am", Assert.Single(punches.Items, p => p.EmpCod == "K1").Hora);

        // The same cédula at the same TextTime is refused as a duplicate punch instead of being
        // stored twice.
        await clock.FilterEmployee("00112345678");
        Assert.Equal("Ya existe un Ponche con esta fecha y hora", clock.Result.Message);
        await clock.FilterEmployee("999");
        Assert.Equal("No se encontro un nomEmpleado activo con este valor: 999", clock.Result.Message);
        // A mistyped cédula that holds another employee's shorter stored one matches nobody.
        await AddEmployee("K2", "1234567");
        // "0011234567" is one digit short of K1's cédula and only contains K2's "1234567", so
        // neither employee is matched.
        await clock.FilterEmployee("0011234567");
        Assert.Equal("No se encontro un nomEmpleado activo con este valor: 0011234567", clock.Result.Message);
        // A punch entered by hand today, in the attendance form's 24-hour time, leaves the clock working.
        var manual = new AttendanceControlXFormPageViewModel { Ponche = new PoncheViewModel() };
        // OpenAsync(true) opens the form for a new punch; SetEmployeeAsync is the step the
        // employee code field runs on losing focus.
        await manual.OpenAsync(true);
        await manual.SetEmployeeAsync("K1");
        (manual.Item!.Fecha, manual.Item.Hora) = (DateOnly.FromDateTime(DateTime.Today), "03:00");
        // The hand-entered punch is at "03:00" today, in 24-hour form, unlike the clock's "a.m."
        // text.
        await manual.RibbonSaveCommand.ExecuteAsync(null);
        await clock.FilterEmployee("00112345678");
        // After the manual save, the clock's repeat is still refused as a duplicate of its own
        // earlier punch, so the extra 03:00 row does not change its result.
        Assert.Equal("Ya existe un Ponche con esta fecha y hora", clock.Result.Message);

        // The welcome card (EmployeeDataViewModel) names the punching employee's department.
        await using (var context = new JaltanixContext())
        {
            // The name is stored with a trailing space; the assertion below expects "Almacén", so
            // LoadDepartamento yields it trimmed.
            context.NomDepartamentos.Add(new NomDepartamento { CiaCodigo = "0001", DepCodigo = "DW", DepNombre = "Almacén " });
            await context.SaveChangesAsync();
        }
        // The card gets the clock's own EmployeeView object, a class, since its property is
        // assigned through it. So DepCodigo "DW" set here is also what clock.LoadDepartamento
        // reads at the end.
        var card = new EmployeeDataViewModel { EmployeeView = clock.EmployeeView };
        card.EmployeeView.DepCodigo = "DW";
        card.LoadDepartamento();
        Assert.Equal("Almacén", card.EmployeeView.DepNombre);

        // With the database gone after a punch, the clock's department lookup (ClockWindow runs it
        // after each punch) shows the connection error instead of raising it on the window.
        File.WriteAllText("App.Select.config", File.ReadAllText("App.Select.config").Replace($"<Port>{c.Port}</Port>", "<Port>1</Port>"));
        // TrySetResult ignores any later raise of Notification, and WaitAsync fails the test with
        // a TimeoutException if nothing is shown within 60 seconds.
        var shown = new TaskCompletionSource();
        clock.Notification += (_, _) => shown.TrySetResult();
        clock.LoadDepartamento();
        await shown.Task.WaitAsync(TimeSpan.FromSeconds(60));
        // A message starting "Error de conexion" shows the failure was caught into Result instead
        // of escaping LoadDepartamento.
        Assert.StartsWith("Error de conexion", clock.Result.Message);
    }

    [Fact]
    public async Task Schedule_adjustment_moves_a_stored_employee_to_the_chosen_schedule_and_keeps_the_rest()
    {
        await AddEmployee("S1");
        await using (var context = new JaltanixContext())
        {
            // The "Nocturno" schedule crosses midnight, 22:00 to 06:00; the empty strings fill the
            // remaining text columns.
            context.EmpHorarios.Add(new EmpHorario { NomHorario = "Nocturno", EmpMsalida = "", EmpVentrada = "", EmpVsalida = "", EmpDias = "", InicioLabor = "22:00", FinalLabor = "06:00", InicioDescanso = "02:00", FinalDescanso = "03:00" });
            await context.SaveChangesAsync();
        }

        // As ScheduleAdjustmentFormPage does: OpenAsync(viewMode: true), the schedules' drop-down, the ribbon's save.
        var form = new ScheduleAdjustmentFormPageViewModel();
        // Result is read through the form's base type FormPageViewModel<NomEmpleado,
        // ScheduleAdjustmentRowViewModel>.
        await form.OpenAsync(viewMode: true);
        await form.LoadHorariosAsync();
        var formBase = (FormPageViewModel<NomEmpleado, ScheduleAdjustmentRowViewModel>)form;
        (form.Item!.EmpCod, form.Item.IdHorario) = ("S9", form.Horarios.Single(h => h.NomHorario == "Nocturno").Id);
        // "S9" was never added, so this first save must stop at the employee check.
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("El empleado no existe", formBase.Result!.Message);

        // Only EmpCod changes and the chosen schedule stays, so the second save moves S1 to
        // "Nocturno".
        form.Item.EmpCod = "S1";
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(formBase.Result!.Success, formBase.Result.Message);
        await using (var context = new JaltanixContext())
        {
            var employee = await context.NomEmpleados.SingleAsync(x => x.EmpCod == "S1");
            // The stored employee carries the new IdHorario while EmpNom is still "Ana Peña", so
            // the save changes the schedule without blanking other fields.
            Assert.Equal((form.Item.IdHorario, "Ana Peña"), (employee.IdHorario, employee.EmpNom));
        }
    }

    /// <summary>
    /// An employee on an 8:00–17:00 schedule (an hour's rest) Mondays and Tuesdays, with the given punches ("yyyy-MM-dd hh:mm").
    /// </summary>
    private static async Task AddPunches(string code, params string[] punches)
    {
        await AddEmployee(code);
        await using var context = new JaltanixContext();
        // The code is added to the schedule name so each employee made here gets its own schedule.
        var horario = new EmpHorario { NomHorario = "Oficina " + code, EmpMsalida = "", EmpVentrada = "", EmpVsalida = "", EmpDias = "",
            InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" };
        // Only Monday and Tuesday get detail rows, each 8:00 to 17:00 with a 12:00 to 13:00 rest,
        // eight hours expected.
        foreach (var dia in new[] { "Lunes", "Martes" })
            horario.EmpHorariosDetalles.Add(new EmpHorariosDetalle { EmpDias = dia, InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" });
        context.EmpHorarios.Add(horario);
        // This save assigns horario.Id, which the tracked employee is then pointed at; the second
        // SaveChangesAsync writes that change together with the punches.
        await context.SaveChangesAsync();
        (await context.NomEmpleados.SingleAsync(x => x.EmpCod == code)).IdHorario = horario.Id;
        // Each string is split by position: "2025-03-03 08:30" gives p[..10] "2025-03-03" as the
        // date and p[11..] "08:30" as the time, so the format must be exact.
        foreach (var p in punches)
            context.NomPonchexes.Add(new NomPonchex { CiaCodigo = "0001", EmpCod = code, Fecha = DateOnly.Parse(p[..10]), Hora = p[11..] });
        await context.SaveChangesAsync();
    }

    [Fact]
    public async Task Hours_worked_split_normal_overtime_holiday_and_late_hours_and_are_saved_awaiting_a_payroll()
    {
        // Monday 2025-03-03 in at 8:30 and out at 19:00; Tuesday 2025-03-04 a holiday, four hours.
        await AddPunches("W1", "2025-03-03 08:30", "2025-03-03 12:00", "2025-03-03 13:00", "2025-03-03 19:00", "2025-03-04 08:00", "2025-03-04 12:00");
        // W2 has no punches at all, so it appears only in the "Sin ponche" list at the end.
        await AddEmployee("W2");
        await using (var context = new JaltanixContext())
        {
            // 4 March 2025 is the Tuesday W1 worked, so those four hours count as holiday hours.
            context.DiasFestivos.Add(new DiasFestivo { Fecha = new DateOnly(2025, 3, 4), Descripcion = "Prueba", Ano = 2025 });
            // The hour policy's night window, 18:00 to 06:00.
            var config = await CompanyConfiguration.GetOrAddAsync(context);
            (config.InicioHorasNocturnas, config.FinHorasNocturnas) = ("18:00", "06:00");
            await context.SaveChangesAsync();
        }

        // As HoursWorkedReportPage does: LoadOtherData on opening, the filters, then Process ("Con ponche", "Detallado").
        var report = new HoursWorkedReportPageViewModel();
        // LoadOtherData fills ListNomEmpleado, the employee list the filters choose from.
        await report.LoadOtherData();
        Assert.Contains(report.ListNomEmpleado, e => e.EmpCod == "W1");
        (report.StartDate, report.EndDate, report.EmpCod) = (new DateTime(2025, 3, 1), new DateTime(2025, 3, 31), "W1");
        await report.LoadData();
        // Monday: 3.5 h before the rest plus 6 h after gives 9.50 registered. Against 8 expected,
        // that is 8 normal and 1.50 overtime, with 0.50 late for 8:30 and 1.00 night for 18:00 to
        // 19:00. Tuesday's 4.00 are all holiday hours.
        Assert.Equal([("9.50", "8.00", "1.50", "0.00", "0.50", "1.00"), ("4.00", "0.00", "0.00", "4.00", "0.00", "0.00")],
            report.ListNomPonch.Select(r => (r.Registradas, r.HorasNormales, r.HorasExtras, r.HorasFestivas, r.HorasTardanzas, r.HorasNocturnas)));
        await report.LoadGroupData();
        // TotalHoras 13.50 is 9.50 + 4.00, the registered hours of both days; night and late hours
        // are not added on top.
        Assert.Equal(("8.00", "1.50", "4.00", "1.00", "13.50"), (report.TotalHorasNormales, report.TotalHorasExtras, report.TotalHorasFestivas, report.TotalHorasNocturnas, report.TotalHoras));

        await report.LoadData();
        // Save runs twice, and the SingleAsync checks below throw if more than one row matches, so
        // the second save adds no duplicates. NominaId 0 marks hours not yet in a payroll.
        Assert.True(await report.Save());
        Assert.True(await report.Save());
        await using (var context = new JaltanixContext())
        {
            // The stored amounts are the report's totals: 8 normal, 1.5 overtime, 4 holiday and 1
            // night hour.
            Assert.Equal(8m, (await context.NomHorasNormales.SingleAsync(x => x.EmpCod == "W1" && x.NominaId == 0)).CantHoras);
            Assert.Equal(1.5m, (await context.NomHorasExtras.SingleAsync(x => x.EmpCod == "W1" && x.NominaId == 0)).CantHoras);
            Assert.Equal(4m, (await context.NomHorasFeriadas.SingleAsync(x => x.EmpCod == "W1" && x.NominaId == 0)).CantHoras);
            Assert.Equal(1m, (await context.NomHorasNocturnas.SingleAsync(x => x.EmpCod == "W1" && x.NominaId == 0)).CantHoras);
        }

        // "Sin ponche": the employees with no punch in the range.
        (report.EmpCod, report.ConRegistro, report.SinRegistro) = ("", false, true);
        // EmpCod "" drops the employee filter, and ConRegistro false with SinRegistro true asks
        // for the employees with no punch.
        await report.LoadData();
        Assert.Contains(report.ListNomPonch, r => r.EmpCod == "W2");
        Assert.DoesNotContain(report.ListNomPonch, r => r.EmpCod == "W1");
        // Save refuses this no-punch list and returns false.
        Assert.False(await report.Save());
    }

    [Fact]
    public async Task Hours_awaiting_a_payroll_are_confirmed_into_the_payroll_chosen()
    {
        await AddEmployee("C1");
        await using (var context = new JaltanixContext())
        {
            // C1's eight normal and two overtime hours for 5 May 2025 are inserted without a
            // NominaId, the state the confirm page lists.
            context.TiposNominas.Add(new TiposNomina { CiaCodigo = "0001", TipoCodigo = "CW", TipoDescripcion = "Semanal CW", TipoEstado = 'A' });
            context.NomHorasNormales.Add(new NomHorasNormale { CiaCodigo = "0001", EmpCod = "C1", Fecha = new DateOnly(2025, 5, 5), CantHoras = 8 });
            context.NomHorasExtras.Add(new NomHorasExtra { CiaCodigo = "0001", EmpCod = "C1", Fecha = new DateOnly(2025, 5, 5), CantHoras = 2 });
            await context.SaveChangesAsync();
        }

        // As ConfirmHoursWorkedViewPage does: GetPayrolls on opening, the dates, refresh (LoadData), save.
        var page = new ConfirmHoursWorkedViewPageViewModel();
        // GetPayrolls fills Payrolls, from which SelectedPayroll is taken below.
        await page.GetPayrolls();
        (page.StartDate, page.EndDate, page.EmpCod) = (new DateTime(2025, 5, 1), new DateTime(2025, 5, 31), "C1");
        await page.LoadDataCommand.ExecuteAsync(null);
        // Both pending kinds are listed with their type label and hours, normal before overtime.
        Assert.Equal([("Normales", 8m), ("Extras", 2m)], page.Hours.Select(h => (h.TipoHora!, h.Horas)));
        await page.SaveCommand.ExecuteAsync(null);
        Assert.Equal("Seleccione una nómina", page.Result.Message);

        (page.SelectedPayroll, page.Secuencia) = (page.Payrolls.Single(p => p.TipoCodigo == "CW"), 3);
        // Secuencia 3 is the payroll sequence the hours are confirmed into.
        await page.SaveCommand.ExecuteAsync(null);
        Assert.True(page.Result.Success, page.Result.Message);
        Assert.Empty(page.Hours);
        await using (var context = new JaltanixContext())
        {
            var extra = await context.NomHorasExtras.SingleAsync(x => x.EmpCod == "C1");
            // The confirmed overtime row now carries the chosen payroll's Id, sequence 3 and type
            // code "CW".
            Assert.Equal((page.SelectedPayroll.Id, 3, "CW"), (extra.NominaId, extra.NominaSecuenciaId, extra.TipNom));
        }
        await page.SaveCommand.ExecuteAsync(null);
        // A third save finds nothing left to confirm and reports that instead of saving again.
        Assert.Equal("No hay horas por confirmar", page.Result.Message);
    }

    [Fact]
    public async Task The_attendance_control_report_shows_each_day_against_the_schedule_and_picks_out_incomplete_ones()
    {
        // Monday 2025-06-02 on time, Tuesday 2025-06-03 an entry with no exit, 25 minutes late.
        await AddPunches("R1", "2025-06-02 08:00", "2025-06-02 12:00", "2025-06-02 13:00", "2025-06-02 17:30", "2025-06-03 08:25");

        // As AttendaceControlReportGeneralPage: the dates and employee, then process (LoadDataCommand).
        var report = new AttendaceControlReportGeneralPageViewModel { StartDate = new DateTime(2025, 6, 1), EndDate = new DateTime(2025, 6, 30), EmpCod = "R1" };
        await report.LoadDataCommand.ExecuteAsync(null);
        // Monday's 4 h plus 4.5 h gives "8h 30m" against "8h" expected, a "30m" balance; Tuesday,
        // with only an entry, shows all three as empty strings.
        Assert.Equal([("Lunes", "8h", "8h 30m", "30m"), ("Martes", "", "", "")], report.ListPonche.Select(r => (r.DiaSemana!, r.Esperadas!, r.Registradas!, r.Balance!)));
        // Tuesday's incidences are late (8:25 against 8:00) and incomplete, in that order.
        Assert.Equal([AttendanceCalculator.LlegoTarde, AttendanceCalculator.Incompleto], report.ListPonche[1].Incidencias);
        // TextSearch takes the date as "dd-MM-yyyy" and narrows ListPonche to 3 June without
        // another load. The range "08:25–" has no end because there is no exit punch.
        report.TextSearch = "03-06-2025";
        Assert.Equal("08:25–", Assert.Single(report.ListPonche).RangosHoras);

        // OnlyIncomplete needs a new load, after which AttendanceControl holds only the incomplete
        // day.
        report.OnlyIncomplete = true;
        await report.LoadDataCommand.ExecuteAsync(null);
        Assert.Equal(new DateOnly(2025, 6, 3), Assert.Single(report.AttendanceControl).PonFecha);
    }

    [Fact]
    public async Task Punches_are_listed_entered_by_hand_and_moved_to_another_time_one_a_time()
    {
        await AddEmployee("P1");
        // As AttendaceControlXFormPage does: Ponche handed over, OpenAsync, the employee code's LostFocus, the ribbon's save.
        async Task<Result> Save(PoncheViewModel ponche, bool isNew, string? empCod, string hora)
        {
            // Each call builds a fresh form around the given Ponche, as the page does.
            var form = new AttendanceControlXFormPageViewModel { Ponche = ponche };
            await form.OpenAsync(isNew);
            // For an existing punch, the ribbon's edit command runs after OpenAsync(false), before
            // any field changes.
            if (!isNew) form.RibbonEditCommand.Execute(null);
            await form.SetEmployeeAsync(empCod);
            (form.Item!.Fecha, form.Item.Hora) = (new DateOnly(2025, 7, 1), hora);
            // Every punch here is dated 1 July 2025; only the time differs between calls.
            await form.RibbonSaveCommand.ExecuteAsync(null);
            // Result is read through the base type FormPageViewModel<NomPonchex, PoncheViewModel>.
            return ((FormPageViewModel<NomPonchex, PoncheViewModel>)form).Result!;
        }

        // An unknown code and a blank " " time are each refused with their own message; a time of
        // only a space counts as missing.
        Assert.Equal("El empleado no existe", (await Save(new PoncheViewModel(), true, "P9", "08:00")).Message);
        Assert.Equal("La hora del ponche es obligatoria", (await Save(new PoncheViewModel(), true, "P1", " ")).Message);
        Assert.True((await Save(new PoncheViewModel(), true, "P1", "08:00")).Success);
        Assert.True((await Save(new PoncheViewModel(), true, "P1", "17:00")).Success);

        var list = new AttendanceControlXViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        // The list row of the 08:00 punch is reused below as the punch to edit.
        var morning = Assert.Single(list.Items, p => p.EmpCod == "P1" && p.Hora == "08:00");
        // The row shows the employee's full name and no location for a punch entered by hand.
        Assert.Equal(("Ana Peña", false), (morning.EmpNom, morning.TieneUbicacion));

        // Moving 08:00 onto the existing 17:00 is refused as a duplicate.
        Assert.Equal("Ya existe un Ponche con esta fecha y hora", (await Save(morning, false, "P1", "17:00")).Message);
        var result = await Save(morning, false, "P1", "08:10");
        Assert.True(result.Success, result.Message);
        await using (var context = new JaltanixContext())
            Assert.Equal(["08:10", "17:00"], await context.NomPonchexes.Where(p => p.EmpCod == "P1").OrderBy(p => p.Hora).Select(p => p.Hora).ToListAsync());
    }

    [Fact]
    public async Task Overtime_adjustments_are_saved_for_a_payroll_listed_looked_up_edited_and_deleted()
    {
        await AddEmployee("H1");
        await using (var context = new JaltanixContext())
        {
            context.TiposNominas.Add(new TiposNomina { CiaCodigo = "0001", TipoCodigo = "HW", TipoDescripcion = "Quincenal HW", TipoEstado = 'A' });
            await context.SaveChangesAsync();
        }

        // As CompensationAdjustmentFormPage(empCod) does: Hora with the employee and Tipo 2, OpenAsync, the fields, the ribbon's save.
        var form = new CompensationAdjustmentFormPageViewModel { Hora = new CompensationHourViewModel { EmpCod = "H1", Tipo = 2 } };
        var formBase = (FormPageViewModel<NomHorasExtra, CompensationHourViewModel>)form;
        await form.OpenAsync(true);
        // LoadNominasAsync fills Nominas, the payroll types TipoNomina is chosen from.
        await form.LoadNominasAsync();
        // After OpenAsync, the employee's name is filled in from EmpCod "H1".
        Assert.Equal("Ana Peña", form.Hora.Nombre);
        (form.Hora.Fecha, form.Hora.Secuencia) = (new DateOnly(2025, 8, 4), 15);
        // With Horas still unset, the first save stops at the hours check; the payroll check comes
        // only once hours are positive.
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Las horas deben ser mayores que cero", formBase.Result!.Message);
        form.Hora.Horas = 3.5m;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Seleccione una nómina", formBase.Result!.Message);
        // TipoNomina takes the type code "HW", not the payroll's Id.
        form.Hora.TipoNomina = form.Nominas.Single(n => n.TipoCodigo == "HW").TipoCodigo;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(formBase.Result!.Success, formBase.Result.Message);
        Assert.True(form.IsSaved);

        var list = new CompensationAdjustmentViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var row = Assert.Single(list.Items, h => h.EmpCod == "H1");
        // The listed row carries type label, payroll code, sequence 15, 3.5 hours and the
        // employee's full name.
        Assert.Equal(("Extras", "HW", 15, 3.5m, "Ana Peña"), (row.TipoHora, row.TipoNomina, row.Secuencia, row.Horas, row.Nombre));

        // The list row becomes the form's Hora, and LoadRecordAsync reloads it from the lookup
        // entry for H1.
        var edit = new CompensationAdjustmentFormPageViewModel { Hora = row };
        await edit.OpenAsync(false);
        await edit.LoadRecordAsync(Assert.Single(await edit.GetLookupAsync(), l => l.EmpCod == "H1"));
        edit.RibbonEditCommand.Execute(null);
        edit.Hora.Horas = 2;
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        await using (var context = new JaltanixContext())
        {
            var stored = await context.NomHorasExtras.SingleAsync(x => x.EmpCod == "H1");
            // After the edit, CantHoras holds the new 2 hours, HorasOriginales keeps the first
            // 3.5, and RegistroManual is set.
            Assert.Equal((2m, 3.5m, true), (stored.CantHoras, stored.HorasOriginales, stored.RegistroManual));
        }

        await list.LoadCommand.ExecuteAsync(null);
        // RibbonDeleteCommand acts on SelectedItem, so the row is selected first.
        list.SelectedItem = list.Items.Single(h => h.EmpCod == "H1");
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        // The deleted row is gone from Items without a separate load.
        Assert.DoesNotContain(list.Items, h => h.EmpCod == "H1");
    }

    [Fact]
    public async Task Double_hours_adjustments_are_saved_listed_and_deleted_with_an_audit_row()
    {
        await AddEmployee("H2");
        await using (var context = new JaltanixContext())
        {
            context.TiposNominas.Add(new TiposNomina { CiaCodigo = "0001", TipoCodigo = "HD", TipoDescripcion = "Quincenal HD", TipoEstado = 'A' });
            await context.SaveChangesAsync();
        }
        // Tipo 3 is the double-hours kind, listed as "Dobles" and stored in NomHorasDobles.
        var form = new CompensationAdjustmentFormPageViewModel { Hora = new CompensationHourViewModel { EmpCod = "H2", Tipo = 3 } };
        await form.OpenAsync(true);
        (form.Hora.Fecha, form.Hora.Horas, form.Hora.TipoNomina) = (new DateOnly(2025, 8, 5), 4, "HD");
        // LoadNominasAsync is not called here; TipoNomina is set directly to the code "HD".
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.IsSaved);
        Assert.Equal("Dobles", Assert.Single(await form.GetLookupAsync(), l => l.EmpCod == "H2").TipoHora);

        var list = new CompensationAdjustmentViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        list.SelectedItem = Assert.Single(list.Items, h => h.EmpCod == "H2");
        Assert.Equal((3, "Dobles", 4m), (list.SelectedItem.Tipo, list.SelectedItem.TipoHora, list.SelectedItem.Horas));
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.DoesNotContain(list.Items, h => h.EmpCod == "H2");
        await using (var context = new JaltanixContext())
        {
            // The delete removes the NomHorasDobles row and records an Auditoria entry with table
            // "NomHorasDoble" and action "Deleted".
            Assert.False(await context.NomHorasDobles.AnyAsync());
            Assert.True(await context.Auditoria.AnyAsync(a => a.Tabla == "NomHorasDoble" && a.TipoAccion == "Deleted"));
        }
    }
}
