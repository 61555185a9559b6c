/*
 * Drives the HR transaction form and list pages through the same steps their UI takes: open a
 * record, fill it, save through the ribbon, list, edit, print and delete. Add saves seed rows in
 * their own context and returns them with generated keys, and Employee builds a minimal employee
 * that way. Save opens a form, enters edit mode for existing records, runs the caller's fill step
 * and returns the form's Result. Listed and Delete do the same for list pages. Each test follows
 * one record type through this cycle, and the last one checks the absence form's validation
 * messages in order.
 */
using System.Reflection;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

[Collection("database"), FreshDatabase]
public class HrTransactionTests
{
    /// <summary>
    /// Reset for each test, because xUnit creates a new instance per test.
    /// </summary>
    public HrTransactionTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// A context per row keeps seeding apart from the pages' own contexts. After SaveChangesAsync,
    /// EF Core has filled the row's generated key, so callers can use ids such as IdTipoAusencia.
    /// </summary>
    private static async Task<T> Add<T>(T row) where T : class
    {
        await using var context = new JaltanixContext();
        context.Add(row);
        await context.SaveChangesAsync();
        return row;
    }

    /// <summary>
    /// A minimal employee with no department, enough for the pages' lookups by code.
    /// </summary>
    private static Task Employee(string code) =>
        Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Eva", EmpApellidos = code, EmpNom = "Eva " + code, EmpImagen = [] });

    /// <summary>
    /// As a form page: the record handed in, OpenAsync, the fields the user fills, the ribbon's save.
    /// </summary>
    private static async Task<Result> Save<TE, TM>(FormPageViewModel<TE, TM> form, bool isNew, Func<TM, Task> fill) where TE : class where TM : class
    {
        await form.OpenAsync(isNew);
        // Existing records open read-only; without the edit command the fill would not be saved.
        if (!isNew) form.RibbonEditCommand.Execute(null);
        // The fill step runs after OpenAsync, so it works on the Item the form is holding, which
        // may be a different object from the one passed in.
        await fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        return form.Result!;
    }

    private static async Task<List<TM>> Listed<TE, TM>(ListPageViewModel<TE, TM> list) where TE : class where TM : class
    {
        await list.Load();
        // Load replaces Items, so callers get the database's current rows, including edits made
        // through a form.
        return list.Items;
    }

    /// <summary>
    /// As the list's ribbon delete on the selected row; the list no longer shows it.
    /// </summary>
    private static async Task Delete<TE, TM>(ListPageViewModel<TE, TM> list, TM row) where TE : class where TM : class
    {
        list.SelectedItem = row;
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.True(list.Result!.Success, list.Result.Message);
        // Checked by reference: the deleted row must be gone from the list's Items after the
        // delete.
        Assert.DoesNotContain(list.Items, x => x == row);
    }

    [Fact]
    public async Task Admonitions_are_recorded_listed_edited_printed_and_deleted()
    {
        await Employee("AMO1");
        await Employee("AMO2");
        await Add(new NomTipoAmonestacion { TipoAmoNombre = "Tardanza" });
        var form = new AdmonitionFormPageViewModel { Amonestacion = new NomEmpAmonestacioneViewModel() };
        var result = await Save(form, true, async m =>
        {
            // The code is typed with surrounding spaces, and the record is expected to hold the
            // trimmed "AMO1" with its employee loaded.
            await form.SetEmployeeAsync(" AMO1 ");
            Assert.Equal(("AMO1", "Eva AMO1"), (m.EmpCod, m.NomEmpleado!.EmpNom));
            // AMO2 is the notified employee, whose name later appears in the report as
            // AmoNotificadaNom.
            form.SetNotifier("AMO2");
            await form.LoadTipoAmonestacionList();
            m.IdTipoAmonestacion = form.TiposAmonestacion.Single(t => t.TipoAmoNombre == "Tardanza").IdTipoAmonestacion;
        });
        Assert.True(result.Success, result.Message);
        // The lookup row's date is today, because the form dates a new admonition when it is
        // saved.
        Assert.Contains(await form.GetLookupAsync(), l => l.Codigo == "AMO1" && l.TipoAmonestacion == "Tardanza" && l.Fecha == DateOnly.FromDateTime(DateTime.Today));

        var list = new AdmonitionViewPageViewModel();
        // The listed row carries its type navigation, which the report later reads.
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "AMO1");
        Assert.Equal("Tardanza", row.IdTipoAmonestacionNavigation!.TipoAmoNombre);
        var edit = new AdmonitionFormPageViewModel { Amonestacion = row };
        Assert.True((await Save(edit, false, m => { m.AmoNota = "Segunda vez"; return Task.CompletedTask; })).Success);

