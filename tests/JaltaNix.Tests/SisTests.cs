/*
 * Exercises the system administration view models the way their pages drive them. Generic helpers
 * run any FormPageViewModel (set Item, OpenAsync, optional Edit, fill, save) and any
 * ListPageViewModel (load, select, delete), then return the Result message. Each test compares
 * that message with the exact user-facing text. User maintenance is reached through the messenger:
 * the list page sends an OpenWindowMessage, OpenUser captures its data and builds the window view
 * model by hand. Some tests switch SharedData.UsuaItem to act as another user.
 */
using CommunityToolkit.Mvvm.Messaging;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis.User;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>System administration: users and their permissions, the menu's rows, places, one's own password.</summary>
[Collection("database"), FreshDatabase]
public class SisTests
{
    /// <summary>
    /// The message a list page returns when a row cannot be deleted because other rows depend on
    /// it. The tests expect it for a module used by screens, a sub-module with a screen, and each
    /// parent in the country, province and city chain.
    /// </summary>
    private const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";

    /// <summary>
    /// xUnit builds a new instance for every test, so this resets the session to user 1 of company
    /// 0001 before each one. That undoes any earlier change to SharedData.UsuaItem.
    /// </summary>
    public SisTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>As a form page does: Item from the list, OpenAsync, (Edit,) the fields, the ribbon's save.</summary>
    private static async Task<string> Save<TE, TM>(FormPageViewModel<TE, TM> form, TM item, Action<TM> fill, bool isNew = true)
        where TE : class where TM : class
    {
        form.Item = item;
        await form.OpenAsync(isNew);
        // Only an existing record goes through the ribbon's Edit command before its fields change;
        // a new one skips it.
        if (!isNew) form.RibbonEditCommand.Execute(null);
        // fill receives form.Item after OpenAsync, not the item passed in, so it edits whatever
        // object the form holds.
        fill(form.Item!);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // The message comes back whether the save succeeded or failed validation; callers tell the
        // two apart only by its text.
        return form.Result!.Message;
    }

    private static async Task<List<TM>> Load<TE, TM>(ListPageViewModel<TE, TM> list) where TE : class where TM : class
    {
        // Awaits the load so that Items holds the fetched rows when it is returned.
        await list.LoadCommand.ExecuteAsync(null);
        return list.Items;
    }

    /// <summary>As the list's ribbon Delete on the selected row.</summary>
    private static async Task<string> Delete<TE, TM>(ListPageViewModel<TE, TM> list, Func<TM, bool> row) where TE : class where TM : class
    {
        // Loads first so the selected row is one of the list's own instances. Single throws if the
        // predicate matches no row or several.
        list.SelectedItem = (await Load(list)).Single(row);
        await list.RibbonDeleteCommand.ExecuteAsync(null);
        return list.Result!.Message;
    }

    private static async Task<UserMaintenanceWindowViewModel> OpenUser(UserListPageViewModel list, Action open)
    {
        // OpenUser takes an action that makes the list page send its open-window message, captures
        // the SisUsuarioViewModel that message carries, and builds the maintenance window from it.
        SisUsuarioViewModel? data = null;
        // A fresh recipient object lets the handler be removed right after, so repeated calls do
        // not leave handlers registered on the default messenger.
        var recipient = new object();
        WeakReferenceMessenger.Default.Register<OpenWindowMessage<SisUsuarioViewModel>>(recipient, (_, m) => data = m.Data);
        // The handler assigns data while open() runs. If no message is sent, data stays null and
        // the window receives null.
        open();
        WeakReferenceMessenger.Default.UnregisterAll(recipient);
        // IsEnabled copies the list's IsNew. A window opened for an existing user therefore starts
        // with it false, as the edit path asserts.
        var window = new UserMaintenanceWindowViewModel { Usuario = data!, IsEnabled = list.IsNew };
        // Runs the window's ChangeUserTypeCommand before the test works with the window.
        await window.ChangeUserTypeCommand.ExecuteAsync(null);
        return window;
    }

