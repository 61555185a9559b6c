/*
 * Lists one company's admonitions (rows whose CiaCodigo matches SharedData.CiaCodigo) one page at
 * a time, and lets the user search them, delete the selected one and view its audit log. LoadData
 * calls GetData, which counts the rows, fetches the page set by CurrentPage and SelectedRecord,
 * and stores it in both NomEmpAmonestacioneList and NomEmpAmonestacione. The search replaces only
 * NomEmpAmonestacione, so VerificationSearch can put the stored page back. The paging commands
 * move CurrentPage and then call LoadData. Outcomes reach the view through the Notification,
 * ButtonNotification and Audit events.
 */
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
	public partial class AdmonitionViewPageViewModel : ListPageViewModel<NomEmpAmonestacione, NomEmpAmonestacioneViewModel>
    {
        /// <summary>
        /// The page (StandardListPage) lists the company's admonitions newest first, as GetData does.
        /// </summary>
        protected override IQueryable<NomEmpAmonestacione> Query(JaltanixContext context, FilterCriteria criteria) =>
            context.NomEmpAmonestaciones.Include(x => x.NomEmpleado).Include(x => x.IdTipoAmonestacionNavigation)
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdAmonestacion);

        /// <summary>
        /// Clears both navigation properties on the entity and returns a null message, so the
        /// entity goes on without its employee and type objects attached.
        /// </summary>
        protected override Task<string?> CheckDeleteAsync(NomEmpAmonestacione entity)
        {
            (entity.NomEmpleado, entity.IdTipoAmonestacionNavigation) = (null!, null!);
            return Task.FromResult<string?>(null);
        }

        /// <summary>
        /// Set by the SelectedAdmonition setter: true while a record is selected, false otherwise.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private bool verBool = false;

        /// <summary>
        /// The list actually shown: either the current page or the search hits. It becomes null
        /// when a search finds nothing, because BuscarAdmonition returns null in that case.
        /// </summary>
        [ObservableProperty]
        private List<NomEmpAmonestacioneViewModel> nomEmpAmonestacione;

        /// <summary>
        /// The unfiltered current page from GetData, kept so VerificationSearch can restore it
        /// after a search.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private List<NomEmpAmonestacioneViewModel> nomEmpAmonestacioneList;
        /// <summary>
        /// The record that Delete and GetAuditoriaAsync act on.
        /// </summary>
        [ObservableProperty]
        public NomEmpAmonestacioneViewModel selectedNomEmpAmonestacione;
        
        [ObservableProperty]
        public NomEmpleadoViewModel empleadoView;

        [ObservableProperty]
        [NotNull]
        private List<AuditoriumViewModel> auditoriumList;
        
        /* BARRA PROGRESIVA */
        [ObservableProperty]
        private bool showProgressBar;
        /// <summary>
        /// Written inside GetData's loop as i divided by TotalRecords, times 100.
        /// </summary>
        [ObservableProperty]
        private double progressPercentage;

        /// <summary>
        /// Outcome of the last Delete; each call replaces it with a new instance.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private Result result;

        /// <summary>
        /// Page size used by Skip/Take and by both page-count formulas.
        /// </summary>
        [ObservableProperty]
        public int selectedRecord = 100;
        /// <summary>
        /// One-based page index; page 1 skips no rows.
        /// </summary>
        [ObservableProperty]
        public int currentPage = 1;
        [ObservableProperty]
        private int totalRecords;

        /// <summary>
        /// Page count written by LoadData, using the same formula as NumberOfPages.
        /// </summary>
        [ObservableProperty] 
        private int numberPage;
        
        //Variables de Busqueda;
        [ObservableProperty]
        [NotNull]
        private string textSearch = string.Empty;

        //Segmentacion boton de busqueda
        [RelayCommand]
        public void SearchAction() => NomEmpAmonestacione = string.IsNullOrWhiteSpace(TextSearch) ? NomEmpAmonestacione : BuscarAdmonition(TextSearch);

        /// <summary>
        /// When the search box is blank, shows the stored page again. Otherwise it leaves the
        /// current search result in place.
        /// </summary>
        public void VerificationSearch()
        {
            NomEmpAmonestacione = string.IsNullOrWhiteSpace(TextSearch) ? NomEmpAmonestacioneList : NomEmpAmonestacione;
        }

        /// <summary>
        /// Searches all of the company's admonitions, not just the loaded page. Every row is loaded
        /// into memory with its employee and type, then filtered with a case-insensitive Contains
        /// on the id, employee name, type name and note. For example, "12" matches ids 12, 120 and
        /// 312.
        /// </summary>
        private List<NomEmpAmonestacioneViewModel> BuscarAdmonition(string searchText)
        {
            AutoMapper.Mapper mapper = new(AutoMapperConfig.CreateMap());
            using var dbContext = new JaltanixContext();
            var rawList = dbContext.NomEmpAmonestaciones?
                .Include(x => x.NomEmpleado)
                .Include(x => x.IdTipoAmonestacionNavigation)
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .ToList();
            List<NomEmpAmonestacione>? filteredRawList = rawList?
                .Where(x =>
                x.IdAmonestacion.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                    x.NomEmpleado.EmpNom.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                    x.IdTipoAmonestacionNavigation.TipoAmoNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                    x.AmoNota.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();

            var resultList = mapper.Map<List<NomEmpAmonestacioneViewModel>>(filteredRawList);

            // An empty match gives null rather than an empty list, so the grid bound to
            // NomEmpAmonestacione receives null.
            return resultList != null && resultList.Count > 0 ? resultList : null!;
        }

        /// <summary>
        /// Reads the base class's SelectedItem, not SelectedNomEmpAmonestacione, and returns a null
        /// table when nothing is selected.
        /// </summary>
        public Task<DataTable?> ReportData()
        {
            if (SelectedItem == null)
                return Task.FromResult<DataTable?>(null);
            return AdmonitionDetailReportData.BuildAsync(SelectedItem);
		}

        /// <summary>
        /// The setter raises ButtonNotification before it stores the new value. Handlers therefore
        /// see the updated VerBool but still the old SelectedNomEmpAmonestacione.
        /// </summary>
        public NomEmpAmonestacioneViewModel SelectedAdmonition
        {
            get => SelectedNomEmpAmonestacione;
            set
            {
                VerBool = value != null;
                OpenButtonNotification();
                SelectedNomEmpAmonestacione = value!;
            }
        }

        public event EventHandler<EventArgs>? Notification;
        public event EventHandler<EventArgs>? ButtonNotification;

        [RelayCommand]
        public async Task LoadData()
        {
            ShowProgressBar = true;
            await GetData();
            // Example: 250 records at 100 per page gives ceil(2.5) = 3 pages.
            NumberPage = (int)Math.Ceiling(TotalRecords / (double)SelectedRecord);
            ShowProgressBar = false;
        }

        private async Task GetData()
        {
            using JaltanixContext dbContext = new();
            List<NomEmpAmonestacioneViewModel> admonitionList = [];

            // Trims both sides of the company code, unlike Query, which compares it untrimmed.
            TotalRecords = await dbContext.NomEmpAmonestaciones.CountAsync(NomEmpAmonestacione => NomEmpAmonestacione.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim());

            // Newest first. Page 3 at 100 per page skips 200 rows and takes 100. Projecting into
            // an anonymous type loads the employee and the admonition type along with each row.
            var admonitionRawList = (await dbContext.NomEmpAmonestaciones
                .Where(NomEmpAmonestacione => NomEmpAmonestacione.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
                .OrderByDescending(NomEmpAmonestacione => NomEmpAmonestacione.IdAmonestacion)
                .Select(NomEmpAmonestacione => new { NomEmpAmonestacione, NomEmpAmonestacione.NomEmpleado, NomEmpAmonestacione.IdTipoAmonestacionNavigation })
                .Skip((CurrentPage - 1) * SelectedRecord)
                .Take(SelectedRecord)
                .ToListAsync())!;

            int i = 0;
            foreach (var admonitionRawData in admonitionRawList)
            {
                // Copies the fields into a new view model by hand instead of using AutoMapper.
                // IdTipoAmonestacion is read from the type navigation, not from the row itself.
                NomEmpAmonestacioneViewModel nomEmpAmonestacioneList = new()
                {
                    CiaCodigo = admonitionRawData.NomEmpAmonestacione.CiaCodigo,
                    EmpCod = admonitionRawData.NomEmpAmonestacione.EmpCod,
                    AmoFecha = admonitionRawData.NomEmpAmonestacione.AmoFecha,
                    IdAmonestacion = admonitionRawData.NomEmpAmonestacione.IdAmonestacion,
                    AmoNota = admonitionRawData.NomEmpAmonestacione.AmoNota,
                    AmoNotificada = admonitionRawData.NomEmpAmonestacione.AmoNotificada,
                    IdTipoAmonestacion = admonitionRawData.NomEmpAmonestacione.IdTipoAmonestacionNavigation.IdTipoAmonestacion,
                    NomEmpleado = new NomEmpleadoViewModel
                    {
                        EmpNom = admonitionRawData.NomEmpleado!.EmpNom,
                        EmpCod = admonitionRawData.NomEmpleado.EmpCod,
                        DepCodigo = admonitionRawData.NomEmpleado.DepCodigo,
                        CiaCodigo = admonitionRawData.NomEmpleado.CiaCodigo,
                        EmpCargo = admonitionRawData.NomEmpleado.EmpCargo
                    },
                    IdTipoAmonestacionNavigation = new NomTipoAmonestacionViewModel
                    {
                        IdTipoAmonestacion = admonitionRawData.NomEmpAmonestacione.IdTipoAmonestacionNavigation.IdTipoAmonestacion,
                        TipoAmoNombre = admonitionRawData.NomEmpAmonestacione.IdTipoAmonestacionNavigation.TipoAmoNombre,
                        TipoAmoNota = admonitionRawData.NomEmpAmonestacione.IdTipoAmonestacionNavigation.TipoAmoNota,
                    },
                };
                admonitionList.Add(nomEmpAmonestacioneList);
                ProgressPercentage = (i / (double)TotalRecords) * 100;
            }

            // Both properties get the same list instance; a later search reassigns only
            // NomEmpAmonestacione.
            NomEmpAmonestacioneList = admonitionList;
            NomEmpAmonestacione = NomEmpAmonestacioneList;
        }

        /// <summary>
        /// Worked out from TotalRecords on every read, so it is 0 when there are no records.
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return (int)Math.Ceiling(TotalRecords / (double)SelectedRecord);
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
            // Stops at page 1, so Skip never goes negative.
            if (CurrentPage > 1)
            {
                CurrentPage--;
                await LoadData();

            }
        }

        [RelayCommand]
        private async Task NextPage()
        {
            // Stops at the last page, so the query never asks for a page beyond the data.
            if (CurrentPage < NumberOfPages)
            {
                CurrentPage++;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task LastPage()
        {
            // Math.Max keeps the page at 1 when there are no records. Page 0 would give
            // Skip((0-1)*100) = Skip(-100).
            CurrentPage = Math.Max(NumberOfPages, 1);
            await LoadData();
        }

        [RelayCommand]
        private async Task Delete()
        {
            Result = new Result();
            AutoMapper.Mapper mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
            // With nothing selected, only the message is set; no notification is raised.
            if (SelectedNomEmpAmonestacione == null)
                Result.Message = "No se ha seleccionado ningún registro";
            else
            {
                // Only the first validation error is shown, and the delete stops there.
                var validationResults = SelectedNomEmpAmonestacione.Validate(new ValidationContext(SelectedNomEmpAmonestacione)).ToList();
                if (validationResults.Count > 0)
                {
                    Result.Message = validationResults[0].ErrorMessage;
                    OpenNotification();
                    return;
                }

                using (JaltanixContext dbContext = new())
                {
                    GenericService<NomEmpAmonestacione> repository = new(dbContext);
                    // Maps the view model back to an entity with AutoMapper and deletes it through
                    // the generic service, using a context that lives only for this call.
                    bool deleteResult = await repository.DeleteAsync(mapper.Map<NomEmpAmonestacione>(SelectedNomEmpAmonestacione));
                    if (deleteResult)
                    {
                        Result.Success = true;
                        Result.Message = "Se ha eliminado con exito el registro";
                        // Reloads the page before notifying, so the view refreshes without the
                        // deleted row.
                        await LoadData();
                        OpenNotification();
                    }
                    else
                    {
                        Result.Message = "Error inesperado al actualizar el registro";
                        OpenNotification();
                    }
                }
            }
        }

        /// <summary>
        /// Raised by OpenLog once AuditoriumList has been filled.
        /// </summary>
        public event EventHandler<EventArgs>? Audit;

        //Logs
        [RelayCommand]
        public async Task GetAuditoriaAsync()
        {
            // Does nothing if no record is selected. It matches audit rows by company, by a table
            // name containing "NomEmpAmonestacione", and by the key text "IdAmonestacion=<id>",
            // for example "IdAmonestacion=45".
            if (SelectedNomEmpAmonestacione == null)
                return;

            using JaltanixContext dbContext = new();
            GenericService<Auditorium> repository = new(dbContext);
            var data = await repository.GetListAsync(
                filter: x => x.Compania.Trim() == SharedData.CiaCodigo.Trim() && x.Tabla.Contains("NomEmpAmonestacione") && x.LlavePrimaria.Trim().Equals(
                    $"IdAmonestacion={SelectedNomEmpAmonestacione.IdAmonestacion}"),
                orderBy: null,
                x => x.Usuario
            );

            // Turns the raw audit rows into view models for the log view, then raises Audit.
            AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);

            OpenLog();
        }

        protected void OpenButtonNotification()
        {
            // Tells the view that the selection changed, so it can update its buttons.
            ButtonNotification?.Invoke(this, EventArgs.Empty);
        }

        protected void OpenNotification()
        {
            // Tells the view to show the message held in Result.
            Notification?.Invoke(this, EventArgs.Empty);
        }

        protected void OpenLog()
        {
            // Tells the view to open the audit log for AuditoriumList.
            Audit(this, EventArgs.Empty);
        }
    }
}
