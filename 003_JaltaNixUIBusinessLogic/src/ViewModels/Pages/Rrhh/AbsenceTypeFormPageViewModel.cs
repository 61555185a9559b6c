using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    /// <summary>
    /// A view model for an absence type form page.
    /// </summary>
    public partial class AbsenceTypeFormPageViewModel : FormPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>
    {
        /// <summary>
        /// The page (StandardFormPage) saves and deletes through the base, with the rules of Save and
        /// Delete below: no two types with one name, and no delete while an absence uses the type.
        /// </summary>
        protected override async Task<string?> CheckSaveAsync(NomTipoAusencia entity)
        {
            entity.TipoAusNota ??= string.Empty;
            using var dbContext = new JaltanixContext();
            return await dbContext.NomTipoAusencias.AnyAsync(x => x.TipoAusNombre == entity.TipoAusNombre && x.IdTipoAusencia != entity.IdTipoAusencia)
                ? "Ya existe una Ausencia con este nombre" : null;
        }

        protected override Task<string?> CheckDeleteAsync(NomTipoAusencia entity) =>
            AbsenceTypeViewPageViewModel.RefuseInUseAsync(entity.IdTipoAusencia);

        /// <summary>
        /// Gets or sets the list of Absence Type views.
        /// </summary>
        [ObservableProperty]
        public List<NomTipoAusenciaViewModel> listTipoAusenciaView;

        /// <summary>
        /// Gets or sets the Absence Type view.
        /// </summary>
        [ObservableProperty]
        public NomTipoAusenciaViewModel tipoAusenciaView;

        /// <summary>
        /// Gets or sets the id of the Absence Type.
        /// </summary>
        [ObservableProperty]
        private int idTipoAusenciaView;

        /// <summary>
        /// Gets or sets whether the page is enabled.
        /// </summary>
        [ObservableProperty]
        public bool enabled;

        /// <summary>
        /// Gets or sets the result for the page.
        /// </summary>
        [ObservableProperty]
        public Result result;

        /// <summary>
        /// Gets or sets whether the page is in delete mode.
        /// </summary>
        [ObservableProperty]
        public bool isDelete;

        /// <summary>
        /// Gets or sets whether the page is showing a progress bar.
        /// </summary>
        [ObservableProperty]
        private bool showProgressBar = false;

        /// <summary>
        /// Event triggered when a notification should be displayed.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        /// <summary>
        /// Event triggered when the page needs to be refreshed.
        /// </summary>
        public event EventHandler<EventArgs>? RefreshView;

        /// <summary>
        /// Loads data asynchronously.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        public async Task LoadData()
        {
            // Retrieves all absence type data from the database
            await GetData();
        }

        /// <summary>
        /// Retrieves absence type data from the database and populates the ListTipoAusenciaView.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        private async Task GetData()
        {
            // The context is disposed when the method returns, after the query has completed.
            using var dbcontext = new JaltanixContext();
            {
                // Retrieves all absence type data from the database
                var data = await dbcontext.NomTipoAusencias.Select(absence => new
                {
                    absence = absence
                }).ToListAsync();

                // Converts the database data to a list of NomTipoAusenciaViewModel objects
                List<NomTipoAusenciaViewModel> listViewModel = new List<NomTipoAusenciaViewModel>();
                // Only these four fields are copied into each view model.
                foreach (var item in data)
                {
                    var element = new NomTipoAusenciaViewModel()
                    {
                        IdTipoAusencia = item.absence.IdTipoAusencia,
                        TipoAusNombre = item.absence.TipoAusNombre,
                        TipoAusNota = item.absence.TipoAusNota,
                        TipoDescontar = item.absence.TipoDescontar,
                    };
                    listViewModel.Add(element);
                }
                // Assign the finished list in one step so the property change notification fires
                // once.
                ListTipoAusenciaView = listViewModel;
            }
        }

        /// <summary>
        /// Command to reload the selected absence type.
        /// </summary>
        [RelayCommand]
        public void Reload()
        {
            // Creates a new AutoMapper instance
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // Retrieves the selected absence type based on the id of the current TipoAusenciaView
            TipoAusenciaView = TipoAusenciaView.IdTipoAusencia >= 0 && new JaltanixContext().NomTipoAusencias.FirstOrDefault(x => x.IdTipoAusencia == TipoAusenciaView.IdTipoAusencia) is NomTipoAusencia absenceType ? mapper.Map<NomTipoAusenciaViewModel>(absenceType) : new NomTipoAusenciaViewModel();

        }

        /// <summary>
        /// Command to save changes to the absence type.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        [RelayCommand]
        public async Task Save()
        {
            // Creates a new result object
            Result = new Result();

            // Creates a new database context
            using var dbContext = new JaltanixContext();

            // Creates a new repository for managing NomTipoAusencia entities
            var repository = new GenericService<NomTipoAusencia>(dbContext);

            // Creates a new mapper instance with the appropriate configuration
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // Performs data validation of the TipoAusenciaView object
            var validationResults = TipoAusenciaView.Validate(new ValidationContext(TipoAusenciaView)).ToList();
            if (validationResults.Count > 0)
            {
                // Only the first validation error is shown to the user.
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // Checks if the ID of the absence type is 0, indicating an add operation
            if (TipoAusenciaView.IdTipoAusencia == 0)
            {
                // The id is still 0 here, so this entity is inserted as a new row.
                NomTipoAusencia newEntity = mapper.Map<NomTipoAusencia>(TipoAusenciaView);

                // Checks if the absence type already exists in the database
                Expression<Func<NomTipoAusencia, bool>> filter = x => (x.TipoAusNombre == newEntity.TipoAusNombre && x.IdTipoAusencia != newEntity.IdTipoAusencia);
                // On add the new id is 0, so any existing row with the same name counts as a
                // duplicate.
                if (await repository.GetFirstOrDefaultAsync(filter) != null)
                {
                    Result.Message = "Ya existe una Ausencia con este nombre";
                    OpenNotification();
                    return;
                }

                // A missing note is stored as an empty string rather than null.
                newEntity.TipoAusNota = newEntity.TipoAusNota == null ? string.Empty : newEntity.TipoAusNota;

                // Adds the absence type to the database and displays a success message
                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // Reads the record back by the id now held by newEntity after the insert.
                    Result.Data = await repository.GetByIdAsync(newEntity.IdTipoAusencia);

                    // Copy the stored id back into the view. Later saves then take the update
                    // branch instead of inserting the same record again.
                    TipoAusenciaView.IdTipoAusencia = newEntity.IdTipoAusencia;

                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            // Update operation
            {
                // Before updating, make sure the row still exists. If another user deleted it, the
                // form is cleared and delete mode is reset instead of saving.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    IsDelete = false;
                    TipoAusenciaView = new();
                    OpenNotification();
                    return;
                }

                NomTipoAusencia updateEntity = mapper.Map<NomTipoAusencia>(TipoAusenciaView);

                // Checks if the absence type to be updated already exists in the database
                Expression<Func<NomTipoAusencia, bool>> filter = x => (x.TipoAusNombre == updateEntity.TipoAusNombre && x.IdTipoAusencia != updateEntity.IdTipoAusencia);

                // A missing note is stored as an empty string rather than null. The duplicate
                // filter does not compare notes, so this does not change what the filter
                // matches.
                updateEntity.TipoAusNota = updateEntity.TipoAusNota == null ? string.Empty : updateEntity.TipoAusNota;

                if (await repository.GetFirstOrDefaultAsync(filter) != null)
                {
                    Result.Message = "Ya existe una Ausencia con este nombre";
                    OpenNotification();
                    return;
                }

                // Updates the absence type in the database and displays a success message
                if (await repository.UpdateAsync(mapper.Map<NomTipoAusencia>(updateEntity), await repository.GetByIdAsync(updateEntity.IdTipoAusencia)))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetByIdAsync(updateEntity.IdTipoAusencia);

                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }
            // Displays the result message
            OpenNotification();
        }

        /// <summary>
        /// Checks if the absence type was removed from the database.
        /// </summary>
        /// <returns>True if the absence type was removed, otherwise false.</returns>
        public bool WasRemoved()
        {
            using (var context = new JaltanixContext())
            {
                // Read the property once so the null check and the lookup use the same instance.
                var currentNivel = TipoAusenciaView;

                // A null view or an id of 0 is an unsaved record, so it is never reported as
                // removed. The id lookup runs in memory over every row loaded from the table.
                return currentNivel != null &&
                currentNivel.IdTipoAusencia != 0 &&
                !context.NomTipoAusencias.ToList().Any(x => x.IdTipoAusencia == currentNivel.IdTipoAusencia);
            }
        }


        /// <summary>
        /// Command to delete the selected absence type.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        [RelayCommand]
        public async Task Delete()
        {
            Result = new Result();
            // Delete mode is set before validation, so notification handlers see it even when the
            // delete stops early. It is reset only when the record was already removed.
            IsDelete = true;

            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            var validationResults = TipoAusenciaView.Validate(new ValidationContext(TipoAusenciaView)).ToList();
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
                TipoAusenciaView = new();
                OpenNotification();
                return;
            }

            using var dbContext = new JaltanixContext();
            var repository = new GenericService<NomTipoAusencia>(dbContext);

            // Any employee absence that uses this type blocks the delete. Only the first match is
            // needed to decide.
            var Existingvalue = dbContext.NomEmpAusencias.FirstOrDefault(x => x.IdTipoAusencia == TipoAusenciaView.IdTipoAusencia);

            if (Existingvalue == null)
            {
                var deleteEntity = mapper.Map<NomTipoAusencia>(TipoAusenciaView);

                if (await repository.DeleteAsync(deleteEntity))
                {
                    // A successful delete sets no message, so Message keeps the value from the
                    // fresh Result.
                    Result.Success = true;
                    RefreshViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }
            else
            { 
                // The early return keeps the notification from being raised twice.
                Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                OpenNotification();
                return;
            }
            OpenNotification();
        }

        /// <summary>
        /// Raises the notification event to display a message.
        /// </summary>
        protected void OpenNotification()
        {
            // With no subscribers, nothing happens.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Refreshes the view page.
        /// </summary>
        protected void RefreshViewPage()
        {
            // With no subscribers, nothing happens.
            RefreshView?.Invoke(this, EventArgs.Empty);
        }
    }
}