    [Fact]
    public async Task Users_are_added_with_a_password_login_reads_listed_edited_and_not_doubled()
    {
        var list = new UserListPageViewModel();
        // Awaits the refresh through ExecutionTask instead of executing the command again. The
        // null-forgiving operator assumes a run was already started when the list was constructed.
        await list.RibbonRefreshCommand.ExecutionTask!;
        var window = await OpenUser(list, () => list.RibbonNewCommand.Execute(null));
        (window.Usuario.UsuaLogin, window.Usuario.UsuaNombre) = ("jperez", "Juan Pérez");
        await window.RibbonSaveCommand.ExecuteAsync(null);
        // The first save is refused because no password was given. EncryptPassword supplies one
        // before the second save.
        Assert.Equal("La contraseña es obligatoria", window.Result!.Message);
        window.EncryptPassword("clave1");
        await window.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(window.Result!.Success, window.Result.Message);

        await list.RibbonRefreshCommand.ExecuteAsync(null);
        list.SelectedUsuario = list.Usuarios.Single(u => u.UsuaLogin == "jperez");
        // Selecting a user turns VerBool on.
        Assert.True(list.VerBool);
        var edit = await OpenUser(list, () => list.SelectUsuarioCommand.Execute(null));
        // The user was opened from the selection rather than through New, so the list's IsNew is
        // false and so is the window's IsEnabled.
        Assert.False(edit.IsEnabled);
        edit.Usuario.UsuaNombre = "Juan Pérez Mota";
        await edit.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(edit.Result!.Success, edit.Result.Message);

        await using (var context = new JaltanixContext())
        {
            var user = await context.SisUsuarios.SingleAsync(u => u.UsuaLogin == "jperez");
            // The password typed as "clave1" decrypts back as "CLAVE1", so it is stored
            // upper-cased. Saving the new user also linked it to company 0001 in SisMovCia.
            Assert.Equal(("Juan Pérez Mota", "CLAVE1"), (user.UsuaNombre, new CryptoEngineUtil().Domit_Encrypt_Decrypt(user.UsuaClave!)));
            Assert.True(await context.SisMovCia.AnyAsync(m => m.UsuaItem == user.UsuaItem && m.CiaCodigo == "0001"));
        }

        var twin = await OpenUser(list, () => list.RibbonNewCommand.Execute(null));
        (twin.Usuario.UsuaLogin, twin.Usuario.UsuaNombre) = ("JPEREZ", "Otro");
        twin.EncryptPassword("x");
        await twin.RibbonSaveCommand.ExecuteAsync(null);
        // Logins are compared without regard to letter case: "JPEREZ" is refused because "jperez"
        // exists.
        Assert.Equal("Ya existe un usuario con este login", twin.Result!.Message);
    }

    [Fact]
    public async Task A_users_permissions_per_screen_are_granted_and_rule_what_he_sees()
    {
        var list = new UserListPageViewModel();
        await list.RibbonRefreshCommand.ExecutionTask!;
        var window = await OpenUser(list, () => list.RibbonNewCommand.Execute(null));
        (window.Usuario.UsuaLogin, window.Usuario.UsuaNombre) = ("mgomez", "María Gómez");
        window.EncryptPassword("m1");
        // Permissions are edited inside the module tree. The Country screen under Configuración
        // holds a single permission row for the new user, and its flags are set before the save.
        window.SelectedModulos = window.Modulos.Single(m => m.Nombre == "Configuración");
        var country = window.SelectedModulos.Pantallas!.Single(p => p.Ruta == "/Pages/Sis/Country/CountryViewPage.xaml").PermisosUsuarios!.Single();
        (country.Visualizar, country.Editar) = (true, true);
        await window.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(window.Result!.Success, window.Result.Message);

        // Reloading shows exactly one visible flag across all modules and screens, so only the
        // Country row was saved as visible.
        await window.LoadDataCommand.ExecuteAsync(null);
        var flags = window.Modulos.SelectMany(m => m.Pantallas!).SelectMany(p => p.PermisosUsuarios!).ToList();
        Assert.Equal(1, flags.Count(p => p.Visualizar == true));

        // Switching the session to the new user makes ScreenPermissions answer for him. The
        // Country route, without its leading slash, is the only visible one.
        SharedData.UsuaItem = window.Usuario.UsuaItem;
        Assert.Equal(["Pages/Sis/Country/CountryViewPage.xaml"], await ScreenPermissions.VisibleRoutesAsync());
        var permissions = new UserPermissionsScreenFormPageViewModel();
        // The permissions screen's modules include the new user's row with the edit right that was
        // saved.
        await permissions.LoadPermision();
        Assert.Contains(permissions.ListModulo.SelectMany(m => m.Pantallas!).SelectMany(p => p.PermisosUsuarios!),
            p => p.IdUsuario == window.Usuario.UsuaItem && p.Editar == true);
    }

    [Fact]
    public async Task Modules_are_added_listed_edited_and_kept_while_screens_use_them()
    {
        var form = new ModulesFormPageViewModel();
        // A code without a name is refused by the validation that runs on save.
        Assert.Equal("El nombre del módulo es obligatorio", await Save(form, new ModuloViewModel(), m => m.Codigo = "0009"));
        Assert.Equal("Registro añadido con éxito", await Save(form, new ModuloViewModel(), m => (m.Codigo, m.Nombre) = ("0009", "Inventario")));
        var module = Assert.Single(await Load(new ModulesViewPageViewModel()), m => m.Codigo == "0009");
        Assert.Equal("Registro actualizado con éxito", await Save(new ModulesFormPageViewModel(), module, m => m.Nombre = "Almacén", isNew: false));
        // Code 0001 already exists among the seeded modules, so a second module with it is
        // refused.
        Assert.Equal("Ya existe un módulo con este código", await Save(new ModulesFormPageViewModel(), new ModuloViewModel(), m => (m.Codigo, m.Nombre) = ("0001", "Otro")));

        // The seeded module 0004 has dependent rows and is kept, while the new module 0009 has
        // none and is deleted.
        Assert.Equal(InUse, await Delete(new ModulesViewPageViewModel(), m => m.Codigo == "0004"));
        Assert.Equal("Se ha eliminado con exito el registro", await Delete(new ModulesViewPageViewModel(), m => m.Codigo == "0009"));
    }

