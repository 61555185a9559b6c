/*
 * Declares asynchronous login returning a user view model, a company lookup by code, a SisMovPrg
 * list query and logout.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

public interface IAuthenticationService
{
    Task<UsuarioViewModel> Login(string Usuario, string Password);

    Task<SisCompania> DataCompany(string ciaCodigo);

    Task<List<SisMovPrg>> ConsultaPermisos();

    Task Logout();
}
