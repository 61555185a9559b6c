/*
 * Drives the employee, salary adjustment and group scale adjustment view models on a fresh
 * database copy, then checks what they saved through new contexts. The constructor resets the
 * static session to user 1 in company 0001. One test switches the company mid-way to show that
 * employee codes are numbered per company. Helpers insert employees directly and read salaries
 * back, while OpenFormAsync repeats the page's load order. A last test checks that the menu routes
 * for these pages match compiled BAML resources.
 */
using System.Collections;
using System.Resources;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>Employees, salary adjustment and group/scale salary adjustment.</summary>
[Collection("database"), FreshDatabase]
public class EmployeeTests
{
    /// <summary>
    /// SharedData is static, so each test resets the session here rather than relying on what an
    /// earlier test left, such as a changed CiaCodigo.
    /// </summary>
    public EmployeeTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>As EmployeeFormPage's constructor and LoadData: a blank code asks New for the next one.</summary>
    internal static async Task<EmployeeFormPageViewModel> OpenFormAsync(string? code)
    {
        // A null code opens the form editable as a new record. A given code opens it read-only
        // until Enabled is set, as the edit test does.
        var form = new EmployeeFormPageViewModel { Enabled = code == null, CodigoEmp = code };
        if (code == null)
        {
            form.New();
            // New is not awaited, so the loop polls up to 500 times at 10 ms (about five seconds)
            // until the next code appears. If the code never appears, the loop ends and loading
            // goes on with a null code.
            for (int i = 0; i < 500 && form.NomEmpleadoView.EmpCod == null; i++) await Task.Delay(10);
        }
        // The calls run in the page's order: the employee first, then the form data, then the
        // employee's action lists.
        await form.LoadEmployee();
        await form.LoadDataForm();
        await form.CargaListAcionesEmpleado();
        return form;
    }

