/*
 * Backs a paged list page for the NomAdmRiesgo table. LoadData asks the database for a row count
 * and one page of rows, newest AdmRiesgoId first, and maps them to view models in ListAdmRiesgo.
 * NomAdmRiesgo is the list the page shows; it starts as that page and a text search can replace
 * it. The selected row drives Delete and the audit lookup. Results reach the view only through the
 * Notification, ButtonNotification and Audit events, after Result or AuditoriumList has been set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using System;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class ARSViewPageViewModel : ListPageViewModel<NomAdmRiesgo, NomAdmRiesgoViewModel>
    {
        #region [ ======= Event ======= ]

        /// <summary>
        /// El evento se producirá cuando se presione el excepción o algún error de escritura o de otro tipo.
        /// </summary>
        public event EventHandler<EventArgs> Notification;
        /// <summary>
        /// Raised by the SelectedRiesgo setter on every assignment, including a change to null.
        /// </summary>
        public event EventHandler<EventArgs> ButtonNotification;
        /// <summary>
        /// Raised once the audit rows for the selected record have been loaded into AuditoriumList.
        /// </summary>
        public event EventHandler<EventArgs> Audit;

        [ObservableProperty]
        private bool showProgressBar = false;

        [ObservableProperty]
        private double progressPercentage;

        [ObservableProperty]
        private bool verBool;

        /// <summary>
        /// Page size: the number of rows each page fetches and the divisor for the page count.
        /// </summary>
        [ObservableProperty]
        public int selectedRecord = 100;

        /// <summary>
        /// Page numbers start at 1, so page 1 skips no rows.
        /// </summary>
        [ObservableProperty]
        public int currentPage = 1;

        #endregion

        #region [ ======= MÉTODOS COMANDOS DE BUSQUEDA CON FILTRO ======= ]

        /// <summary>
        /// The list the page displays: the current page, or the result of the last search.
        /// </summary>
        [ObservableProperty]
        private List<NomAdmRiesgoViewModel> nomAdmRiesgo;

        /// <summary>
        /// Holds the unfiltered current page, so a cleared search can be undone without another
        /// query.
        /// </summary>
        [ObservableProperty]
        private List<NomAdmRiesgoViewModel> listAdmRiesgo;

        [ObservableProperty]
        private NomAdmRiesgoViewModel selectedNomAdmRiesgo;

        [ObservableProperty]
        private List<AuditoriumViewModel> auditoriumList;

        [ObservableProperty]
        private string textSearch = string.Empty;

        /// <summary>
        /// A blank search text leaves the shown list as it is. Otherwise the shown list is
        /// replaced, and it becomes null when nothing matches.
        /// </summary>
        [RelayCommand]
        public void SearchAction() => NomAdmRiesgo = string.IsNullOrWhiteSpace(TextSearch) ? NomAdmRiesgo : BuscarNomAdmRiesgoP(TextSearch);

        public void VerificationSearch()
        {
            // Once the search text is blank, the display goes back to the saved current page.
            NomAdmRiesgo = string.IsNullOrWhiteSpace(TextSearch) ? ListAdmRiesgo : NomAdmRiesgo;
        }

        private List<NomAdmRiesgoViewModel> BuscarNomAdmRiesgoP(string searchText)
        {
            var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
            // Loads the whole table, not just the current page, so a search can find rows on any
            // page.
            var listAdmRiesgo = new JaltanixContext().NomAdmRiesgos?.ToList();

            if (listAdmRiesgo != null)
            {
                // Matches when the id's text or the name contains the search text, ignoring case
                // under the current culture. For example, "12" matches ids 12 and 112.
                listAdmRiesgo = listAdmRiesgo.Where(x => x.AdmRiesgoId.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                                                 x.AdmRiesgoNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
            }

            var nomAdmRiesgo = mapper.Map<List<NomAdmRiesgo>, List<NomAdmRiesgoViewModel>>(listAdmRiesgo);

            // An empty result comes back as null, not as an empty list.
            return nomAdmRiesgo != null && nomAdmRiesgo.Count > 0 ? nomAdmRiesgo : null;
        }

        public NomAdmRiesgoViewModel SelectedRiesgo
        {
            get => SelectedNomAdmRiesgo;
            set
            {
                VerBool = value != null;
                // The event fires before the new value is stored, so a handler that reads
                // SelectedNomAdmRiesgo still sees the previous selection.
                OpenButtonNotification();
                SelectedNomAdmRiesgo = value;
            }
        }

        #endregion

        #region [ ======= MÉTODOS COMANDOS DE PAGINACIÓN ======= ]

        [RelayCommand]
        public async Task LoadData()
        {
            // Obtiene los datos de la base de datos y calcula
            // el número de páginas
            ShowProgressBar = true;
            await GetData();
            // For example, 250 rows with a page size of 100 give Ceiling(2.5) = 3 pages.
            NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
            ShowProgressBar = false;
        }

        private async Task GetData()
        {
            // Crea una instancia de "JaltanixContext" utilizando el operador "using"
            using (var dbContext = new JaltanixContext())
            {
                var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

                #region [ ======= MÉTODOS PARA OBTENER TODAL LA LISTA Y HACER LA PAGINACIÓN ======= ]

                // Obtenemos el número total de registros en la base de datos
                TotalRecords = await dbContext.NomAdmRiesgos.CountAsync();

                // Ejecuta una consulta en la base de datos utilizando el método "ToListAsync()", de modo que devuelva
                // la lista de registros de la página actual
                var query = await dbContext.NomAdmRiesgos
                .OrderByDescending(ars => ars.AdmRiesgoId)
                .Skip((CurrentPage - 1) * SelectedRecord)
                .Take(SelectedRecord)
                .ToListAsync();

                ListAdmRiesgo = mapper.Map<List<NomAdmRiesgo>, List<NomAdmRiesgoViewModel>>(query);

                #endregion

                // A reload also drops any active search result and shows the fresh page.
                NomAdmRiesgo = ListAdmRiesgo;
            }
        }

        /// <summary>
        /// Gives the same value as NumberPage, but it is worked out each time it is read from the
        /// last stored TotalRecords, and it raises no change notification.
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
            }
        }

        [ObservableProperty]
        private int totalRecords;

        [ObservableProperty]
        private int numberPage;

        [RelayCommand]
        private async Task FirstPage()
        {
            // Cambia a la primera página
            CurrentPage = 1;
            // Carga los datos para la página seleccionada
            await LoadData();
        }

        [RelayCommand]
        private async Task PreviousPage()
        {
            // Cambia a la página anterior
            if (CurrentPage > 1)
            {
                // The guard keeps the page number from falling below 1.
                CurrentPage--;
                // Carga los datos para la página seleccionada
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task NextPage()
        {
            // Cambia a la página siguiente
            if (CurrentPage < NumberOfPages)
            {
                // Uses the count from the last load, so rows added since then can't be reached
                // until the page is reloaded.
                CurrentPage++;
                // Carga los datos para la página seleccionada
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task LastPage()
        {
            // Cambia a la última página
            CurrentPage = Math.Max(1, NumberOfPages);
            // Carga los datos para la página seleccionada
            await LoadData();
        }

        #endregion

        #region [ ======= METODOS DE GUARDAR Y ELIMINAR ======= ]

        [ObservableProperty]
        private Result result;

        [RelayCommand]
        private async Task Delete()
        {
            // A new Result on each call, so a message or success flag from an earlier call doesn't
            // carry over.
            Result = new Result();

            var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

            if (SelectedNomAdmRiesgo is null)
                Result.Message = "No se ha seleccionado ningún registro";
            else
            {
                List<ValidationResult> validationResults = SelectedNomAdmRiesgo.Validate(new ValidationContext(SelectedNomAdmRiesgo)).ToList();

                if (validationResults.Count > 0)
                {
                    // Only the first validation error is shown, even when there are several.
                    Result.Message = validationResults[0].ErrorMessage;
                }
                else
                {
                    // Crea una instancia de la clase DbContext
                    using (var dbContext = new JaltanixContext())
                    {
                        // Agregar una instancia de la clase GenericService<NomAdmRiesgo>
                        var repository = new GenericService<NomAdmRiesgo>(dbContext);

                        // Llama al método "DeleteAsync"
                        var responseDeleteAsync = await repository.DeleteAsync(mapper.Map<NomAdmRiesgo>(SelectedNomAdmRiesgo));

                        // Valida que el metodo "DeleteAsync" responda true
                        if (responseDeleteAsync)
                        {
                            Result.Success = true;
                            Result.Message = "Se ha eliminado con exito el registro";

                            // Reloads the current page so the deleted row disappears and the
                            // counts are updated.
                            await LoadData();
                        }
                        else
                        {
                            Result.Message = "Error inesperado al actualizar el registro";
                        }
                    }
                }
            }

            // Raised on every path, so the view is told about a missing selection, a validation
            // error, success or failure alike.
            OpenNotification();
        }

        [RelayCommand]
        public async Task GetAuditoriaAsync()
        {
            // Without a selected record there is no key to search for, and no Audit event is
            // raised.
            if (SelectedNomAdmRiesgo is null)
                return;

            // Crea una instancia de la clase DbContext
            using (var dbContext = new JaltanixContext())
            {
                // Agregar una instancia de la clase GenericService<Auditorium>
                var repository = new GenericService<Auditorium>(dbContext);

                var data = await repository.GetListAsync(
                    filter: x => x.Compania.Trim() == SharedData.CiaCodigo.Trim() &&
                    x.Tabla.Contains(nameof(NomAdmRiesgo)) &&
                    x.LlavePrimaria.Trim().Equals($"{nameof(Data.Models.NomAdmRiesgo.AdmRiesgoId)}={SelectedNomAdmRiesgo.AdmRiesgoId}"),
                    null,
                    x => x.Usuario);

                // AuditFormatting turns the raw audit rows into the view models that the Audit
                // handler reads.
                AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);

                OpenLog();
            }
        }

        protected void OpenLog() => Audit.Invoke(this, EventArgs.Empty);
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void OpenButtonNotification()
        {
            ButtonNotification?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
