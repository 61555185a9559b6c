/*
 * Signs users in against SisUsuarios, reads company data and loads the permissions of the user in
 * SharedData.id, each call opening and disposing its own JaltanixContext. Results come back as new
 * objects holding only the selected columns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.IServices;
using JaltaNix.UI.BusinessLogic.ViewModels;
using JaltaNix.Utilities;
using AutoMapper;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services
{
  public class AuthenticationService : IAuthenticationService
  {
    readonly Mapper mapper;
    readonly CryptoEngineUtil Crypto = new CryptoEngineUtil();

    public AuthenticationService()
    {
      mapper = new Mapper(AutoMapperConfig.CreateMap());
    }

    public async Task<UsuarioViewModel?> Login(string Username, string Password)
    {
      using var DbContext = new JaltanixContext();
      
      try
      {
        // The login matches ignoring case by upper-casing both sides, and only accounts whose
        // UsuaCuentaDeshabilitada is 0 are considered.
        var user = await DbContext.SisUsuarios
          .Where(u => u.UsuaLogin.ToUpper().Equals(Username.ToUpper()) && u.UsuaCuentaDeshabilitada == 0)
          .Select(u => new UsuarioViewModel()
          {
            UsuaClave = u.UsuaClave,
            UsuaItem = u.UsuaItem,
            UsuaNombre = u.UsuaNombre,
            UsuCaja = u.UsuCaja,
          })
          .FirstOrDefaultAsync();

        // The stored UsuaClave passed through Domit_Encrypt_Decrypt must equal the upper-cased
        // password; otherwise null is returned, as for an unknown user.
        return user != null && Password.ToUpper().Equals(Crypto.Domit_Encrypt_Decrypt(user.UsuaClave!)) ? user : null;
      }
      catch (System.Exception ex)
      {
        // On a database error the message box is shown and null is returned, so callers see the
        // same result as a failed login.
        ShowError(ex);
      }

      return null;
    }

    // Kept apart from Login so Login runs where WPF is absent (the tests) until an error occurs.
    private static void ShowError(System.Exception ex) =>
        System.Windows.MessageBox.Show($"Error al intentar conectarse con la base de datos: \n {ex.Message}", "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

    public async Task<SisCompania?> DataCompany(string ciaCodigo)
    {
      using var DbContext = new JaltanixContext();
      // SingleOrDefaultAsync throws if more than one company has this exact code.
      var company = await DbContext.SisCompanias
        .SingleOrDefaultAsync(x => x.CiaCodigo.Equals(ciaCodigo));

        return company is not null ? new SisCompania
            {
                CiaCodigo = company.CiaCodigo,
                CiaNombre = company.CiaNombre,
                CiaDireccion = company.CiaDireccion,
                CiaRnc = company.CiaRnc,
                CiaTelefonos = company.CiaTelefonos
            }
        : null;
    }

    public async Task<List<SisMovPrg>> ConsultaPermisos()
    {
      using var DbContext = new JaltanixContext();
      // Returns only rows whose UsuaItem equals SharedData.id; with no matching rows the list is
      // empty.
      var permisos = await DbContext.SisMovPrgs
        .Where(permiso =>permiso.UsuaItem == SharedData.id)
        .Select(permiso => new SisMovPrg()
        {
            PrgSistema = permiso.PrgSistema,
            PrgCodigo = permiso.PrgCodigo,
            PrgAcceso = permiso.PrgAcceso,
        })
        .ToListAsync();

        return permisos;
    }

    public Task Logout()
    {
      // Nothing to release here; the returned task is already complete.
      return Task.CompletedTask;
    }
  }
}