    private static async Task AddEmployeeAsync(string code, decimal salary, string? dep = null)
    {
        await using var context = new JaltanixContext();
        // Inserted straight through the context, bypassing the form, with status 'A', today's hire
        // date and an empty photo array instead of null.
        context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = code, EmpNom = $"Ana {code}", EmpSue = salary, EmpAct = 'A', DepCodigo = dep, EmpImagen = [], EmpFechai = DateOnly.FromDateTime(DateTime.Today) });
        await context.SaveChangesAsync();
    }

    private static async Task<decimal> SalaryAsync(string code)
    {
        await using var context = new JaltanixContext();
        return (await context.NomEmpleados.SingleAsync(e => e.CiaCodigo == "0001" && e.EmpCod == code)).EmpSue;
    }

    [Fact]
    public async Task An_employee_is_saved_with_photo_place_and_family_listed_and_edited()
    {
        await using (var context = new JaltanixContext())
        {
            // One country with a single province, city and sector, so each later Single over the
            // form's cascading lists finds exactly one choice.
            context.SisPaises.Add(new SisPaise
            {
                PaisNombre = "Puerto Rico",
                SisProvincia = [new SisProvincium { ProvNombre = "Mayagüez", SisCiudades = [new SisCiudade { CiuNombre = "Cabo Rojo", SisSectors = [new SisSector { SecNombre = "Boquerón" }] }] }]
            });
            await context.SaveChangesAsync();
        }
        var blank = await OpenFormAsync(null);
        await blank.Save();
        // An untouched new form is refused with the surname message.
        Assert.Equal("Los apellidos del empleado son obligatorios", blank.Result.Message);

        var form = await OpenFormAsync(null);
        string code = form.NomEmpleadoView.EmpCod;
        // The code that New fills must be exactly six digits.
        Assert.Matches("^[0-9]{6}$", code);
        (form.NomEmpleadoView.EmpNombres, form.NomEmpleadoView.EmpApellidos, form.NomEmpleadoView.EmpSue) = (" Ana ", "Ruiz ", 25000m);
        (form.NomEmpleadoView.EmpImagen, form.NomEmpleadoView.CodigoPonche) = ([1, 2, 3], 77);
        // Country, province, city and sector are chosen in that order, because each next list is
        // read from the previous selection.
        form.SelectedPais = form.SisPaiseView.Single(p => p.PaisNombre == "Puerto Rico");
        form.SelectedProvincium = form.SelectedPais.SisProvincia.Single();
        form.SelectedCiudad = form.SelectedProvincium.SisCiudades.Single();
        form.SelectedSector = form.SelectedCiudad.SisSectors.Single();
        form.SexoEmp = "Femenino";
        form.NomFamiliareView.NomMadre = "Rosa Ruiz";
        // The names were given with stray spaces, and the list later shows them without those
        // spaces, so Save is expected to trim each part before joining them into EmpNom.
        await form.Save();
        Assert.True(form.Result.Success, form.Result.Message);

        var list = new EmployeeViewPageViewModel();
        await list.LoadCommand.ExecuteAsync(null);
        var row = Assert.Single(list.Items, e => e.EmpCod == code);
        // "Femenino" is stored as 'F', and the list resolves the city name from the chosen city
        // id.
        Assert.Equal(("Ana Ruiz", 'F', "Cabo Rojo"), (row.EmpNom, row.EmpSex, row.EmpCiu));
        // A leading space and upper case must still match, so the search is expected to trim and
        // ignore case.
        list.TextSearch = " RUIZ";
        await list.LoadCommand.ExecuteAsync(null);
        Assert.Contains(list.Items, e => e.EmpCod == code);
        list.TextSearch = "nadie se llama así";
        await list.LoadCommand.ExecuteAsync(null);
        Assert.Empty(list.Items);

        var edit = await OpenFormAsync(row.EmpCod);
        Assert.Equal([1, 2, 3], edit.NomEmpleadoView.EmpImagen);
        Assert.Equal(("Rosa Ruiz", "Boquerón", 77), (edit.NomFamiliareView.NomMadre, edit.SelectedSector?.SecNombre, edit.NomEmpleadoView.CodigoPonche));
        // An existing record opens read-only, so Enabled must be set before editing.
        edit.Enabled = true;
        edit.NomEmpleadoView.EmpApellidos = "Ruiz Peña";
        edit.NomFamiliareView.NomPadre = "Juan Ruiz";
        await edit.Save();
        Assert.Equal("Registro actualizado con éxito", edit.Result.Message);
        await using var check = new JaltanixContext();
        // EmpNom is rebuilt from the new surname. The family row is updated rather than
        // duplicated, since SingleAsync would throw on two rows.
        Assert.Equal("Ana Ruiz Peña", (await check.NomEmpleados.SingleAsync(e => e.EmpCod == code)).EmpNom);
        Assert.Equal("Juan Ruiz", (await check.NomFamiliares.SingleAsync(f => f.EmpCod == code)).NomPadre);
    }

    [Fact]
    public async Task An_employee_is_saved_without_a_city_beside_another_company_s_employee_of_the_same_code()
    {
        await using (var other = new JaltanixContext())
        {
            other.SisCompanias.Add(new SisCompania { CiaCodigo = "0002", CiaNombre = "Otra SRL" });
            await other.SaveChangesAsync();
        }
        // The first employee goes to company 0002 so that it can share a code with the next one.
        SharedData.CiaCodigo = "0002";
        var first = await OpenFormAsync(null);
        (first.NomEmpleadoView.EmpNombres, first.NomEmpleadoView.EmpApellidos) = ("Rosa", "Peña");
        await first.Save();
        SharedData.CiaCodigo = "0001";

        var form = await OpenFormAsync(null);
        // Equal codes in two companies show that the next code is counted within the session
        // company only.
        Assert.Equal(first.NomEmpleadoView.EmpCod, form.NomEmpleadoView.EmpCod);
        (form.NomEmpleadoView.EmpNombres, form.NomEmpleadoView.EmpApellidos) = ("Luis", "Mora");
        await form.Save();
        Assert.True(form.Result.Success, form.Result.Message);
        await using var context = new JaltanixContext();
        // No city was chosen, so IdCiudad stays null instead of failing the save.
        Assert.Null((await context.NomEmpleados.SingleAsync(e => e.CiaCodigo == "0001" && e.EmpCod == form.NomEmpleadoView.EmpCod)).IdCiudad);
    }

    [Fact]
    public async Task A_salary_adjustment_sets_the_employee_salary_and_shows_in_the_employee_form()
    {
        await AddEmployeeAsync("SAL1", 20000m);
        var form = new SalaryAdjustmentFormPageViewModel();
        var formBase = (FormPageViewModel<NomEmpsueldo, NomEmpSueldoViewModel>)form;
        await form.OpenAsync(true);
        form.Item!.EmpsNuevo = 22000m;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Debe seleccionar un empleado", formBase.Result!.Message);

        // The padded code must still find SAL1. The notified employee is checked next, and an
        // unknown code is refused with its own message.
        await form.SetEmployeeAsync(" SAL1 ");
        await form.SetNotificadoAsync("NOEXISTE");
        Assert.Equal("El empleado notificado no existe", formBase.Result!.Message);
        await form.SetNotificadoAsync("SAL1");
        // Both names are SAL1's, because the employee and the notified employee are the same here.
        // The current salary is taken from the stored 20000.
        Assert.Equal((20000m, "Ana SAL1", "Ana SAL1"), (form.Item.EmpsActual, form.EmpNom, form.Item.EmpsAutorizado));
        form.Item.EmpsNuevo = 0;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("El nuevo sueldo debe ser mayor a cero", formBase.Result!.Message);
        (form.Item.EmpsNuevo, form.Item.EmpsMotivo) = (22000m, "Promoción");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(formBase.Result!.Success, formBase.Result.Message);

        // Saving writes the new salary to the employee, so 20000 becomes 22000.
        Assert.Equal(22000m, await SalaryAsync("SAL1"));
        var employee = await OpenFormAsync("SAL1");
        var change = Assert.Single(employee.ListNomEmpSueldo);
        Assert.Equal((20000m, 22000m, "Promoción", DateOnly.FromDateTime(DateTime.Today)), (change.EmpsActual, change.EmpsNuevo, change.EmpsMotivo, change.EmpsFecha));
        await using var context = new JaltanixContext();
        // Updating the employee leaves an audit row with action Modified whose primary-key text
        // contains the code.
        Assert.True(await context.Auditoria.AnyAsync(a => a.Tabla == nameof(NomEmpleado) && a.TipoAccion == "Modified" && a.LlavePrimaria.Contains("SAL1")));
    }

    [Fact]
    public async Task A_group_scale_adjustment_raises_by_percent_the_salaries_of_the_department_within_the_scale()
    {
        // Adjusted raises an amount by a percent: 10000 × (1 + 12.345 / 100) = 11234.5.
        Assert.Equal(11234.50m, GroupScaleSalaryAdjustmentFormPageViewModel.Adjusted(10000m, 12.345m));
        await using (var context = new JaltanixContext())
        {
            context.NomDepartamentos.AddRange(new NomDepartamento { CiaCodigo = "0001", DepCodigo = "GSD1", DepNombre = "Ventas", DepStatus = 'A' },
                new NomDepartamento { CiaCodigo = "0001", DepCodigo = "GSD2", DepNombre = "Compras", DepStatus = 'A' });
            await context.SaveChangesAsync();
        }
        await AddEmployeeAsync("GS1", 10000m, "GSD1");
        await AddEmployeeAsync("GS2", 20000m, "GSD1");
        // GS3 has GS1's salary but sits in another department, so it shows that the adjustment
        // stays within the selected department.
        await AddEmployeeAsync("GS3", 10000m, "GSD2");

        var form = new GroupScaleSalaryAdjustmentFormPageViewModel();
        var formBase = (FormPageViewModel<NomEmpsueldo, NomEmpSueldoViewModel>)form;
        await form.OpenAsync(true);
        await form.LoadDepartamentosAsync();
        form.SelectedDepartamento = form.Departamentos.Single(d => d.DepCodigo == "GSD1");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // With no percent set, the save is refused.
        Assert.Equal("El porcentaje del ajuste debe ser mayor a cero", formBase.Result!.Message);

        (form.Porcentaje, form.Item!.EmpsMotivo) = (10m, "Escala 2026");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(formBase.Result!.Success, formBase.Result.Message);
        // Ten percent applies to GSD1 only: 10000 becomes 11000 and 20000 becomes 22000, while GS3
        // in GSD2 keeps 10000.
        Assert.Equal((11000m, 22000m, 10000m), (await SalaryAsync("GS1"), await SalaryAsync("GS2"), await SalaryAsync("GS3")));
        await using (var context = new JaltanixContext())
        {
            var rows = await context.NomEmpsueldos.Where(s => s.EmpCod!.StartsWith("GS")).OrderBy(s => s.EmpCod).ToListAsync();
            // One salary-change row is written per adjusted employee and none for GS3.
            Assert.Equal([("GS1", 10000m, 11000m), ("GS2", 20000m, 22000m)], rows.Select(s => (s.EmpCod!, s.EmpsActual, s.EmpsNuevo)));
            Assert.All(rows, s => Assert.Equal("Escala 2026", s.EmpsMotivo));
        }

        // With an upper bound of 15000, only GS1 at 11000 falls in the scale. Its row previews
        // 11000 raised 10% to 12100, while GS2 at 22000 is left out.
        form.Hasta = 15000m;
        await form.CalculateAsync();
        Assert.Equal(new SalaryScaleRow("GS1", "Ana GS1", 11000m, 12100m), Assert.Single(form.Rows));
        // A lower bound of 50000 exceeds every salary in GSD1, so no employee qualifies and the
        // save is refused.
        form.Desde = 50000m;
        form.Hasta = 0;
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Ningún empleado está en el grupo y la escala indicados", formBase.Result!.Message);
    }

    [Fact]
    public async Task The_menu_routes_of_the_employee_list_and_the_salary_adjustments_reach_compiled_pages()
    {
        var modules = await new UsuarioModulosService().GetModulosWithInclude(SharedData.UsuaItem, "0001");
        var routes = modules.SelectMany(m => m.Pantallas).Select(p => p.Ruta).ToList();
        // WPF stores compiled XAML pages as BAML entries in the assembly's g.resources, keyed by
        // lower-case relative path.
        using var reader = new ResourceReader(typeof(ScreenPermissions).Assembly.GetManifestResourceStream("JaltaNix.UI.WPF.g.resources")!);
        var pages = reader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToList();
        foreach (var route in new[] { "/Pages/Rrhh/Employee/EmployeeViewPage.xaml", "/Pages/Rrhh/SalaryAdjustment/SalaryAdjustmentFormPage.xaml", "/Pages/Rrhh/GroupScaleSalaryAdjustment/GroupScaleSalaryAdjustmentFormPage.xaml" })
        {
            Assert.Contains(route, routes);
            // For example, /Pages/Rrhh/Employee/EmployeeViewPage.xaml becomes
            // pages/rrhh/employee/employeeviewpage.baml.
            Assert.Contains(route.TrimStart('/').Replace(".xaml", ".baml").ToLowerInvariant(), pages);
        }
    }
}
