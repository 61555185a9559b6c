/*
 * Drives the start-up view models against the seeded database. LoginViewModel runs through its
 * login command, CompanyWindowViewModel loads the user's companies, and ScreenPermissions is
 * queried for routes before and after one permission row is switched off. SharedData is static and
 * carries the session between these view models. The company and menu tests therefore put user 1
 * into it through LoggedIn rather than logging in first.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Dps;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>Start of the program on the seeded database: login, company, menu and permissions.</summary>
[Collection("database"), FreshDatabase]
public class ShellTests
{
    /// <summary>
    /// Runs the login through LoginCommand, as the window would. It returns the view model so the
    /// caller can assert on IsAccessDenied.
    /// </summary>
    private static async Task<LoginViewModel> LogIn(string user, string password)
    {
        var login = new LoginViewModel { UserName = user, Password = password, HasConnections = true };
        await login.LoginCommand.ExecuteAsync(null);
        return login;
    }

    /// <summary>
    /// Puts the seeded user 1 into the static session without a login, so the company and menu
    /// lookups answer for that user.
    /// </summary>
    private static void LoggedIn() => (SharedData.UsuaItem, SharedData.id) = (1m, 1m);

    [Fact]
    public async Task Login_accepts_the_right_password_and_refuses_a_wrong_one_or_a_disabled_account()
    {
        await using (var context = new JaltanixContext())
        {
            // Account 7 has the disabled flag set, and its password is stored through
            // CryptoEngineUtil like the seeded accounts. Its refusal below therefore rests on the
            // flag, while the next assertion covers a known login with a wrong password.
            context.SisUsuarios.Add(new SisUsuario
            {
                UsuaItem = 7, UsuaLogin = "BAJA", UsuaNombre = "Usuario de baja", UsuaCuentaDeshabilitada = 1,
                UsuaClave = new CryptoEngineUtil().Domit_Encrypt_Decrypt("CLAVE"),
            });
            await context.SaveChangesAsync();
        }

        Assert.True((await LogIn("BAJA", "clave")).IsAccessDenied);
        Assert.True((await LogIn("admin", "otra")).IsAccessDenied);

        // A successful login fills the session with the seeded user's item, id and name.
        var ok = await LogIn("admin", "admin");
        Assert.False(ok.IsAccessDenied);
        Assert.Equal((1m, 1m, "ADMINISTRADOR"), (SharedData.UsuaItem, SharedData.id, SharedData.Nombre));
    }

    [Fact]
    public async Task The_only_company_of_the_user_is_chosen_and_fills_the_session()
    {
        LoggedIn();
        var company = new CompanyWindowViewModel();
        bool opened = false;
        company.initMainWindow += (_, _) => opened = true;

        // User 1 has exactly one company. LoadData picks it without asking, raises initMainWindow
        // and copies the company's code, name and RNC into the session.
        await company.LoadData();

        Assert.True(opened);
        Assert.Equal("0001", Assert.Single(company.ListCompania).CiaCodigo);
        Assert.Equal(("0001", "EMPRESA DEMO, SRL", "000000000"), (SharedData.CiaCodigo, SharedData.NombreCompany, SharedData.RNC));
    }

    [Fact]
    public async Task The_menu_shows_the_seeded_screens_and_hides_those_the_user_may_not_see()
    {
        LoggedIn();
        // MainWindow keeps the ListModuleMenu entries whose route is among the visible ones.
        Assert.Contains("Pages/Rrhh/AFP/AFPViewPage.xaml", await ScreenPermissions.VisibleRoutesAsync());

        await using (var context = new JaltanixContext())
        {
            // Routes are stored with a leading slash, while VisibleRoutesAsync and
            // EditableRoutesAsync return them without it.
            var screen = await context.Pantallas.SingleAsync(p => p.Ruta == "/Pages/Rrhh/AFP/AFPViewPage.xaml");
            var permission = await context.PermisosUsuarios.SingleAsync(p => p.IdPantalla == screen.Id && p.IdUsuario == 1);
            permission.Visualizar = false;
            permission.Editar = false;
            await context.SaveChangesAsync();
        }

        Assert.DoesNotContain("Pages/Rrhh/AFP/AFPViewPage.xaml", await ScreenPermissions.VisibleRoutesAsync());
        Assert.DoesNotContain("Pages/Rrhh/AFP/AFPViewPage.xaml", await ScreenPermissions.EditableRoutesAsync());
        // Only the AFP row was changed, so another screen keeps its edit right.
        Assert.Contains("Pages/Rrhh/Charges/ChargeViewPage.xaml", await ScreenPermissions.EditableRoutesAsync());
    }
}
