using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>Start of the program on the seeded database: login, company, menu and permissions.</summary>
[Collection("database"), FreshDatabase]
public class ShellTests
{
    /// <summary>
    /// AuthenticationService.Login shows a MessageBox on a database error, so on Linux (no WPF) the
    /// method cannot run; the session starts where a successful LoginViewModel.Login leaves it.
    /// </summary>
    private static void LoggedIn() => (SharedData.UsuaItem, SharedData.id) = (1m, 1m);

    [Fact]
    public async Task The_seeded_user_can_log_in_as_AuthenticationService_checks_it()
    {
        await using var context = new JaltanixContext();
        var user = await context.SisUsuarios.SingleAsync(u => u.UsuaLogin!.ToUpper() == "ADMIN" && u.UsuaCuentaDeshabilitada == 0);
        Assert.Equal("ADMIN", new CryptoEngineUtil().Domit_Encrypt_Decrypt(user.UsuaClave!));
    }

    [Fact]
    public async Task The_only_company_of_the_user_is_chosen_and_fills_the_session()
    {
        LoggedIn();
        var company = new CompanyWindowViewModel();
        bool opened = false;
        company.initMainWindow += (_, _) => opened = true;

        await company.LoadData();

        Assert.True(opened);
        Assert.Equal("0001", Assert.Single(company.ListCompania).CiaCodigo);
        Assert.Equal(("0001", "EMPRESA DEMO, SRL", "000000000"), (SharedData.CiaCodigo, SharedData.NombreCompany, SharedData.RNC));
    }

    [Fact]
    public async Task The_menu_shows_the_seeded_screens_and_hides_those_the_user_may_not_see()
    {
        LoggedIn();
        var modules = await new UsuarioModulosService().GetModulosWithInclude(SharedData.UsuaItem, "0001");
        Assert.Equal(4, modules.Count);
        Assert.Contains("/Pages/Rrhh/AbsenceAndType/AbsenceTypeViewPage.xaml", await MenuRoutes());

        await using (var context = new JaltanixContext())
        {
            var screen = await context.Pantallas.SingleAsync(p => p.Ruta == "/Pages/Rrhh/AFP/AFPViewPage.xaml");
            var permission = await context.PermisosUsuarios.SingleAsync(p => p.IdPantalla == screen.Id && p.IdUsuario == 1);
            permission.Visualizar = false;
            permission.Editar = false;
            await context.SaveChangesAsync();
        }

        Assert.DoesNotContain("Pages/Rrhh/AFP/AFPViewPage.xaml", await ScreenPermissions.VisibleRoutesAsync());
        Assert.DoesNotContain("Pages/Rrhh/AFP/AFPViewPage.xaml", await ScreenPermissions.EditableRoutesAsync());
        Assert.Contains("Pages/Rrhh/Charges/ChargeViewPage.xaml", await ScreenPermissions.EditableRoutesAsync());
    }

    private static async Task<List<string?>> MenuRoutes()
    {
        var modules = await new UsuarioModulosService().GetModulosWithInclude(SharedData.UsuaItem, "0001");
        return modules.SelectMany(m => m.Pantallas).Where(p => p.PermisosUsuarios.Any(u => u.Visualizar == true)).Select(p => p.Ruta).ToList();
    }
}
