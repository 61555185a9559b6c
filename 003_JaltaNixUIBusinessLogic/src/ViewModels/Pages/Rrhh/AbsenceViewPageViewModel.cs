/*
 * Backs the list page of absences for the current company (SharedData.CiaCodigo). It loads one
 * page of absences at a time into view-model rows, lets the user filter by text, page through
 * results, delete the selected absence and view its audit trail. GetData fills EmpAusenciasList
 * and EmpAusencias with the same page. SearchAction swaps EmpAusencias for a text match across all
 * of the company's absences, and VerificationSearch restores the page when the search box is
 * blank. Paging commands move CurrentPage and call LoadData, while results reach the view through
 * the Notification, ButtonNotification and Audit events.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using System.Linq.Expressions;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class AbsenceViewPageViewModel : ListPageViewModel<NomEmpAusencia, NomEmpAusenciaViewModel>
    {
        /// <summary>
        /// The page (StandardListPage) lists the company's absences newest first, as GetData does.
        /// </summary>
        protected override IQueryable<NomEmpAusencia> Query(JaltanixContext context, FilterCriteria criteria) =>
            context.NomEmpAusencias.Include(x => x.NomEmpleado).Include(x => x.IdTipoAusenciaNavigation)
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdAusencia);

        /// <summary>
        /// Clears both navigation references on the entity being checked and always returns a null
        /// message.
        /// </summary>
        protected override Task<string?> CheckDeleteAsync(NomEmpAusencia entity)
        {
            (entity.NomEmpleado, entity.IdTipoAusenciaNavigation) = (null!, null!);
            return Task.FromResult<string?>(null);
        }

        #region  ========  Propiedades  ========

        /// <summary>
        /// Rows currently bound to the list; holds either the loaded page or the result of a text
        /// search.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private List<NomEmpAusenciaViewModel> empAusencias;

        /// <summary>
        /// The last page loaded by GetData, kept so VerificationSearch can put it back once the
        /// search text is cleared.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private List<NomEmpAusenciaViewModel> empAusenciasList;
        /// <summary>
        /// Read by Delete and GetAuditoriaAsync; SelectedAusencia writes it after raising
        /// ButtonNotification.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private NomEmpAusenciaViewModel selectedEmpAusencia;

        /// <summary>
        /// Audit rows for the selected absence, filled by GetAuditoriaAsync before Audit is raised.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        private List<AuditoriumViewModel> auditoriumList;

        [ObservableProperty]
        [NotNull]
        private string textSearch = string.Empty;

        /// <summary>
        /// Set true at the start of LoadData and false after GetData completes.
        /// </summary>
        [ObservableProperty]
        private bool showProgressBar = false;

        /// <summary>
        /// True when SelectedAusencia was last set to a non-null row.
        /// </summary>
        [ObservableProperty]
        private bool verBool = false;

        /// <summary>
        /// Computed against TotalRecords, not the page size; with 250 records the first 100-row
        /// page ends at 40.
        /// </summary>
        [ObservableProperty]
        double progressPercentage = 0;

        /// <summary>
        /// Replaced by a new instance on each Delete; carries the message and success flag that
        /// Notification handlers show.
        /// </summary>
        [ObservableProperty]
        [NotNull]
        Result result;

        /// <summary>
        /// Page size used by Skip/Take and by the page-count math; defaults to 100 rows.
        /// </summary>
        [ObservableProperty]
        public int selectedRecord = 100;

        /// <summary>
        /// One-based page index; page 3 with 100 rows skips the first 200 records.
        /// </summary>
        [ObservableProperty]
        public int currentPage = 1;

        /// <summary>
        /// Count of all absences for the company, not just the loaded page.
        /// </summary>
        [ObservableProperty]
        private int totalRecords;


        /// <summary>
        /// Set by LoadData with the same formula NumberOfPages uses.
        /// </summary>
        [ObservableProperty]
        private int numberPage;


        #endregion  ========================



        #region ========  Constructor  ========
        public AbsenceViewPageViewModel() { }
        #endregion  ========  Constructor  ========



        #region ========  eventos  ========
        /// <summary>
        /// Raised at the end of Delete, and early when validation fails, so the view can show
        /// Result.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;
        /// <summary>
        /// Raised on every set of SelectedAusencia, including a set to null.
        /// </summary>
        public event EventHandler<EventArgs> ButtonNotification;
        /// <summary>
        /// Raised through OpenLog once GetAuditoriaAsync has filled AuditoriumList.
        /// </summary>
        public event EventHandler<EventArgs> Audit;
        #endregion  ========  eventos   ========


        #region ========  Buscar por texto  ========

        /// <summary>
        /// Blank search text leaves the list unchanged; otherwise EmpAusencias becomes the matches,
        /// or null when BuscarAbsence finds none.
        /// </summary>
        [RelayCommand]
        public void SearchAction() => EmpAusencias = string.IsNullOrWhiteSpace(TextSearch) ? EmpAusencias : BuscarAbsence(TextSearch);
        public void VerificationSearch()
        {
            // Restores the loaded page only when the search box is blank; a non-blank box keeps
            // the current matches.
            EmpAusencias = string.IsNullOrWhiteSpace(TextSearch) ? EmpAusenciasList : EmpAusencias;
        }
        #endregion  ========  Buscar por texto  ========



        #region  ========  Metodo que filtra,(busca)  ========
        /// <summary>
        /// Searches all of the company's absences, not only the loaded page, and builds its own
        /// mapper and context on every call.
        /// </summary>
        private List<NomEmpAusenciaViewModel> BuscarAbsence(string searchText)
        {
            var configuration = AutoMapperConfig.CreateMap();
            var mapper = new Mapper(configuration);

            var dbContext = new JaltanixContext();

            // Loads every absence of the company with its employee and absence type at once; the
            // text filter below runs in memory on this list.
            var data = dbContext.NomEmpAusencias?.Where(x => x.CiaCodigo == SharedData.CiaCodigo).Include(x => x.NomEmpleado)
                .Include(x => x.IdTipoAusenciaNavigation).ToList();
            List<NomEmpAusenciaViewModel>? dataMap = null;

            if (data != null)
            {
                // A row matches when the text appears, case-insensitively under the current
                // culture, in the string form of the id, employee code, employee name, start or
                // end date, or absence-type name; "12" matches id 112 as well as employee code
                // 1200.
                List<NomEmpAusencia> resultList = data.Where(x => x.IdAusencia.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    || x.EmpCod.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    || x.NomEmpleado.EmpNom.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    || x.AusFecha.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    || x.AusFechaf.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                    || x.IdTipoAusenciaNavigation.TipoAusNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();

                dataMap = mapper.Map<List<NomEmpAusencia>, List<NomEmpAusenciaViewModel>>(resultList);
            }
            // An empty match list comes back as null rather than as an empty list.
            return dataMap?.Count > 0 ? dataMap : null;
        }
        #endregion  ========  Metodo que filtra,(busca)  ========


        #region  ========  Ejecutar el selections view model  ========

        public NomEmpAusenciaViewModel SelectedAusencia
        {
            get => SelectedEmpAusencia;
            set
            {
                VerBool = value != null;
                // The event fires before SelectedEmpAusencia is updated, so handlers that read it
                // still see the previous row.
                OpenButtonNotification();// envia a la vista open dialog Form
                SelectedEmpAusencia = value;
            }
        }


        #endregion  ========  Ejecutar el selections view model    ========


        #region  ========  Cargar Datos  ========

        [RelayCommand]
        public async Task LoadData()
        {
            ShowProgressBar = true;

            await GetData();
            // Rounds up so a partial page counts; 250 records at 100 per page gives 3 pages.
            NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);

            ShowProgressBar = false;
        }



        private async Task GetData()
        {
            using (JaltanixContext _dbContext = new JaltanixContext())
            {
                var ausencias = new List<NomEmpAusenciaViewModel>();

                // Obtiene el total de registros (para calcular las páginas)
                TotalRecords = await _dbContext.NomEmpAusencias.Where(x => x.CiaCodigo == SharedData.CiaCodigo).CountAsync();

                // Newest absences first, the same order Query uses, so Skip/Take cuts consistent
                // pages.
                var query = _dbContext.NomEmpAusencias.Where(NomEmpAusencia => NomEmpAusencia.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
                    .OrderByDescending(NomEmpAusencia => NomEmpAusencia.IdAusencia);

                // Projecting the employee and absence type in the same query brings them back
                // without separate loads; page 2 at 100 rows reads records 101 to 200.
                var list = await query.Select(NomEmpAusencia => new
                {
                    NomEmpAusencia,
                    NomEmpAusencia.NomEmpleado,
                    NomEmpAusencia.IdTipoAusenciaNavigation
                })
                    .Skip((CurrentPage - 1) * SelectedRecord)
                    .Take(SelectedRecord)
                    .ToListAsync();

                int index = 0;

                foreach (var item in list)
                {
                    // Copies only the listed employee and absence-type fields into new objects, so
                    // their other properties stay at default values in the row.
                    NomEmpAusenciaViewModel model = new NomEmpAusenciaViewModel()
                    {
                        CiaCodigo = item.NomEmpAusencia.CiaCodigo,
                        EmpCod = item.NomEmpAusencia.EmpCod,
                        AusFecha = item.NomEmpAusencia.AusFecha,
                        AusFechaf = item.NomEmpAusencia.AusFechaf,
                        IdAusencia = item.NomEmpAusencia.IdAusencia,
                        AusNotificada = item.NomEmpAusencia.AusNotificada,
                        IdTipoAusencia = item.NomEmpAusencia.IdTipoAusencia,
                        ConfiguracionDias = item.NomEmpAusencia.ConfiguracionDias,
                        AusNota = item.NomEmpAusencia.AusNota,
                        NomEmpleado = new NomEmpleado()
                        {
                            EmpNom = item.NomEmpleado.EmpNom,

                            EmpImagen = item.NomEmpleado.EmpImagen,
                            EmpCod = item.NomEmpleado.EmpCod,
                            DepCodigo = item.NomEmpleado.DepCodigo,
                            CiaCodigo = item.NomEmpleado.CiaCodigo,
                            EmpCargo = item.NomEmpleado.EmpCargo,
                        },
                        IdTipoAusenciaNavigation = new NomTipoAusencia
                        {

                            IdTipoAusencia = item.NomEmpAusencia.IdTipoAusenciaNavigation.IdTipoAusencia,
                            TipoAusNombre = item.NomEmpAusencia.IdTipoAusenciaNavigation.TipoAusNombre

                        }
                        ,
                    };
                    index++;

                    ausencias.Add(model);

                    ProgressPercentage = ((double)index / (double)TotalRecords) * 100;
                }

                // Both properties end up pointing at one list; a later search replaces
                // EmpAusencias but leaves EmpAusenciasList intact.
                this.EmpAusenciasList = ausencias.ToList();
                this.EmpAusencias = EmpAusenciasList;
            }
        }
        #endregion  ========  Cargar Datos  ========


        #region  ========  Paginacion con dos formas  ========

        // Paginación más simple, es forma casera
        public int NumberOfPages
        {
            // Zero records gives 0 pages, which NextPage treats as having no page to move to.
            get
            {
                // Calcula el número total de páginas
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
            // Does nothing on the first page, so no reload happens.
            if (CurrentPage > 1)
            {
                CurrentPage--;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task NextPage()
        {
            // Stops at the last page, computed from TotalRecords of the most recent load.
            if (CurrentPage < NumberOfPages)
            {
                CurrentPage++;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task LastPage()
        {
            // When there are no records NumberOfPages is 0, so CurrentPage stays at 1 to keep the
            // Skip in GetData from getting a negative count.
            CurrentPage = Math.Max(1, NumberOfPages);
            await LoadData();
        }

        #endregion  ========  Paginacion con dos formas  ========


        #region ========  Eliminar datos  ========

        [RelayCommand]
        public async Task Delete()
        {
            // A fresh Result so messages from an earlier delete do not carry over.
            Result = new Result();
            var configuration = AutoMapperConfig.CreateMap();
            var mapper = new Mapper(configuration);

            // With no selection only the message is set; the notification at the end still fires.
            if (SelectedEmpAusencia == null) Result.Message = "No se ha seleccionado ningún registro";
            else
            {
                // Only the first validation error is shown, and the method returns before touching
                // the database.
                var validationResults = SelectedEmpAusencia.Validate(new ValidationContext(SelectedEmpAusencia)).ToList();
                if (validationResults.Count > 0)
                {
                    Result.Message = validationResults[0].ErrorMessage;
                    OpenNotification();
                    return;
                }
                using (var dbContext = new JaltanixContext())
                {

                    GenericService<NomEmpAusencia> repository = new GenericService<NomEmpAusencia>(dbContext);
                    // The selected row is mapped back to an entity for the repository; its boolean
                    // result decides which message is shown.
                    var deleteResult = await repository.DeleteAsync(mapper.Map<NomEmpAusencia>(SelectedEmpAusencia));

                    if (deleteResult)
                    {
                        Result.Success = true;
                        Result.Message = "Se ha eliminado con exito el registro";
                        // Reloads the current page so the deleted row disappears and TotalRecords
                        // and NumberPage are refreshed.
                        await LoadData();
                    }
                    else Result.Message = "Error inesperado al actualizar el registro";
                }
            }
            OpenNotification();

        }

        #endregion  ========  Eliminar datos  ========


        #region  ========  open notification  ==========

        /// <summary>
        /// Builds the detail report for SelectedItem; with nothing selected the task completes with
        /// a null table.
        /// </summary>
        public Task<DataTable> ReportData() =>
            SelectedItem == null ? Task.FromResult<DataTable>(null!) : AbsenceDetailReportData.BuildAsync(SelectedItem);

        protected void OpenLog()
        {
            Audit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Obtiene la auditoria del registro seleccionado.
        /// </summary>
        [RelayCommand]
        public async Task GetAuditoriaAsync()
        {
            // Without a selection nothing is loaded and Audit is not raised.
            if (SelectedEmpAusencia == null)
                return;

            using var dbContext = new JaltanixContext();
            var repository = new GenericService<Auditorium>(dbContext);
            // Matches audit rows on the trimmed company code, a table name containing
            // "NomEmpAusencia", and a key string such as "IdAusencia=57" for absence 57.
            Expression<Func<Auditorium, bool>> filter = x => x.Compania.Trim() == SharedData.CiaCodigo.Trim()
                && x.Tabla.Contains(nameof(NomEmpAusencia))
                && x.LlavePrimaria.Trim().Equals(
                    string.Format("IdAusencia={0}", SelectedEmpAusencia.IdAusencia));

            var data = await repository.GetListAsync(
                filter, null,
                x => x.Usuario);

            // When the repository returns null, AuditoriumList keeps its previous content and
            // Audit is not raised.
            if (data == null)
                return;

            AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);
            OpenLog();
        }

        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
        protected void OpenButtonNotification()
        {
            ButtonNotification?.Invoke(this, EventArgs.Empty);
        }

        #endregion  ==========  open notification  =========
    }
}