    [Fact]
    public async Task Sub_modules_and_screens_with_their_routes_are_saved_listed_and_checked()
    {
        Assert.Equal("Registro añadido con éxito", await Save(new SubModulesFormPageViewModel(), new SubModuloViewModel(), s => s.Nombre = "Catálogos"));
        var sub = Assert.Single(await Load(new SubModulesViewPageViewModel()), s => s.Nombre == "Catálogos");
        // Sub-module names must be unique: a second "Catálogos" is refused.
        Assert.Equal("Ya existe un sub módulo con este nombre", await Save(new SubModulesFormPageViewModel(), new SubModuloViewModel(), s => s.Nombre = "Catálogos"));

        var screen = new ScreensFormPageViewModel();
        // Loads the form's module and sub-module lists, as the page does, so the test can take
        // their ids.
        await screen.LoadModulosAsync();
        await screen.LoadSubModulosAsync();
        int config = screen.Modulos.Single(m => m.Nombre == "Configuración").Id;
        // Without a chosen module the screen is refused.
        Assert.Equal("Debe seleccionar el módulo", await Save(screen, new PantallaViewModel(), p => p.Nombre = "Vista de usuarios"));
        Assert.Equal("Registro añadido con éxito", await Save(screen, new PantallaViewModel(), p =>
            (p.Nombre, p.IdModulo, p.IdSubModulo, p.Ruta) = ("Vista de usuarios", config, screen.SubModulos.Single(s => s.Nombre == "Catálogos").Id, "/Pages/Sis/User/UserViewPage.xaml")));
        // Screen names must be unique within a module, so a second "Usuarios" under Configuración
        // is refused.
        Assert.Equal("Ya existe un Pantalla con este Nombre, en este modulo", await Save(new ScreensFormPageViewModel(), new PantallaViewModel(), p => (p.Nombre, p.IdModulo) = ("Usuarios", config)));
        // The saved route keeps its leading slash and points at the new sub-module.
        Assert.Contains(await Load(new ScreensViewPageViewModel()), p => p.Ruta == "/Pages/Sis/User/UserViewPage.xaml" && p.IdSubModulo == sub.Id);

        // The sub-module now has a screen, so its delete is refused.
        Assert.Equal(InUse, await Delete(new SubModulesViewPageViewModel(), s => s.Id == sub.Id));
    }

    [Fact]
    public async Task Countries_are_added_listed_edited_and_not_doubled()
    {
        // fill changes nothing, so the empty name is refused.
        Assert.Equal("El nombre del país es obligatorio", await Save(new CountryFormPageViewModel(), new sisPaiseViewModel(), _ => { }));
        Assert.Equal("Registro añadido con éxito", await Save(new CountryFormPageViewModel(), new sisPaiseViewModel(), c => c.PaisNombre = "Haití"));
        var country = Assert.Single(await Load(new CountryViewPageViewModel()), c => c.PaisNombre == "Haití");
        Assert.Equal("Registro actualizado con éxito", await Save(new CountryFormPageViewModel(), country, c => c.PaisNombre = "Haiti", isNew: false));
        // After the rename, "Haiti" is taken, so a new country with that name is refused.
        Assert.Equal("Ya existe un país con este nombre", await Save(new CountryFormPageViewModel(), new sisPaiseViewModel(), c => c.PaisNombre = "Haiti"));
    }

