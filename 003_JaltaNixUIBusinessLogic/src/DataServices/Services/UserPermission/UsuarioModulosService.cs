/*
 * Loads every module with its screens and, for each screen, only the permission rows of the given
 * user and company, then maps the whole graph to view models. The work is a single call on its own
 * context.
 */
using JaltaNix.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.DataServices.IServices.UserPermision;
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services.UserPermission
{
    public class UsuarioModulosService : IUsuarioModulosService
    {
        private readonly Mapper Mapper;
        public UsuarioModulosService()
        {
            Mapper = new Mapper(AutoMapperConfig.CreateMap());
        }

        public async Task<ObservableCollection<ModuloViewModel>> GetModulosWithInclude(decimal UsuaItem, string CiaCodigo)
        {
            using var dbContext = new JaltanixContext();
            // The filtered include keeps screens for which the user has no rows; their
            // PermisosUsuarios collections are simply empty.
            var Modulos = await dbContext.Modulos
                      .Include(m => m.Pantallas)
                          .ThenInclude(p => p.PermisosUsuarios
                              .Where(PU => PU.IdUsuario == UsuaItem && PU.CiaCodigo == CiaCodigo)).ToListAsync();

            return Mapper.Map<ObservableCollection<ModuloViewModel>>(Modulos);
        }
    }
}
