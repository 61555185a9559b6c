/*
 * Runs a list page for EmpHorario schedules. It loads one page of rows at a time into view models,
 * filters them by text, and deletes the selected schedule only when no employee references it.
 * LoadData drives paging: GetData counts the table, fetches the current page and fills both
 * EmpHorariosList (the loaded page) and EmpHorarios (what is shown). A search replaces
 * EmpHorarios, and VerificationSearch restores it from EmpHorariosList once the search text is
 * blank. Outcomes reach the view through Result and the three events.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using JaltaNix.Data.Models;
using Mapster;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT
{
    public partial class ScheduleViewPageViewModel : Base.ListPageViewModel<EmpHorario, EmpHorarioViewModel>
    {
        /// <summary>
        /// The page (StandardListPage) deletes through the base: a schedule an employee still has is refused, as Delete below does.
        /// </summary>
        protected override Task<string?> CheckDeleteAsync(EmpHorario entity) => RefuseInUseAsync(entity.Id);

        /// <summary>
        /// Refuses when any NomEmpleado has IdHorario equal to id, which is the same dependency
        /// Delete checks with FirstOrDefault.
        /// </summary>
        internal static Task<string?> RefuseInUseAsync(int id) =>
            Refusals.IfAnyAsync<NomEmpleado>(x => x.IdHorario == id, Refusals.InUse);

        #region Events

        /// <summary>
        /// Raised by Delete once Result holds the outcome message.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;
        /// <summary>
        /// Raised from the SelectedHorarios setter whenever the selection is assigned.
        /// </summary>
        public event EventHandler<EventArgs>? ButtonNotification;

        /// <summary>
        /// Raised by OpenLog after GetAuditoriaAsync has filled AuditoriumList.
        /// </summary>
        public event EventHandler<EventArgs>? Audit;

        #endregion

        #region [Fields]

        [ObservableProperty]
        private List<EmpHorarioViewModel> empHorarios;

        [ObservableProperty]
        private List<EmpHorarioViewModel> empHorariosList;

        /// <summary>
        /// LoadInclude replaces this with a fresh copy from the database, with its detail rows
        /// attached.
        /// </summary>
        [ObservableProperty]
        private EmpHorarioViewModel selectedEmpHorario;

        [ObservableProperty]
        private List<AuditoriumViewModel> auditoriumList;

        [ObservableProperty]
        private bool showProgressBar = false;

        [ObservableProperty]
        private bool verBool = false;

        [ObservableProperty]
        private Result result;

        /// <summary>
        /// Page size, used both as the Take count in GetData and as the divisor for the page count;
        /// the default is 100.
        /// </summary>
        [ObservableProperty]
        public int selectedRecord = 100;

        [ObservableProperty]
        public int currentPage = 1;

        /// <summary>
        /// Count of every row in the table, not of the current page or a search result.
        /// </summary>
        [ObservableProperty]
        private int totalRecords;

        [ObservableProperty]
        private int numberPage;

        [ObservableProperty]
        private double progressPercentage;

   

        [ObservableProperty]
        private string textSearch = string.Empty;
        #endregion

        #region [Search Methods]

        [RelayCommand]
        public void SearchAction()
        {
            // Blank text leaves the list unchanged. Otherwise the result of BuscarHorarios is
            // assigned as is, so EmpHorarios becomes null when nothing matches.
            EmpHorarios = string.IsNullOrWhiteSpace(TextSearch) ? EmpHorarios : BuscarHorarios(TextSearch);
        }

        public void VerificationSearch()
        {
            // Once the text is blank, this puts back the page last loaded by GetData.
            EmpHorarios = string.IsNullOrWhiteSpace(TextSearch) ? EmpHorariosList : EmpHorarios;
        }

        private List<EmpHorarioViewModel> BuscarHorarios(string searchText)
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            var context = new JaltanixContext();

            // Obtener datos en memoria (evita Expression Tree)
            var data = context.EmpHorarios?.ToList();

            // Aplicar filtro en memoria
            if (data != null)
            {
                // Filters every schedule in the table, not only the current page, matching the
                // text of Id or NomHorario, ignoring case under the current culture. For example,
                // "1" matches Ids 1, 10 and 21.
                data = data.Where(x =>
                    x.Id.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                    x.NomHorario.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                    .ToList();
            }

            // Mapear resultados
            var empHorarios = mapper.Map<List<EmpHorario>, List<EmpHorarioViewModel>>(data);

            // Gives null instead of an empty list when there are no matches.
            return empHorarios?.Count > 0 ? empHorarios : null;
        }

        #endregion

        #region [Relay Methods]

        public EmpHorarioViewModel SelectedHorarios
        {
            get => SelectedEmpHorario;
            set
            {
                // OpenButtonNotification runs before SelectedEmpHorario is assigned, so handlers
                // that read it still see the previous selection.
                VerBool = value != null;

                OpenButtonNotification();

                SelectedEmpHorario = value;
            }
        }

        [RelayCommand]
        public async Task LoadData()
        {
            ShowProgressBar = true;
            await GetData();
            // For example, 250 records at 100 per page gives Ceiling(2.5) = 3 pages.
            NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
            ShowProgressBar = false;
        }

        private async Task GetData()
        {
            using var dbContext = new JaltanixContext();

            List<EmpHorarioViewModel> horarioList = new();

            TotalRecords = dbContext.EmpHorarios.Count();

            // Page 3 with 100 per page skips 200 rows and takes the next 100.
            var query = await dbContext.EmpHorarios
                .Select(hor => hor)
                .Skip((CurrentPage - 1) * SelectedRecord)
                .Take(SelectedRecord)
                .ToListAsync();

            int totalRecords = query.Count;
            int processedRecords = 0;

            foreach (var item in query)
            {
                var entity = new EmpHorarioViewModel()
                {
                    Id = item.Id,
                    NomHorario = item.NomHorario,
                    Flexible = item.Flexible,
                    FlexibilidadEntrada = item.FlexibilidadEntrada,
                    HorasExtras= item.HorasExtras
                };

                horarioList.Add(entity);
                processedRecords++;

                // With 4 rows the progress goes 25, 50, 75, 100. The loop body runs only when rows
                // exist, so the divisor is never zero here.
                ProgressPercentage = ((double)processedRecords / totalRecords) * 100;
            }

            // EmpHorarios is given the same list instance, so a later VerificationSearch can
            // restore it.
            EmpHorariosList = horarioList;
            EmpHorarios = EmpHorariosList;
        }

        /// <summary>
        /// Recomputed on each read from the current values, while NumberPage is only stored when
        /// LoadData runs.
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
            }
        }

        [RelayCommand]
        private async Task FirstPage()
        {
            CurrentPage = 1;
            await LoadData();
        }

        [RelayCommand]
        private async Task PreviousPage()
        {
            // Does nothing on the first page, so CurrentPage never drops below 1.
            if (CurrentPage > 1)
            {
                CurrentPage--;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task NextPage()
        {
            // Stops at the last page computed from TotalRecords and the page size.
            if (CurrentPage < NumberOfPages)
            {
                CurrentPage++;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task LastPage()
        {
            // With no records NumberOfPages is 0, so CurrentPage stays at 1 and the Skip offset is
            // never negative.
            CurrentPage = Math.Max(1, NumberOfPages);
            await LoadData();
        }

        [RelayCommand]
        public async Task Delete()
        {
            Result = new();

            if (SelectedEmpHorario is null) Result.Message = "No se ha seleccionado ningún registro";
            else
            {
                // Only the first validation error is reported, and when there is one nothing is
                // deleted.
                var validationResults = SelectedEmpHorario.Validate(new ValidationContext(SelectedEmpHorario)).ToList();
                if (validationResults.Count > 0) Result.Message = validationResults[0].ErrorMessage; 
                else
                {
                    // Reloads the selection with its EmpHorariosDetalles, so the entity adapted
                    // for DeleteAsync carries its detail rows.
                    await LoadInclude();

                    using var dbContext = new JaltanixContext();
                    var repository = new GenericService<EmpHorario>(dbContext);

                    // Any employee still assigned to this schedule blocks the delete.
                    var Existingvalue = dbContext.NomEmpleados.FirstOrDefault(x => x.IdHorario == SelectedEmpHorario.Id);

                    if (Existingvalue  is null)
                    {
                        // Ejecutar la operación de eliminación a través del servicio genérico
                        bool iSuccess = await repository.DeleteAsync(Mapster.TypeAdapter.Adapt<EmpHorario>(SelectedEmpHorario));

                        // Devolver el resultado de la operación
                        if (iSuccess)
                        {
                            Result.Success = true;
                            Result.Message = "Se ha eliminado con exito el registro";
                            // Refreshes the page and TotalRecords after the row is gone.
                            await LoadData();
                        }
                        else Result.Message = "Error inesperado al actualizar el registro";
                    }
                    else
                    {
                        // Raises the notification and returns at once, so it is not raised a
                        // second time at the end.
                        Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                        OpenNotification();
                        return;
                    }
                }
            }

            OpenNotification();
        }
      
        public async Task LoadInclude()
        {
            Result = new();
            using (var dbContext = new JaltanixContext())
            {
                var repository = new GenericService<EmpHorario>(dbContext);

                Expression<Func<EmpHorario, object>> include =
                                    x => x.EmpHorariosDetalles;

                Expression<Func<EmpHorario, bool>> filter =
                   x => x.Id == SelectedEmpHorario.Id;

                var data = await repository.GetFirstOrDefaultAsync(filter, include, false);

                // The details are copied out and the navigation is cleared before the parent is
                // adapted. They are then mapped separately and attached to the new view model.
                var Empdetallevalue = data.EmpHorariosDetalles.ToList();

                data.EmpHorariosDetalles = null;

                SelectedEmpHorario = Mapster.TypeAdapter.Adapt<EmpHorarioViewModel>(data);

                SelectedEmpHorario.EmpHorariosDetalles = Mapster.TypeAdapter
                    .Adapt<List<EmpHorariosDetalleViewModel>>(Empdetallevalue);
            }
        }

        #endregion


        #region [SnackbarMessage Methods]

        [RelayCommand]
        public async Task GetAuditoriaAsync()
        {
            using (var dbContext = new JaltanixContext())
            {
                var repository = new GenericService<Auditorium>(dbContext);

                // Matches audit rows for the current company (both codes trimmed), whose table
                // name contains "EmpHorario" and whose key text is exactly "Id=" plus the selected
                // Id, for example "Id=7".
                Expression<Func<Auditorium, bool>> filter = x => x.Compania.Trim() == SharedData.CiaCodigo.Trim() && x.Tabla.Contains("EmpHorario") && x.LlavePrimaria.Trim().Equals($"Id={SelectedEmpHorario.Id}");

                var data = await repository.GetListAsync(filter);

                AuditoriumList = Mapster.TypeAdapter.Adapt<List<AuditoriumViewModel>>(data);

                OpenLog();
            }
        }

        #endregion

        #region [Raise Methods]

        protected void OpenLog()
        {
            // Lets the view show AuditoriumList once it is loaded.
            Audit(this, EventArgs.Empty);
        }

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
