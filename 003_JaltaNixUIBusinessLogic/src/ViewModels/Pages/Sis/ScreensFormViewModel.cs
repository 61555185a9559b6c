/*
 * Backs a form for creating, editing and deleting screen records (Pantalla), each tied to a
 * module. It loads lists of screens, modules and submodules into observable properties. It holds
 * the screen being edited in ScreensView and exposes Reload, Save and Delete as generated
 * commands. Save and Delete validate ScreensView first and use WasRemoved to check whether the
 * stored row has vanished. Each outcome of either command fills Result and raises Notification,
 * and successful writes also raise RefreshView so the page can re-query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using Pantalla = JaltaNix.Data.Models.Pantalla;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis
{
    public partial class ScreensFormViewModel : ObservableObject
    {
        /// <summary>
        /// Raised by OpenNotification once Result has been filled, so listeners can show
        /// Result.Message.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        /// <summary>
        /// Raised through RefresViewPage only after a successful add, update or delete.
        /// </summary>
        public event EventHandler<EventArgs>? RefreshView;

        /// <summary>
        /// The screen record bound to the form; Save, Delete and WasRemoved all read it, while
        /// Reload or a detected removal replace it with a fresh instance.
        /// </summary>
        [ObservableProperty] private PantallaViewModel screensView;

        [ObservableProperty] private List<PantallaViewModel> listScreens = new List<PantallaViewModel>();

        [ObservableProperty] private List<ModuloViewModel> listModules = new List<ModuloViewModel>();

        [ObservableProperty] private List<SubModuloViewModel> listSubModules = new List<SubModuloViewModel>();

        [ObservableProperty] private bool enabled;

        [ObservableProperty] private Result result;

        /// <summary>
        /// Set true when Delete starts; both removal paths reset it to false.
        /// </summary>
        [ObservableProperty] private bool isDelete;


        /// <summary>
        /// Being async void, callers cannot await it and do not receive exceptions from the loads;
        /// the three loads run one after another, each on its own new context.
        /// </summary>
        public async void LoadList()
        {
            await LoadListScreens();
            await LoadListModules();
            await LoadListSubModules();
        }

        public async Task LoadListScreens()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            var query = await new JaltanixContext()
                .Pantallas
                .Include(x => x.IdModuloNavigation)
                .ToListAsync();

            // Include fetches each screen's module in the same query, so the mapper has the module
            // navigation available.
            ListScreens = mapper.Map<List<Pantalla>, List<PantallaViewModel>>(query);
        }

        public async Task LoadListModules()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            var query = await new JaltanixContext()
                .Modulos
                .ToListAsync();

            // Modules are copied by hand rather than through the mapper created above, trimming
            // Nombre and NombreRecurso; the ?. keeps a null name null instead of throwing.
            var listTemporal = new List<ModuloViewModel>();

            foreach (var module in query)
            {
                var entity = new ModuloViewModel
                {
                    Id = module.Id,
                    Nombre = module.Nombre?.Trim(),
                    Codigo = module.Codigo,
                    NombreRecurso = module.NombreRecurso?.Trim()
                };
                listTemporal.Add(entity);
            }

            ListModules = listTemporal;
        }

        public async Task LoadListSubModules()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            var query = await new JaltanixContext()
                .SubModulos
                .ToListAsync();

            ListSubModules = mapper.Map<List<SubModulo>, List<SubModuloViewModel>>(query);

            // Trim is called without a null check, so this expects every mapped Nombre to be
            // non-null.
            ListSubModules.ForEach(p => p.Nombre = p.Nombre.Trim());
        }

        public void LoadScreensSelected(int Id)
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // FirstOrDefault yields null when no screen has this Id, and that null goes straight
            // to the mapper.
            var role = new JaltanixContext().Pantallas.Where(x => x.Id == Id).FirstOrDefault();

            ScreensView = mapper.Map<Pantalla, PantallaViewModel>(role);
        }


        [RelayCommand]
        public void Reload()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // An Id of 0 or less means an unsaved record, so the form is just cleared; otherwise
            // the stored row is re-read, and a row deleted meanwhile also gives an empty form.
            if (ScreensView.Id > 0)
            {
                var query = new JaltanixContext().Pantallas.FirstOrDefault(x => x.Id == ScreensView.Id);

                ScreensView = query == null
                    ? new PantallaViewModel()
                    : mapper.Map<Pantalla, PantallaViewModel>(query);
            }
            else
            {
                ScreensView = new PantallaViewModel();
            }
        }

        [RelayCommand]
        private async Task Save()
        {
            Result = new Result();

            using (var dbContext = new JaltanixContext())
            {
                var repository = new GenericService<Pantalla>(dbContext);
                var mapper = new Mapper(AutoMapperConfig.CreateMap());

                // Only the first validation error is shown; any error ends the save before the
                // database is queried.
                var validationResults = ScreensView.Validate(new ValidationContext(ScreensView)).ToList();

                if (validationResults.Count > 0)
                {
                    Result.Message = validationResults[0].ErrorMessage;
                    OpenNotification();
                    return;
                }


                // Id 0 marks a new record; any other Id goes to the update branch.
                if (ScreensView.Id == 0)
                {
                    var newEntity = mapper.Map<PantallaViewModel, Pantalla>(ScreensView);

                    // newEntity.Id comes from ScreensView.Id, which is 0 here, so this filter
                    // looks for a stored row whose Id is 0.
                    Expression<Func<Pantalla, bool>> filter = x => x.Id == newEntity.Id;
                    // Name uniqueness is per module: an existing "Clientes" in module 2 blocks
                    // another "Clientes" in module 2 but not one in module 3.
                    Expression<Func<Pantalla, bool>> filterName =
                        x => x.Nombre == newEntity.Nombre && x.IdModulo == newEntity.IdModulo;

                    var entityExiste = await repository.GetFirstOrDefaultAsync(filter);

                    if (entityExiste != null)
                    {
                        Result.Message = "Ya existe un Pantalla con este id";
                        OpenNotification();
                        return;
                    }
                    
                    entityExiste = await repository.GetFirstOrDefaultAsync(filterName);

                    if (entityExiste != null)
                    {
                        Result.Message = "Ya existe un Pantalla con este Nombre, en este modulo";
                        OpenNotification();
                        return;
                    }

                    var isSaved = await repository.AddAsync(newEntity);

                    if (isSaved)
                    {
                        Result.Success = true;
                        Result.Message = "Registro añadido con éxito";
                        Result.Data = await repository.GetByIdAsync(newEntity.Id);
                        // Copies newEntity.Id into ScreensView so that, when it is nonzero, the
                        // next Save on this form updates instead of inserting again.
                        ScreensView.Id = newEntity.Id;
                        RefresViewPage();
                    }
                    else
                    {
                        // The failure message still reaches the user through the OpenNotification
                        // call after the branches.
                        Result.Message = "Error inesperado al insertar el registro";
                    }
                }
                else
                {
                    // Stops an update of a row that no longer exists; the form is reset to a blank
                    // new record and Enabled is set so it can be edited again.
                    if (WasRemoved())
                    {
                        Result.Message = "El elemento ya había sido eliminado previamente";
                        IsDelete = false;
                        Enabled = true;
                        ScreensView = new PantallaViewModel();
                        OpenNotification();
                        return;
                    }

                    // Passes the mapped form values together with the currently stored row, read
                    // by Id through the same repository and context.
                    var saved = await repository.UpdateAsync(
                        mapper.Map<PantallaViewModel, Pantalla>(ScreensView),
                        await repository.GetByIdAsync(ScreensView.Id));

                    if (saved)
                    {
                        Result.Success = true;
                        Result.Message = "Registro actualizado con éxito";
                        Result.Data = await repository.GetByIdAsync(ScreensView.Id);
                        RefresViewPage();
                    }
                    else
                    {
                        Result.Message = "Error inesperado al actualizar el registro";
                    }
                }

                OpenNotification();
            }
        }

        [RelayCommand]
        private async Task Delete()
        {
            Result = new Result();

            // Set before validation, so it stays true when validation fails and the method returns
            // early.
            IsDelete = true;
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            // The form must also be valid to delete, so an invalid field blocks removal.
            var validationResults = ScreensView.Validate(new ValidationContext(ScreensView)).ToList();

            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            if (WasRemoved())
            {
                Result.Message = "El elemento ya había sido eliminado previamente";
                IsDelete = false;
                Enabled = true;
                ScreensView = new PantallaViewModel();
                OpenNotification();
                return;
            }

            // The removal check above uses its own context, so this one is opened only once the
            // row is known to exist.
            using (var dbContext = new JaltanixContext())
            {
                var repository = new GenericService<Pantalla>(dbContext);

                var remove =
                    await repository.DeleteAsync(mapper.Map<PantallaViewModel, Pantalla>(ScreensView));

                if (remove)
                {
                    // No message is set on success, so listeners get Result.Success true with
                    // Message as the new Result left it.
                    Result.Success = true;
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al eliminar el registro";
                }

                OpenNotification();
            }
        }

        /// <summary>
        /// True only when ScreensView holds a saved Id above 0 that no longer appears among
        /// Pantallas; a null ScreensView or Id 0 gives false. Example: Id 7 with no row 7 gives
        /// true. The whole table is loaded with ToList before Any, so the match runs in memory.
        /// </summary>
        public bool WasRemoved()
        {
            using (var dbContext = new JaltanixContext())
            {
                var currentNivel = ScreensView;

                return currentNivel != null && currentNivel.Id > 0 && !dbContext.Pantallas.ToList()
                    .Any(x => x.Id == currentNivel.Id);
            }
        }

        /// <summary>
        /// Función para abrir notificación flotante
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void RefresViewPage()
        {
            RefreshView?.Invoke(this, EventArgs.Empty);
        }
    }
}
