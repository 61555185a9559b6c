/*
 * Drives the attendance pages' view models the way their pages do, against the test database. It
 * covers holidays, schedules and their days, clocks, punch locations and their assignment,
 * schedule assignment and removal, weekly rest days, the hour policy and event types. Most form
 * tests go through SaveNew, which opens a form on a new item, fills it, runs the ribbon's save and
 * returns the Result the view model leaves. Validation messages are asserted word for word, so
 * changing a message's text breaks these tests.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// The database collection keeps these tests from running in parallel with other classes in that
/// collection.
/// </summary>
[Collection("database"), FreshDatabase]
public class AttendanceTests
{
    /// <summary>
    /// Sets the session user and company that each test's saves run under; a new instance is built
    /// for every test.
    /// </summary>
    public AttendanceTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// Reads Result as declared on the generic base form type; the type arguments are inferred from
    /// the form passed.
    /// </summary>
    private static Result? FormResult<TEntity, TModel>(FormPageViewModel<TEntity, TModel> form) where TEntity : class where TModel : class => form.Result;

    /// <summary>
    /// As the form pages do: Item handed over, OpenAsync, fields typed in, the ribbon's save.
    /// </summary>
    private static async Task<Result> SaveNew<TEntity, TModel, TForm>(TForm form, Action<TModel> fill)
        where TEntity : class where TModel : class where TForm : FormPageViewModel<TEntity, TModel>
    {
        // OpenAsync(true) opens the form on a new record, so Item exists for fill. The assignment
        // tests rely on this to reuse one form for each save.
        await form.OpenAsync(true);
        fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // The save is expected to leave a Result on every path, success or refusal.
        return form.Result!;
    }

    /// <summary>
    /// Stores an active employee of company 0001, optionally on a schedule, in its own context so
    /// later reads see it.
    /// </summary>
    private static async Task AddEmployee(string code, int? idHorario = null)
    {
        await using var context = new JaltanixContext();
        context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = "Peña", EmpNom = "Ana Peña", EmpAct = 'A', IdHorario = idHorario, EmpImagen = [] });
        await context.SaveChangesAsync();
    }

    private static Task<Result> SaveHoliday(DateOnly date, string? text) =>
        SaveNew<DiasFestivo, DiasFestivosViewModel, HolidayFormPageViewModel>(new HolidayFormPageViewModel(), h => (h.Fecha, h.Descripcion) = (date, text));

    [Fact]
    public async Task Holidays_are_listed_added_edited_one_a_date_with_a_description()
    {
        Assert.True((await SaveHoliday(new DateOnly(2026, 2, 27), "Independencia")).Success);
        var list = new HolidayViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var day = Assert.Single(list.Items, h => h.Descripcion == "Independencia");
        // Ano is expected to come from the saved date's year.
        Assert.Equal(2026, day.Ano);

        // Editing follows the page: the list row is handed over, the form opens on the existing
        // record, the ribbon's edit unlocks it, then save runs.
        var edit = new HolidayFormPageViewModel { DiasFestivos = day };
        await edit.OpenAsync(false);
        edit.RibbonEditCommand.Execute(null);
        edit.Item!.Descripcion = "Día de la Independencia";
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(FormResult(edit)!.Success);

        // A second holiday on the same date is refused, and a description of only spaces counts as
        // missing.
        Assert.Equal("Ya existe un día feriado en esta fecha", (await SaveHoliday(new DateOnly(2026, 2, 27), "Otra")).Message);
        Assert.Equal("La descripción del día feriado es obligatoria", (await SaveHoliday(new DateOnly(2026, 2, 28), " ")).Message);
    }

    /// <summary>
    /// One workday of 8 hours: 08:00–17:00 less the 12:00–13:00 rest.
    /// </summary>
    private static EmpHorariosDetalleViewModel Day(string day) =>
        new() { EmpDias = day, InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" };

    [Fact]
    public async Task Schedules_are_listed_with_their_days_edited_kept_to_44_hours_and_not_deleted_while_an_employee_has_them()
    {
        // Each call builds a fresh form for a new schedule with the given name and one Day for
        // each weekday named.
        Task<Result> Save(string name, params string[] days) => SaveNew<EmpHorario, EmpHorarioViewModel, ScheduleFormPageViewModel>(
            new ScheduleFormPageViewModel { EmpHorario = new EmpHorarioViewModel() },
            h => (h.NomHorario, h.EmpHorariosDetalles) = (name, days.Select(Day).ToList()));

        // The padded name is expected to be stored trimmed, since the list is then searched for
        // 'Oficina'.
        Assert.True((await Save(" Oficina ", "Martes", "Lunes")).Success);
        var list = new ScheduleViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var row = Assert.Single(list.Items, h => h.NomHorario == "Oficina");

        var edit = new ScheduleFormPageViewModel { EmpHorario = row };
        await edit.OpenAsync(false);
        // Days saved as Tuesday then Monday come back Monday first, and two 8-hour days give the
        // 16-hour total.
        Assert.Equal(["Lunes", "Martes"], edit.Item!.EmpHorariosDetalles!.Select(d => d.EmpDias));
        Assert.Equal("Total: 16 Horas 0 Minutos", edit.HoraTotal);
        edit.RibbonEditCommand.Execute(null);
        edit.Item.NomHorario = "Oficina central";
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(FormResult(edit)!.Success, FormResult(edit)!.Message);

        // The rename took effect: the new name is now the one taken.
        Assert.Equal("Ya existe un horario con ese nombre", (await Save("Oficina central")).Message);
        // Six 8-hour days make 48 hours, over the 44-hour weekly limit.
        Assert.Equal("El horario supera el límite legal de 44 horas semanales",
            (await Save("Seis días", "Lunes", "Martes", "Miércoles", "Jueves", "Viernes", "Sábado")).Message);
        Assert.Equal("El nombre del horario es obligatorio", (await Save(null!)).Message);

        // Once an employee is on the schedule, deleting it from the list is refused because of
        // dependent data.
        await AddEmployee("ATT1", row.Id);
        await list.LoadCommand.ExecuteAsync(null);
        // Items were reloaded, so the row is picked again by Id from the fresh list.
        list.SelectedItem = list.Items.Single(h => h.Id == row.Id);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        // Result is read through the generic list base type.
        Assert.Equal("Este registro no se puede eliminar pues tiene datos dependientes", ((ListPageViewModel<EmpHorario, EmpHorarioViewModel>)list).Result!.Message);
    }

    [Fact]
    public async Task A_new_schedule_starts_with_its_seven_days_whose_hours_the_attendance_calculation_expects()
    {
        // A new schedule form's days are expected to match the weekday list of the rest-day form,
        // in that order.
        var form = new ScheduleFormPageViewModel { EmpHorario = new EmpHorarioViewModel() };
        await form.OpenAsync(true);
        Assert.Equal(EmployeeDayOffFormPageViewModel.Dias, form.Item!.EmpHorariosDetalles!.Select(d => d.EmpDias));
        form.Item.NomHorario = "Mañanas";
        (form.Item.EmpHorariosDetalles[0].InicioLabor, form.Item.EmpHorariosDetalles[0].FinalLabor) = ("08:00", "12:30");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(FormResult(form)!.Success, FormResult(form)!.Message);

        await AddEmployee("ATT6", form.Item.Id);
        await using var context = new JaltanixContext();
        // Monday 2026-03-02, as the clock or the punch form leaves it.
        context.NomPonchexes.AddRange(new NomPonchex { CiaCodigo = "0001", EmpCod = "ATT6", Fecha = new DateOnly(2026, 3, 2), Hora = "08:00" },
            new NomPonchex { CiaCodigo = "0001", EmpCod = "ATT6", Fecha = new DateOnly(2026, 3, 2), Hora = "12:30" });
        await context.SaveChangesAsync();
        // Two punches on the Monday make 4.5 hours worked, and the 4.5 hours expected are those
        // set on the first detail above.
        var day = Assert.Single(await AttendanceCalculator.CalculateAsync(context, "0001", new DateOnly(2026, 3, 2), new DateOnly(2026, 3, 2), "ATT6"));
        Assert.Equal((TimeSpan.FromHours(4.5), TimeSpan.FromHours(4.5)), (day.Expected, day.Worked));
    }

    [Fact]
    public async Task Clocks_are_listed_and_deleted_from_the_list()
    {
        await using (var context = new JaltanixContext())
        {
            // An empty clock row, so the list has at least one item to delete.
            context.Relojs.Add(new Reloj());
            await context.SaveChangesAsync();
        }
        var list = new ClockViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        int count = list.Items.Count;
        // Deletes the last row; the list is expected to drop it without another load.
        list.SelectedItem = list.Items[^1];
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.True(list.Result!.Success);
        Assert.Equal(count - 1, list.Items.Count);
    }

    private static Task<Result> SaveLocation(string? name) => SaveNew<PoncheLocalizacion, PoncheLocalizacionViewModel, LocationAttendanceControllFormpageViewModel>(
        new LocationAttendanceControllFormpageViewModel { PoncheLocalizacionView = new PoncheLocalizacionViewModel() },
        l => (l.LocationName, l.Location, l.Latitude, l.Longitude) = (name!, "Av. 27 de Febrero", 18.47m, -69.93m));

    [Fact]
    public async Task Punch_locations_are_listed_with_their_picture_edited_and_need_a_name()
    {
        var form = new LocationAttendanceControllFormpageViewModel { PoncheLocalizacionView = new PoncheLocalizacionViewModel() };
        await form.OpenAsync(true);
        (form.Item!.LocationName, form.Item.Location) = ("Sede", "Calle 1");
        // SetImage holds the picture bytes that the save stores with the location.
        form.SetImage([1, 2, 3]);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.Result!.Success, form.Result.Message);

        var list = new LocationAttendanceControllViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var row = Assert.Single(list.Items, l => l.LocationName == "Sede");
        Assert.Equal(new byte[] { 1, 2, 3 }, row.LocImage);

        var edit = new LocationAttendanceControllFormpageViewModel { PoncheLocalizacionView = row };
        await edit.OpenAsync(false);
        edit.RibbonEditCommand.Execute(null);
        // Clears the picture and saves. The stored value may come back null or empty, so the check
        // treats null as empty.
        edit.SetImage(null);
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        await using var context = new JaltanixContext();
        Assert.Empty((await context.PoncheLocalizacions.SingleAsync(l => l.LocationId == row.LocationId)).LocImage ?? []);

        // SaveLocation fills the address and coordinates, so the name is the one field left out.
        Assert.Equal("El nombre de la localización es obligatorio", (await SaveLocation(null)).Message);
    }

    [Fact]
    public async Task A_punch_location_is_assigned_once_to_an_employee_of_the_company()
    {
        Assert.True((await SaveLocation("Almacén")).Success);
        await AddEmployee("ATT2");
        var form = new LocationAssignmentFormPageViewModel();
        // LoadOpcionesAsync fills the location choices, and the new location's id is taken from
        // them.
        await form.LoadOpcionesAsync();
        int id = form.Opciones.Single(l => l.LocationName == "Almacén").LocationId;
        // Assign reuses the one form; each call reopens it on a new record with the given code and
        // that location.
        Task<Result> Assign(string? code) => SaveNew<NomEmpleadoPoncheLocalizacion, NomEmpleadoPoncheLocalizacionViewModel, LocationAssignmentFormPageViewModel>(
            form, a => (a.EmpCod, a.LocationId) = (code!, id));

        Assert.True((await Assign("ATT2")).Success);
        await using (var context = new JaltanixContext())
            Assert.True(await context.NomEmpleadoPoncheLocalizacions.AnyAsync(x => x.CiaCodigo == "0001" && x.EmpCod == "ATT2" && x.LocationId == id));
        // The same pair again, an unknown code and an empty code are each refused with their own
        // message.
        Assert.Equal("El empleado ya tiene asignada esta localización", (await Assign("ATT2")).Message);
        Assert.Equal("El empleado no existe", (await Assign("NOPE")).Message);
        Assert.Equal("El código del empleado no puede estar en blanco", (await Assign("")).Message);
    }

    [Fact]
    public async Task A_schedule_is_assigned_to_employees_and_removed_from_the_checked_ones()
    {
        await AddEmployee("ATT3");
        await AddEmployee("ATT4");
        var form = new ScheduleAssignmentFormPageViewModel();
        // A schedule with only a name, saved through a form without an EmpHorario, since SaveNew
        // opens it on a new record.
        await SaveNew<EmpHorario, EmpHorarioViewModel, ScheduleFormPageViewModel>(new ScheduleFormPageViewModel(), h => h.NomHorario = "Nocturno");
        await form.LoadOpcionesAsync();
        int id = form.Opciones.Single(h => h.NomHorario == "Nocturno").Id;
        Task<Result> Assign(string code, int idHorario) => SaveNew<NomEmpleadoEmpHorario, EmployeeAssignmentRowViewModel, ScheduleAssignmentFormPageViewModel>(
            form, a => (a.EmpCod, a.IdHorario) = (code, idHorario));

        Assert.True((await Assign("ATT3", id)).Success);
        Assert.True((await Assign("ATT4", id)).Success);
        Assert.Equal("El empleado ya tiene asignado este horario", (await Assign("ATT3", id)).Message);
        // An IdHorario of 0 is refused as no schedule chosen.
        Assert.Equal("Seleccione un horario", (await Assign("ATT3", 0)).Message);

        // RemoveEmployeeScheduleFormPage: its schedules load (LoadData), the combo's pick sets SelectedSchedule
        // (SelectedValuePath Id) and its SelectionChanged loads the employees; check one, delete.
        var remove = new RemoveEmployeeScheduleFormPageViewModel();
        // LoadData is called without being awaited, so the loop waits up to 100 × 20 ms, about two
        // seconds, for the schedules to arrive.
        remove.LoadData();
        for (int i = 0; i < 100 && remove.ListSchedule.Count == 0; i++) await Task.Delay(20);
        remove.SelectedSchedule = remove.ListSchedule.Single(h => h.NomHorario == "Nocturno").Id;
        await remove.LoadEmployee();
        // Both employees assigned above are listed for the schedule, compared after sorting.
        Assert.Equal(["ATT3", "ATT4"], remove.ListEmployee.Select(e => e.EmpCod).Order().ToArray());
        remove.ListEmployee.Single(e => e.EmpCod == "ATT3").IsCheck = true;
        // Delete removes only the checked employee, and the list is expected to keep the rest.
        await remove.Delete();
        Assert.Equal("Se eliminaron correctamente los registros.", remove.Result.Message);
        Assert.Equal("ATT4", Assert.Single(remove.ListEmployee).EmpCod);

        // Nothing is checked now, and after that no schedule is picked; each case is refused with
        // its own message.
        await remove.Delete();
        Assert.Equal("No ha selecionado un nomEmpleado.", remove.Result.Message);
        remove.SelectedSchedule = 0;
        await remove.Delete();
        Assert.Equal("Horario no válido!", remove.Result.Message);
    }

    [Fact]
    public async Task A_weekly_rest_day_is_a_weekday_kept_once_for_an_employee()
    {
        await AddEmployee("ATT5");
        Task<Result> Save(string day) => SaveNew<EmpDiaLibre, EmpDiaLibreViewModel, EmployeeDayOffFormPageViewModel>(
            new EmployeeDayOffFormPageViewModel(), d => (d.EmpCod, d.Dia) = ("ATT5", day));

        Assert.True((await Save("Domingo")).Success);
        await using (var context = new JaltanixContext())
            Assert.Equal("Domingo", (await context.EmpDiaLibres.SingleAsync(x => x.EmpCod == "ATT5")).Dia);
        // Saving the same day again for the employee is refused. 'Feriado' is not a weekday and is
        // refused as no day chosen.
        Assert.Equal("El empleado ya tiene este día libre", (await Save("Domingo")).Message);
        Assert.Equal("Seleccione un día", (await Save("Feriado")).Message);
    }

    [Fact]
    public async Task A_saved_rest_day_changed_from_Monday_to_Tuesday_reads_Tuesday()
    {
        await AddEmployee("ATT7");
        var form = new EmployeeDayOffFormPageViewModel();
        Assert.True((await SaveNew<EmpDiaLibre, EmpDiaLibreViewModel, EmployeeDayOffFormPageViewModel>(form, d => (d.EmpCod, d.Dia) = ("ATT7", "Lunes"))).Success);
        // The same form, left on the saved record, is switched to edit and saved again.
        // SingleAsync below fails if a second row was added instead of the first being changed.
        form.RibbonEditCommand.Execute(null);
        form.Item!.Dia = "Martes";
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.Result!.Success, form.Result.Message);
        await using var context = new JaltanixContext();
        Assert.Equal("Martes", (await context.EmpDiaLibres.SingleAsync(x => x.EmpCod == "ATT7")).Dia);
    }

    [Fact]
    public async Task The_hour_policy_is_stored_for_the_company_and_refuses_a_negative_percentage()
    {
        // The company's configuration row (its payroll, income and discount types) comes from the
        // payroll configurations page; the hour policy edits it.
        await using (var context = new JaltanixContext())
            await CompanyConfiguration.GetOrAddAsync(context);
        // As HourPolicyFormPage: Load, edit, the ribbon's save (SaveCommand).
        var page = new HourPolicyFormPageViewModel();
        // Load reads the company's policy into Politicahora; the values set next are saved through
        // SaveCommand.
        await page.Load();
        (page.Politicahora.PorcientoHorasExtras, page.Politicahora.InicioHorasNocturnas) = (35m, "21:00");
        await page.SaveCommand.ExecuteAsync(null);
        Assert.True(page.Result.Success, page.Result.Message);

        // A second page reloading the values shows they were stored for company 0001.
        var again = new HourPolicyFormPageViewModel();
        await again.Load();
        Assert.Equal(("0001", 35m, "21:00"), (again.Politicahora.CiaCodigo, again.Politicahora.PorcientoHorasExtras, again.Politicahora.InicioHorasNocturnas));
        again.Politicahora.PorcientoDiasFeriados = 100m;
        await again.SaveCommand.ExecuteAsync(null);
        Assert.True(again.Result.Success);

        // A negative percentage is refused even though the other fields are valid.
        again.Politicahora.PorcientoHorasNocturnas = -1m;
        await again.SaveCommand.ExecuteAsync(null);
        Assert.Equal("El porcentaje no puede ser negativo", again.Result.Message);
    }

    [Fact]
    public async Task Event_types_are_listed_as_EventTypeViewPage_loads_them()
    {
        await using (var context = new JaltanixContext())
        {
            context.TipoEventos.Add(new TipoEvento { Nombre = "Cita médica" });
            await context.SaveChangesAsync();
        }
        var list = new EventTypesViewPageViewModel();
        // TipoEvento was added with Codigo left at 0, so a value above 0 shows the key was given
        // when the row was saved.
        await list.LoadDataCommand.ExecuteAsync(null);
        Assert.Contains(list.Items, t => t.Nombre == "Cita médica" && t.Codigo > 0);
    }
}