    /// <summary>Country → province → city → sector, each through its form, picked from the parent list the form loads.</summary>
    [Fact]
    public async Task Provinces_cities_and_sectors_hang_from_their_parent_which_is_not_deleted_while_they_exist()
    {
        // The result is not checked; this country only serves as the parent for the chain below.
        await Save(new CountryFormPageViewModel(), new sisPaiseViewModel(), c => c.PaisNombre = "República Dominicana");
        var province = new ProvinceFormPageViewModel();
        await province.LoadPaisesAsync();
        // A province is refused until IdPais is set. The next save takes the id from Paises, which
        // LoadPaisesAsync filled.
        Assert.Equal("Debe seleccionar el país", await Save(province, new SisProvinciumViewModel(), p => p.ProvNombre = "Santiago"));
        Assert.Equal("Registro añadido con éxito", await Save(province, new SisProvinciumViewModel(), p =>
            (p.ProvNombre, p.IdPais) = ("Santiago", province.Paises.Single(c => c.PaisNombre == "República Dominicana").IdPais)));
        Assert.Single(await Load(new ProvinceViewPageViewModel()), p => p.ProvNombre == "Santiago");

        var city = new CityFormPageViewModel();
        await city.LoadProvinciasAsync();
        var santiago = city.Provincias.Single(p => p.ProvNombre == "Santiago");
        Assert.Equal("Registro añadido con éxito", await Save(city, new SisCiudadeViewModel(), c => (c.CiuNombre, c.IdProvincia) = ("Santiago de los Caballeros", santiago.IdProvincia)));
        // City names must be unique within a province; a fresh form gets the same refusal.
        Assert.Equal("Ya existe una ciudad con este nombre en esta provincia", await Save(new CityFormPageViewModel(), new SisCiudadeViewModel(), c => (c.CiuNombre, c.IdProvincia) = ("Santiago de los Caballeros", santiago.IdProvincia)));
        // A city's list row carries its province's country id.
        Assert.Equal(santiago.IdPais, (await Load(new CityViewPageViewModel())).Single(c => c.IdProvincia == santiago.IdProvincia).IdPais);

        var district = new DistrictFormPageViewModel();
        await district.LoadCiudadesAsync();
        int idCiudad = district.Ciudades.Single(c => c.CiuNombre == "Santiago de los Caballeros").IdCiudad;
        // A sector with a city but no name is refused.
        Assert.Equal("El nombre del sector es obligatorio", await Save(district, new SisSectorViewModel(), s => s.IdCiudad = idCiudad));
        Assert.Equal("Registro añadido con éxito", await Save(district, new SisSectorViewModel(), s => (s.SecNombre, s.IdCiudad) = ("Los Jardines", idCiudad)));
        Assert.Single(await Load(new DistrictViewPageViewModel()), s => s.SecNombre == "Los Jardines");

        // Each parent that still has a child is kept with the InUse message, and only the sector,
        // which has no children, is deleted.
        Assert.Equal(InUse, await Delete(new CountryViewPageViewModel(), c => c.PaisNombre == "República Dominicana"));
        Assert.Equal(InUse, await Delete(new ProvinceViewPageViewModel(), p => p.ProvNombre == "Santiago"));
        Assert.Equal(InUse, await Delete(new CityViewPageViewModel(), c => c.CiuNombre == "Santiago de los Caballeros"));
        Assert.Equal("Se ha eliminado con exito el registro", await Delete(new DistrictViewPageViewModel(), s => s.SecNombre == "Los Jardines"));
    }

    [Fact]
    public async Task Ones_own_password_changes_only_with_the_current_one_and_a_matching_confirmation()
    {
        await using (var context = new JaltanixContext())
        {
            context.SisUsuarios.Add(new SisUsuario { UsuaItem = 90, UsuaLogin = "CLAVE", UsuaNombre = "Clave", UsuaClave = new CryptoEngineUtil().Domit_Encrypt_Decrypt("VIEJA"), UsuaStatus = ' ', UsuaAutoriza = ' ' });
            await context.SaveChangesAsync();
        }
        // Acts as user 90, whose stored password is "VIEJA", so the form changes that user's
        // password.
        SharedData.UsuaItem = 90;
        var form = new PasswordFormPageViewModel();
        bool cleared = false;
        // PasswordsCleared fires only on a successful change; it is still false after the two
        // refusals.
        form.PasswordsCleared += (_, _) => cleared = true;
        await form.OpenAsync(true);

        async Task<string> Change(string actual, string nueva, string confirmacion)
        {
            (form.Actual, form.Nueva, form.Confirmacion) = (actual, nueva, confirmacion);
            await form.RibbonSaveCommand.ExecuteAsync(null);
            return form.Result!.Message;
        }
        // The current password is checked first. "vieja" matches the stored "VIEJA" in the later
        // calls, so letter case does not matter to this check.
        Assert.Equal("La contraseña actual no es correcta", await Change("otra", "nueva", "nueva"));
        Assert.Equal("La confirmación no coincide con la nueva contraseña", await Change("vieja", "nueva", "nuev"));
        Assert.False(cleared);
        Assert.Equal("Registro actualizado con éxito", await Change("vieja", "nueva", "nueva"));
        Assert.True(cleared);

        await using var check = new JaltanixContext();
        // Read back through a fresh context, the new password decrypts to "NUEVA", stored
        // upper-cased like the others.
        Assert.Equal("NUEVA", new CryptoEngineUtil().Domit_Encrypt_Decrypt((await check.SisUsuarios.SingleAsync(u => u.UsuaItem == 90)).UsuaClave!));
    }
}
