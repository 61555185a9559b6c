/*
 * Shows one page at a time of the current company's settlement records, selected by
 * SharedData.CiaCodigo. LoadData runs GetData, which fetches a page ordered by descending Id, maps
 * it with AutoMapper and attaches each row's CxcRepartidore record; LoadData then recomputes the
 * page count. The paging commands move CurrentPage and reload, and ChangeStstus moves checked rows
 * from state '1' to '2'. Outcomes reach the view through Result and the Notification event. Each
 * method that touches the database opens and disposes its own JaltanixContext.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel.DataAnnotations;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Utilities;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using Microsoft.EntityFrameworkCore;
using Mapster;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Logistics
{
    public partial class LiquidacionViewPageViewModel : ObservableObject
    {
        public LiquidacionViewPageViewModel()
        {
        }

        public event EventHandler<EventArgs>? Notification;
        public event EventHandler<EventArgs>? ButtonNotification;

        /// <summary>
        /// Only rows that are both checked and in state '1' are changed; if none match, the save
        /// has nothing to write. The method is async void, so callers cannot await it, and
        /// Notification is raised only on failure.
        /// </summary>
        public async void ChangeStstus()
        {
            var dbContext = new JaltanixContext();
            var changed = new List<LiquidacionViewModel>();

            try
            {
                Mapper mapper = new(AutoMapperConfig.CreateMap());

                foreach (var item in LiquidacionesList.Where(x => x.IsCheck && x.Estado == '1'))
                {
                    item.Estado = '2';
                    changed.Add(item);
                    Liquidacion update = mapper.Map<LiquidacionViewModel, Liquidacion>(item);
                    dbContext.Update(update);
                }

                // A single save covers every changed row. The state is set on the view models
                // before saving, so if the save throws, the changed rows are set back to '1'.
                await dbContext.SaveChangesAsync();
            }
            catch (Exception)
            {
                changed.ForEach(x => x.Estado = '1');
                Result = new Result();
                Result.Message = "Error inesperado al actualizar el registro";
                OpenNotification();
            }
            finally
            {
                dbContext?.Dispose();
            }
        }

        public void VerificationSearch()
        {
            // A blank search restores the full page list; otherwise Liquidaciones keeps the list
            // it already holds.
            Liquidaciones = string.IsNullOrWhiteSpace(TextSearch) ? LiquidacionesList : Liquidaciones;
        }

        [ObservableProperty] List<LiquidacionViewModel> liquidaciones;
        [ObservableProperty] List<LiquidacionViewModel> liquidacionesList;
        [ObservableProperty] LiquidacionViewModel selectedLiquidacion;
        [ObservableProperty] bool showProgressBar = false;
        [ObservableProperty] bool verBool = false;
        [ObservableProperty] Result result;

        /// <summary>
        /// A row selection sets the flags the view reads first: VerBool when any row is chosen,
        /// IsClose for state '5' and IsEditable for state '1', and null clears all three.
        /// ButtonNotification fires before SelectedLiquidacion is assigned, so handlers see the new
        /// flags but the previous selection.
        /// </summary>
        public LiquidacionViewModel SelectedLiquidaciones
        {
            get => SelectedLiquidacion;
            set
            {
                VerBool = value != null;
                IsClose = value?.Estado == '5';
                IsEditable = value?.Estado == '1';
                OpenButtonNotification();
                SelectedLiquidacion = value;
            }
        }

        /// <summary>
        /// SelectedRecord is the page size and CurrentPage is 1-based. At 100 per page, page 3
        /// skips 200 rows in GetData.
        /// </summary>
        [ObservableProperty] public int selectedRecord = 100;
        [ObservableProperty] public int currentPage = 1;
        [ObservableProperty] int totalRecords;
        [ObservableProperty] int numberPage;
        [RelayCommand]
        public async Task LoadData()
        {
            ShowProgressBar = true;
            await GetData();
            // Rounds up so a partial last page counts: 250 records at 100 per page gives 3 pages,
            // and 0 records gives 0.
            NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
            ShowProgressBar = false;
        }
        [ObservableProperty] double progressPercentage;
        [ObservableProperty] bool isCheckedAll;

        /// <summary>
        /// The header checkbox applies its value to every row on the current page, which is the set
        /// ChangeStstus draws from.
        /// </summary>
        partial void OnIsCheckedAllChanged(bool value) => LiquidacionesList.ForEach(x => x.IsCheck = value);

        [ObservableProperty] bool isClose;
        [ObservableProperty] bool isEditable;
        [ObservableProperty] string textSearch = string.Empty;

        private async Task GetData()
        {
            using var dbContext = new JaltanixContext();

            Mapper mapper = new(AutoMapperConfig.CreateMap());

            var liquidacionList = new List<LiquidacionViewModel>();

            // The count covers all of the company's records, not just this page, so the page count
            // spans the whole set.
            TotalRecords = dbContext.Liquidacions.Count(x => x.CiaCodigo == SharedData.CiaCodigo);
            var query = await dbContext.Liquidacions
                .Include(x => x.RutaCodigoNavigation)
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .OrderByDescending(x => x.Id)
                .Skip((CurrentPage - 1) * SelectedRecord)
                .Take(SelectedRecord)
                .ToListAsync();

            liquidacionList = mapper.Map<List<Liquidacion>, List<LiquidacionViewModel>>(query);
            // Runs one extra query per row. First throws if a row's IdRepartidor has no match, and
            // the exception passes out through LoadData.
            liquidacionList.ForEach(x => x.CxcRepartidoreView = mapper.Map<CxcRepartidore, CxcRepartidoreViewModel>(dbContext.CxcRepartidores.First(p => p.Id == x.IdRepartidor)));
            LiquidacionesList = liquidacionList;
        }

        /// <summary>
        /// Loads one record with its route and detail lines. When no Id matches, the query yields
        /// null and that null is what gets mapped.
        /// </summary>
        public async Task<LiquidacionViewModel> GetLiquidation(int id)
        {
            using var dbContext = new JaltanixContext();

            Mapper mapper = new(AutoMapperConfig.CreateMap());

            Liquidacion liquidacion = await dbContext.Liquidacions
                .Include(x => x.RutaCodigoNavigation)
                .Include(x => x.LiquidacionDetalles)
                .FirstOrDefaultAsync(x => x.Id == id);

            return mapper.Map<Liquidacion, LiquidacionViewModel>(liquidacion);
        }

        /// <summary>
        /// Uses the same rounding as NumberPage, but is computed on each read, so it reflects a
        /// changed page size before the next reload.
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
            if (CurrentPage > 1)
            {
                CurrentPage--;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task NextPage()
        {
            // At the last page, and likewise at page 1 in PreviousPage, nothing changes and no
            // reload happens.
            if (CurrentPage < NumberOfPages)
            {
                CurrentPage++;
                await LoadData();
            }
        }

        [RelayCommand]
        private async Task LastPage()
        {
            // When NumberOfPages is 0, CurrentPage stays at 1 so the Skip in GetData is never
            // negative.
            CurrentPage = Math.Max(1, NumberOfPages);
            await LoadData();
        }

        [RelayCommand]
        public async Task Delete()
        {
            Result = new Result();

            if (SelectedLiquidacion is null)
            {
                Result.Message = "No se ha seleccionado ningún registro";
                OpenNotification();

                return;
            }

            List<ValidationResult> validationResults = new List<ValidationResult>();

            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;

                OpenNotification();

                return;
            }

            using var dbContext = new JaltanixContext();
            GenericService<Liquidacion> repository = new(dbContext);

            // Converts the selection with Mapster before deleting it. On success, the page is
            // reloaded so the row disappears and the totals update.
            if (await repository.DeleteAsync(SelectedLiquidacion.Adapt<Liquidacion>()))
            {
                Result.Success = true;
                Result.Message = "Se ha eliminado con exito el registro";
                await LoadData();
            }
            else
                Result.Message = "Error inesperado al actualizar el registro";

            // Raised for both outcomes, so handlers tell them apart through Result.
            OpenNotification();
        }

        /// <summary>
        /// Both events carry empty args, so handlers read Result and the flags from the view model
        /// itself.
        /// </summary>
        protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);
        protected void OpenButtonNotification() => ButtonNotification?.Invoke(this, EventArgs.Empty);
    }
}
