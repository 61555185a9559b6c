/*
 * Exercises HR and configuration catalog view models the way their pages drive them, on a fresh
 * database copy with the session set to user 1 in company 0001. Four generic helpers carry most
 * tests. SaveNewAsync opens a blank form as new and saves it. EditAsync opens an existing item,
 * switches to edit mode and saves. ListAsync runs the list's load command, and DeleteFromListAsync
 * selects one listed row, deletes it and returns the message. Rows that catalogs depend on, such
 * as employees, cost centers and trainings, are inserted straight through a context so the delete
 * rules can be checked against them.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Config;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// HR catalogs through the view models their pages drive: a form opened as the list
/// hands it over and saved with the ribbon, the list loaded, an edit, and the delete rules.
/// </summary>
[Collection("database"), FreshDatabase]
public class HrCatalogTests
{
    /// <summary>
    /// Message shared by every refused delete of a record that other rows still reference.
    /// </summary>
    private const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";

    /// <summary>
    /// SharedData is static, so the session user, id and company are reset before each test.
    /// </summary>
    public HrCatalogTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public async Task Branches_are_saved_under_a_cost_center_listed_and_edited()
    {
        await using (var context = new JaltanixContext())
        {
            // The cost center is inserted directly so that the branch form has an existing Numecen
            // to point at.
            context.Cntrecens.Add(new Cntrecen { CiaCodigo = "0001", Numecen = "CCB", Desccen = "Ventas", Encacen = "Ana", Estacen = 'A' });
            await context.SaveChangesAsync();
        }
        // The tuple assignment fills every branch field in one statement, giving empty strings
        // where no text is needed.
        var saved = await SaveNewAsync(new BranchFormPageViewModel(), b => (b.Numecen, b.CodigoSucursal, b.Dessuc, b.Encasuc, b.Estasuc, b.SucursalLogo,
            b.SucursalDireccion, b.SucursalSlogan, b.SucursalTelefonos, b.SucursalAmbiental) = ("CCB", "S1", "Santiago", "Luis", 'A', "", "Calle 1", "", "809", ""));
        Assert.True(saved.Success, saved.Message);

        var branch = Assert.Single(await ListAsync(new BranchViewPageViewModel()), b => b.CodigoSucursal == "S1");
        // The saved branch carries the session company, although the form never set one.
        Assert.Equal("0001", branch.CiaCodigo);
        Assert.True((await EditAsync(new BranchFormPageViewModel(), branch, b => b.Dessuc = "Santiago centro")).Success);
        // Listing again reads the edited description back from the database.
        Assert.Equal("Santiago centro", Assert.Single(await ListAsync(new BranchViewPageViewModel()), b => b.CodigoSucursal == "S1").Dessuc);

        // The cost center the branch hangs from stays.
        Assert.Equal(InUse, await DeleteFromListAsync(new CostCenterViewPageViewModel(), c => c.Numecen == "CCB"));
    }

    [Fact]
    public async Task Cost_centers_are_saved_found_by_number_edited_and_deleted_when_unused()
    {
        // The form is opened with a blank Centro, and its fields are then filled through Item.
        var form = new CenterCostFormPageViewModel { Centro = new CntrecenViewModel() };
        await form.OpenAsync(true);
        (form.Item!.Numecen, form.Item.Desccen, form.Item.Encacen, form.Item.Estacen) = ("CC1", "Administración", "Rosa", 'A');
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.Result!.Success, form.Result.Message);
        Assert.Contains(await ListAsync(new CostCenterViewPageViewModel()), c => c.Numecen == "CC1");

        // The page's "Número" link: the lookup, then the chosen number is loaded.
        var edit = new CenterCostFormPageViewModel();
        Assert.Contains(await edit.GetLookupAsync(), c => c.Numecen == "CC1");
        // After loading, Centro holds CC1 with its saved description.
        await edit.LoadRecordAsync("CC1");
        Assert.Equal("Administración", edit.Centro!.Desccen);
        // The loaded record is read-only until the edit command runs.
        edit.RibbonEditCommand.Execute(null);
        edit.Centro.Desccen = "Administración general";
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(edit.Result!.Success);

        // Nothing references CC1, so the delete goes through.
        Assert.Equal("Se ha eliminado con exito el registro", await DeleteFromListAsync(new CostCenterViewPageViewModel(), c => c.Numecen == "CC1"));
    }

    [Fact]
    public async Task AFPs_are_saved_trimmed_listed_edited_and_a_second_one_with_the_name_is_refused()
    {
        // Surrounding spaces are trimmed on save, and the exact-name match below relies on that.
        Assert.True((await SaveNewAsync(new AFPFormPageViewModel(), a => a.AdmFondoNombre = " AFP Reservas ")).Success);
        var afp = Assert.Single(await ListAsync(new AFPViewPageViewModel()), a => a.AdmFondoNombre == "AFP Reservas");

        Assert.True((await EditAsync(new AFPFormPageViewModel(), afp, a => a.AdmFondoNombre = "AFP Popular")).Success);
        // Renaming the first AFP takes this name, so a new AFP with the same name is refused with
        // this message.
        Assert.Equal("Ya existe un AdmFondo con este nombre", (await SaveNewAsync(new AFPFormPageViewModel(), a => a.AdmFondoNombre = "AFP Popular")).Message);
        // Still only one AFP of that name, so the refused save wrote nothing.
        Assert.Single(await ListAsync(new AFPViewPageViewModel()), a => a.AdmFondoNombre == "AFP Popular");
    }

    [Fact]
    public async Task ARS_are_saved_listed_renamed_only_to_a_free_name_and_deleted_from_the_form()
    {
        Assert.True((await SaveNewAsync(new ARSFormPageViewModel(), a => a.AdmRiesgoNombre = "ARS Humano")).Success);
        Assert.True((await SaveNewAsync(new ARSFormPageViewModel(), a => a.AdmRiesgoNombre = "ARS Senasa")).Success);
        var ars = Assert.Single(await ListAsync(new ARSViewPageViewModel()), a => a.AdmRiesgoNombre == "ARS Senasa");

        var form = new ARSFormPageViewModel();
        // Renaming one ARS to the other's name is refused. The form stays on the record, so the
        // delete below acts on the second ARS.
        Assert.Equal("Ya existe un AdmRiesgo con este nombre", (await EditAsync(form, ars, a => a.AdmRiesgoNombre = "ARS Humano")).Message);
        bool closed = false;
        // The Deleted event firing is taken as the sign that the delete from the form succeeded.
        form.Deleted += (_, _) => closed = true;
        await form.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.True(closed);
        Assert.DoesNotContain(await ListAsync(new ARSViewPageViewModel()), a => a.AdmRiesgoId == ars.AdmRiesgoId);
    }

    [Fact]
    public async Task Positions_belong_to_the_session_company_and_one_an_employee_holds_is_not_deleted()
    {
        await using (var context = new JaltanixContext())
        {
            // A position of company 0002 is inserted directly to check that the list filters by
            // the session company.
            context.NomCargos.Add(new NomCargo { CiaCodigo = "0002", CargoNombre = "Cajero de otra empresa" });
            await context.SaveChangesAsync();
        }
        var form = new ChargeFormPageViewModel();
        Assert.True((await SaveNewAsync(form, c => c.CargoNombre = "Cajero")).Success);
        // The form stamps the session company on the new position.
        Assert.Equal("0001", form.Item!.CiaCodigo);
        var charges = await ListAsync(new ChargeViewPageViewModel());
        Assert.Contains(charges, c => c.CargoDesc == "Cajero");
        Assert.DoesNotContain(charges, c => c.CiaCodigo != "0001");

        // An employee holding the position makes its delete refused.
        await AddEmployeeAsync("HC1", e => e.CargoId = form.Item.CargoId);
        Assert.Equal(InUse, await DeleteFromListAsync(new ChargeViewPageViewModel(), c => c.CargoId == form.Item.CargoId));
    }

    [Fact]
    public async Task Departments_are_found_by_code_get_accounts_keep_codes_unique_and_stay_while_used()
    {
        Assert.True((await SaveNewAsync(new DepartmentsFormPageViewModel(), d => (d.DepCodigo, d.DepNombre, d.DepStatus) = ("D1", "Contabilidad", 'A'))).Success);
        Assert.Contains(await ListAsync(new DepartmentsViewPageViewModel()), d => d.DepCodigo == "D1");

        // The "Código" link loads the department chosen in the lookup; an account link fills its field.
        var form = new DepartmentsFormPageViewModel();
        Assert.Contains(await form.GetLookupAsync(), d => d.DepCodigo == "D1");
        await form.LoadRecordAsync("D1");
        // The record opens read-only, so the edit command runs before the account is set.
        form.RibbonEditCommand.Execute(null);
        // SetAccount takes the property name, here DepCtasue, and the account number to store in
        // it.
        form.SetAccount(nameof(NomDepartamentoViewModel.DepCtasue), "1-01");
        await form.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(form.Result!.Success);
        // A new context reads the stored value rather than the form's copy.
        Assert.Equal("1-01", (await new JaltanixContext().NomDepartamentos.SingleAsync(d => d.DepCodigo == "D1")).DepCtasue);

        // A second department with code D1 is refused with this message.
        Assert.Equal("Ya existe un departamento con este código",
            (await SaveNewAsync(new DepartmentsFormPageViewModel(), d => (d.DepCodigo, d.DepNombre, d.DepStatus) = ("D1", "Otro", 'A'))).Message);
        // Once an employee has D1, deleting it from the list is refused.
        await AddEmployeeAsync("HC2", e => e.DepCodigo = "D1");
        Assert.Equal(InUse, await DeleteFromListAsync(new DepartmentsViewPageViewModel(), d => d.DepCodigo == "D1"));
    }

    [Fact]
    public async Task Nationalities_are_saved_listed_edited_and_stay_while_an_employee_has_them()
    {
        Assert.True((await SaveNewAsync(new NationalityFormPageViewModel(), n => n.NacNombre = "Haitiana")).Success);
        var nationality = Assert.Single(await ListAsync(new NationalityViewPageViewModel()), n => n.NacNombre == "Haitiana");
        // Changing only the no-withholding flag still saves.
        Assert.True((await EditAsync(new NationalityFormPageViewModel(), nationality, n => n.NacNoaplicaretenciones = true)).Success);

        // The employee points at the nationality's id, which blocks its delete.
        await AddEmployeeAsync("HC3", e => e.NacionalidadId = nationality.NacionalidadId);
        Assert.Equal(InUse, await DeleteFromListAsync(new NationalityViewPageViewModel(), n => n.NacionalidadId == nationality.NacionalidadId));
    }

    [Fact]
    public async Task School_levels_an_employee_has_stay_and_unused_ones_are_deleted_from_the_form()
    {
        Assert.True((await SaveNewAsync(new SchoolLevelFormPageViewModel(), n => n.NivelNombre = "Técnico")).Success);
        Assert.True((await SaveNewAsync(new SchoolLevelFormPageViewModel(), n => n.NivelNombre = "Maestría")).Success);
        var levels = await ListAsync(new SchoolLevelViewPageViewModel());
        var used = Assert.Single(levels, n => n.NivelNombre == "Técnico");
        await AddEmployeeAsync("HC4", e => e.NivelId = used.NivelId);

        // The form is opened on the existing level rather than as new, so its delete command
        // targets that record.
        var form = new SchoolLevelFormPageViewModel { Item = used };
        await form.OpenAsync(false);
        await form.RibbonDeleteCommand.ExecuteAsync(null);
        // The delete is refused because HC4 holds this level. The unused level is then deleted
        // from the list.
        Assert.Equal(InUse, form.Result!.Message);
        Assert.Equal("Se ha eliminado con exito el registro", await DeleteFromListAsync(new SchoolLevelViewPageViewModel(), n => n.NivelNombre == "Maestría"));
    }

    [Fact]
    public async Task Training_institutions_are_saved_with_a_name_listed_edited_and_stay_while_a_training_uses_them()
    {
        // A blank institution name is refused before anything is written.
        Assert.Equal("El nombre de la institución es obligatorio", (await SaveNewAsync(new InstitutionFormPageViewModel(), c => c.Nombre = "")).Message);
        Assert.True((await SaveNewAsync(new InstitutionFormPageViewModel(), c => c.Nombre = "INTEC")).Success);
        var institution = Assert.Single(await ListAsync(new InstitutionViewPageViewModel()), c => c.Nombre == "INTEC");

        // TypeLinks opens the form with only the id.
        Assert.True((await EditAsync(new InstitutionFormPageViewModel(), new CentroViewModel { Id = institution.Id }, c => c.Nombre = "INTEC Santiago")).Success);

        await using (var context = new JaltanixContext())
        {
            var day = new DateOnly(2026, 5, 4);
            // A training pointing at the institution through IdCentro is enough to block the
            // delete.
            context.Capacitaciones.Add(new Capacitacione { CiaCodigo = "0001", IdCentro = institution.Id, Fecha = day, FechaInicio = day, FechaFinal = day, Horas = 8 });
            await context.SaveChangesAsync();
        }
        Assert.Equal(InUse, await DeleteFromListAsync(new InstitutionViewPageViewModel(), c => c.Id == institution.Id));
    }

    [Fact]
    public async Task Blood_types_are_saved_shown_by_description_and_stay_while_an_employee_has_them()
    {
        Assert.True((await SaveNewAsync(new BloodTypeFormPageViewModel(), b => b.SanNombre = "AB-")).Success);
        // The list shows SanNombre under Desc, so the saved name is found there.
        var blood = Assert.Single(await ListAsync(new BloodTypeViewPageViewModel()), b => b.Desc == "AB-");

        await AddEmployeeAsync("HC5", e => e.IdSangre = blood.IdSangre);
        // The employee's IdSangre blocks the delete.
        Assert.Equal(InUse, await DeleteFromListAsync(new BloodTypeViewPageViewModel(), b => b.IdSangre == blood.IdSangre));
    }

    [Fact]
    public async Task An_empty_required_name_is_refused_with_its_field_marked()
    {
        var form = new NationalityFormPageViewModel();
        // A name made of only a space counts as empty.
        Assert.Equal("El nombre de la nacionalidad es obligatorio", (await SaveNewAsync(form, n => n.NacNombre = " ")).Message);
        // Field errors are keyed by model type and property name, as in
        // NomNacionalidadeViewModel.NacNombre.
        Assert.True(form.FieldErrors.ContainsKey("NomNacionalidadeViewModel.NacNombre"));
        // A refused save leaves the form in new mode.
        Assert.True(form.IsNew);
        Assert.Equal("El nombre de la AFP es obligatorio", (await SaveNewAsync(new AFPFormPageViewModel(), a => a.AdmFondoNombre = "")).Message);
    }

    [Fact]
    public async Task The_menu_opens_the_ARL_institution_and_cost_center_lists()
    {
        // Routes of every screen the session user may open in company 0001.
        var modules = await new UsuarioModulosService().GetModulosWithInclude(SharedData.UsuaItem, "0001");
        var routes = modules.SelectMany(m => m.Pantallas).Select(p => p.Ruta).ToList();
        Assert.Contains("/Pages/Rrhh/ARL/ARLViewPage.xaml", routes);
        Assert.Contains("/Pages/Rrhh/Institution/InstitutionViewPage.xaml", routes);
        Assert.Contains("/Pages/Config/CostCenter/CostCenterViewPage.xaml", routes);
    }

    private static async Task<Result> SaveNewAsync<TEntity, TModel>(FormPageViewModel<TEntity, TModel> form, Action<TModel> fill)
        where TEntity : class where TModel : class
    {
        // Activator needs a public parameterless constructor on TModel. A blank item is set before
        // the form is opened as new.
        form.Item = Activator.CreateInstance<TModel>();
        await form.OpenAsync(true);
        // Fields are filled only after opening, as a user would type into the open form.
        fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // Result holds the outcome of the save, whether it was accepted or refused with a message.
        return form.Result!;
    }

    private static async Task<Result> EditAsync<TEntity, TModel>(FormPageViewModel<TEntity, TModel> form, TModel item, Action<TModel> change)
        where TEntity : class where TModel : class
    {
        form.Item = item;
        // OpenAsync(false) opens the given item as existing, and the edit command then unlocks it
        // before the change.
        await form.OpenAsync(false);
        form.RibbonEditCommand.Execute(null);
        change(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        return form.Result!;
    }

    private static async Task<List<TModel>> ListAsync<TEntity, TModel>(ListPageViewModel<TEntity, TModel> list)
        where TEntity : class where TModel : class
    {
        await list.LoadCommand.ExecuteAsync(null);
        return list.Items;
    }

    private static async Task<string?> DeleteFromListAsync<TEntity, TModel>(ListPageViewModel<TEntity, TModel> list, Func<TModel, bool> which)
        where TEntity : class where TModel : class
    {
        // Single throws unless exactly one loaded row matches, so the helper deletes only when the
        // choice is unambiguous.
        list.SelectedItem = (await ListAsync(list)).Single(which);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        // The list's Result carries the delete message, either success or InUse.
        return list.Result!.Message;
    }

    private static async Task AddEmployeeAsync(string code, Action<NomEmpleado> set)
    {
        await using var context = new JaltanixContext();
        // A minimal employee of company 0001. The caller's setter adds the reference under test
        // before saving.
        var employee = new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = "Peña", EmpImagen = [] };
        set(employee);
        context.NomEmpleados.Add(employee);
        await context.SaveChangesAsync();
    }
}