        // The list's print: the rows its page writes for the report host stand-in, which renders them.
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "AMO1");
        // ReportData builds one row for the selected admonition, with employee, type, notifier and
        // note names resolved.
        var data = (await list.ReportData())!;
        Assert.Equal(("Eva AMO1", "Tardanza", "Eva AMO2", "Segunda vez"), ((string)data.Rows[0]["EmpNom"], (string)data.Rows[0]["TipoAmonestacion"], (string)data.Rows[0]["AmoNotificadaNom"], (string)data.Rows[0]["AmoNota"]));
        // As FunctionCsv.ToExportCsv(data, "AdmonitionDetailReport") writes them (its class needs WPF here).
        await File.WriteAllLinesAsync(JaltaNix.Utilities.Routes.Report.FileView() + "AdmonitionDetailReport.csv",
            [string.Join(",", data.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)), string.Join(",", data.Rows[0].ItemArray)]);
        var host = Assembly.Load("JaltaNix.Report.Crystall").EntryPoint!;
        Assert.Equal(0, host.Invoke(null, [new[] { @"Rrhh\Detailed\AdmonitionDetailReport", "Empresa", "C/ 1", "101", "809", "admin", "AdmonitionDetail", "AdmonitionDetailReport", "", "", "", "", "", "*" }]));
        // The note edited above reaches the rendered HTML through the CSV.
        Assert.Contains("Segunda vez", await File.ReadAllTextAsync(JaltaNix.Utilities.Routes.Report.FileView() + "AdmonitionDetailReport.html"));

        // A form with no record yields no report data.
        Assert.Null(await new AdmonitionFormPageViewModel().ReportData());
        await Delete(list, list.SelectedItem);
    }

    [Fact]
    public async Task Absences_are_recorded_for_the_employee_they_are_opened_for_listed_edited_and_deleted()
    {
        await Employee("AUS9");
        var type = await Add(new NomTipoAusencia { TipoAusNombre = "Enfermedad" });
        // As EmployeeActions' "Ausencia": the new absence comes with the employee, which OpenAsync keeps.
        var form = new AbsenceFormPageViewModel { Ausencia = new NomEmpAusenciaViewModel { EmpCod = "AUS9", CiaCodigo = "0001" } };
        var result = await Save(form, true, async m =>
        {
            await form.LoadTipoAusenciaList();
            (m.IdTipoAusencia, m.AusFecha, m.AusFechaf) = (type.IdTipoAusencia, new(2026, 3, 2), new(2026, 3, 4));
        });
        Assert.True(result.Success, result.Message);
        Assert.Contains(form.TiposAusencia, t => t.TipoAusNombre == "Enfermedad");
        Assert.Contains(await form.GetLookupAsync(), l => l.EmpCod == "AUS9" && l.AusFechaf == new DateOnly(2026, 3, 4));
        form.RibbonNewCommand.Execute(null);
        // Starting a new record clears the employee that came with the previous one.
        Assert.Null(form.Ausencia!.EmpCod);

        var list = new AbsenceViewPageViewModel();
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "AUS9");
        // The listed row resolves the employee's name and the type's name.
        Assert.Equal(("Eva AUS9", "Enfermedad"), (row.EmpNom, row.TipoAusenciaNom));
        var edit = new AbsenceFormPageViewModel { Ausencia = row };
        Assert.True((await Save(edit, false, m => { m.AusNota = "Con certificado"; return Task.CompletedTask; })).Success);
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "AUS9");
        // The saved edit shows up in the report data of the re-listed row.
        Assert.Equal("Con certificado", (await list.ReportData()).Rows[0]["AusNota"]);
        await Delete(list, list.SelectedItem);
    }

    [Fact]
    public async Task Medical_licenses_are_recorded_with_their_days_listed_edited_and_deleted()
    {
        await Employee("LIC1");
        var type = await Add(new NomTiposLicenciasMedica { TipoLicNombre = "Maternidad", TipoLicEstado = 'A' });
        var form = new MedicalLicenseFormPageViewModel { Item = new NomLicenciasMedicaViewModel() };
        // Days are not filled in here; they come from the dates when the record is saved.
        var result = await Save(form, true, async m =>
        {
            await form.SetEmployeeAsync("LIC1");
            await form.LoadTipoLicenciaList();
            (m.IdTipoLicencia, m.LicFechaInicial, m.LicFechaFinal) = (type.IdTipoLicencia, new(2026, 5, 1), new(2026, 5, 10));
        });
        Assert.True(result.Success, result.Message);

        var list = new MedicalLicenseViewPageViewModel();
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "LIC1");
        // 1 to 10 May counts both ends, giving 10 days. The effective date equals the initial
        // date.
        Assert.Equal((10m, "Eva LIC1", "Maternidad", new DateOnly(2026, 5, 1)), (row.LicDias, row.EmpNom, row.TipoLicNombre, row.LicFechaEfectiva));
        var edit = new MedicalLicenseFormPageViewModel { Item = row };
        // Moving the end to 3 May re-derives the days on save: 1 to 3 May gives 3.
        Assert.True((await Save(edit, false, m => { m.LicFechaFinal = new(2026, 5, 3); return Task.CompletedTask; })).Success);
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "LIC1");
        Assert.Equal(3m, list.SelectedItem.LicDias);
        Assert.NotNull(await list.ReportData());
        await Delete(list, list.SelectedItem);
    }

    [Fact]
    public async Task Permissions_are_recorded_with_their_time_listed_edited_and_deleted()
    {
        await Employee("PER1");
        var type = await Add(new NomTippermiso { TipopNombre = "Diligencia" });
        var form = new PermissionFormPageViewModel { Permiso = new NomEmppermisoViewModel() };
        var result = await Save(form, true, async m =>
        {
            await form.SetEmployeeAsync("PER1");
            // The authorizer is stored as given and listed as PermAutoriza.
            form.SetAuthorizer("Jefa");
            await form.LoadTipoPermisoList();
            (m.IdTipopermiso, m.PermFechai, m.PermFechaf, m.PermHorai, m.PermHoraf) = (type.IdTipopermiso, new(2026, 6, 1), new(2026, 6, 1), "08:00", "10:30");
        });
        Assert.True(result.Success, result.Message);
        Assert.Contains(await form.GetLookupAsync(), l => l.Codigo == "PER1" && l.Nombre == "Eva PER1");

        var list = new PermissionViewPageViewModel();
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "PER1");
        // 08:00 to 10:30 is split into 2 hours and 30 minutes, kept as text. The same start and
        // end date counts as 1 day.
        Assert.Equal(("2", "30", 1, "Jefa", "Diligencia"), (row.PermTiempohora, row.PermTiempominuto, row.DiaPermisos, row.PermAutoriza, row.TipoPermisoNombre));
        var edit = new PermissionFormPageViewModel { Permiso = row };
        Assert.True((await Save(edit, false, m => { m.PermHoraf = "12:00"; return Task.CompletedTask; })).Success);
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "PER1");
        // After the edit, 08:00 to 12:00 gives "4" hours.
        Assert.Equal("4", list.SelectedItem.PermTiempohora);
        Assert.NotNull(await list.ReportData());
        await Delete(list, list.SelectedItem);
    }

    [Fact]
    public async Task Recognitions_are_recorded_for_a_motive_dated_today_with_their_note_listed_edited_printed_and_deleted()
    {
        await Employee("REC1");
        var motive = await Add(new Motivo { Descripcion = "Puntualidad" });
        var other = await Add(new Motivo { Descripcion = "Servicio" });
        var form = new RecognitionFormPageViewModel { Reconocimiento = new ReconocimientoViewModel() };
        var result = await Save(form, true, async m =>
        {
            await form.SetEmployeeAsync("REC1");
            await form.LoadMotivoList();
            (m.IdMotivo, m.Nota) = (motive.Id, "Un año sin tardanzas");
        });
        Assert.True(result.Success, result.Message);
        // Both motives are offered, not only the one chosen.
        Assert.Contains(form.Motivos, x => x.Descripcion == "Servicio");

        var list = new RecognitionViewPageViewModel();
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "REC1");
        var edit = new RecognitionFormPageViewModel { Reconocimiento = row };
        // The motive is switched to the second one, and the lookup below must show its
        // description.
        Assert.True((await Save(edit, false, m => { m.IdMotivo = other.Id; return Task.CompletedTask; })).Success);
        Assert.Contains(await edit.GetLookupAsync(), l => l.Codigo == "REC1" && l.Motivo == "Servicio");
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "REC1");
        var data = (await list.ReportData())!;
        // The report's date is today, formatted dd/MM/yyyy, because the record is dated on save.
        Assert.Equal((DateTime.Today.ToString("dd/MM/yyyy"), "Un año sin tardanzas"), ((string)data.Rows[0]["Fecha"], (string)data.Rows[0]["Nota"]));
        await Delete(list, list.SelectedItem);

        var empty = new RecognitionFormPageViewModel { Reconocimiento = new ReconocimientoViewModel() };
        // An employee but no motive is refused with its own message.
        Assert.Equal("Debe seleccionar un motivo", (await Save(empty, true, async m => await empty.SetEmployeeAsync("REC1"))).Message);
    }

    [Fact]
    public async Task Sanctions_are_recorded_dated_today_listed_edited_and_deleted()
    {
        await Employee("SAN1");
        await Add(new NomTipoSancione { TipoSanNombre = "Suspensión" });
        var form = new SanctionsFormPageViewModel { Sancion = new NomEmpSancioneViewModel() };
        var result = await Save(form, true, async m =>
        {
            await form.SetEmployeeAsync("SAN1");
            // This form's notifier is given a name, not a code.
            form.SetNotifier("Eva SAN1");
            await form.LoadTipoSancionList();
            (m.IdTipoSancion, m.SanFechai, m.SanFechaf) = (form.ListTypeSanctions.Single(t => t.TipoSanNombre == "Suspensión").IdTipoSancion, new(2026, 7, 1), new(2026, 7, 3));
        });
        Assert.True(result.Success, result.Message);
        Assert.Contains(await form.GetLookupAsync(), l => l.Codigo == "SAN1" && l.TipoSancion == "Suspensión" && l.Hasta == new DateOnly(2026, 7, 3));

        var list = new SanctionsViewPageViewModel();
        var row = Assert.Single(await Listed(list), x => x.EmpCod == "SAN1");
        // The sanction is dated today, and an unfilled note is listed as an empty string.
        Assert.Equal((DateOnly.FromDateTime(DateTime.Today), ""), (row.SanFecha, row.SanNota));
        var edit = new SanctionsFormPageViewModel { Sancion = row };
        Assert.True((await Save(edit, false, m => { m.SanNota = "Sin goce"; return Task.CompletedTask; })).Success);
        list.SelectedItem = (await Listed(list)).Single(x => x.EmpCod == "SAN1");
        Assert.Equal(("Sin goce", DateOnly.FromDateTime(DateTime.Today)), (list.SelectedItem.SanNota, list.SelectedItem.SanFecha));
        // After the save, the edit form's ReportData returns data for the record it holds.
        Assert.NotNull(await edit.ReportData());
        await Delete(list, list.SelectedItem);
    }

    [Fact]
    public async Task A_record_without_employee_or_type_an_unknown_employee_or_backward_dates_is_not_saved()
    {
        await Employee("ERR1");
        var type = await Add(new NomTipoAusencia { TipoAusNombre = "Personal" });
        var form = new AbsenceFormPageViewModel { Ausencia = new NomEmpAusenciaViewModel() };
        // The same form is reused as new for each attempt. With a type but no employee, the
        // employee check fails first and marks the EmpCod field.
        Assert.Equal("Debe seleccionar un empleado", (await Save(form, true, m => { m.IdTipoAusencia = type.IdTipoAusencia; return Task.CompletedTask; })).Message);
        Assert.True(form.FieldErrors.ContainsKey("NomEmpAusenciaViewModel.EmpCod"));
        // A type id of 0 counts as no type.
        Assert.Equal("Debe seleccionar el tipo de ausencia", (await Save(form, true, m => { (m.EmpCod, m.IdTipoAusencia) = ("ERR1", 0); return Task.CompletedTask; })).Message);
        // A code with no matching employee is refused only once an employee and a type are both
        // given.
        Assert.Equal("El empleado no existe", (await Save(form, true, m => { (m.EmpCod, m.IdTipoAusencia) = ("NADIE", type.IdTipoAusencia); return Task.CompletedTask; })).Message);
        Assert.Equal("La fecha final no puede ser anterior a la inicial", (await Save(form, true, m =>
        {
            (m.EmpCod, m.IdTipoAusencia, m.AusFecha, m.AusFechaf) = ("ERR1", type.IdTipoAusencia, new(2026, 3, 5), new(2026, 3, 1));
            return Task.CompletedTask;
        })).Message);

        // An unknown code typed in the employee box leaves the record's employee as it was.
        await form.SetEmployeeAsync("NADIE");
        // The unknown code leaves in place the ERR1 set by the last fill step.
        Assert.Equal("ERR1", form.Ausencia!.EmpCod);
        await using var context = new JaltanixContext();
        // None of the refused attempts wrote an absence, for ERR1 or for the unknown code.
        Assert.False(await context.NomEmpAusencias.AnyAsync(x => x.EmpCod == "ERR1" || x.EmpCod == "NADIE"));
    }
}
