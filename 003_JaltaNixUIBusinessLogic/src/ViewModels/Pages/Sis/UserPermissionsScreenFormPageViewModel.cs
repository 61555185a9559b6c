/*
 * Reads all modules with their screens and each screen's user permissions from the database, maps
 * them to view models and publishes them through the generated ListModulo property so bound views
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using AutoMapper;
using AutoMapper.Configuration;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis
{
    public partial class UserPermissionsScreenFormPageViewModel : ObservableObject
    {
        [ObservableProperty]
        List<ModuloViewModel> listModulo;

        public async Task LoadPermision()
        {
            // The null check skips clearing before the first load, when no list has been assigned
            // yet.
            ListModulo?.Clear();
            JaltaNix.Data.Data.JaltanixContext jaltanixContext = new JaltanixContext();
            IMapper _iMapper = new Mapper(AutoMapperConfig.CreateMap());
            // The includes load screens and their permissions in the same query, so the mapping
            // sees filled collections.
            List<JaltaNix.Data.Models.Modulo> modules = await jaltanixContext.Modulos
                                  .Include(x => x.Pantallas)
                                  .ThenInclude(x => x.PermisosUsuarios)
                                  .ToListAsync();
            // Assigning a new list raises the change notification.
            ListModulo = _iMapper.Map<List<JaltaNix.Data.Models.Modulo>, List<JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS.ModuloViewModel>>(modules);
        }

    }
}
