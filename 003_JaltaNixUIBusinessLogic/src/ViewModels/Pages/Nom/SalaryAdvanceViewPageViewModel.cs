/*
 * Lists a company's salary advances (NomPrestamo rows for SharedData.CiaCodigo) and deletes them
 * along with the accounting or bank document each one generated. Two paths sit side by side. The
 * inherited list flow is fed by the Query override and guarded by CheckDeleteAsync. A
 * self-contained flow does paged loading (LoadData and GetData, driven by CurrentPage and
 * SelectedRecord), free-text search (SearchAction and BuscarLoan) and a transactional Delete. Both
 * paths find the document through Cntretras and Cntreites by DocumentoGenerado and cancel it with
 * FunctionsBank, and outcomes reach the view through Result and the three notification events.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Utilities;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.FunctionsBanks;
using System.ComponentModel.DataAnnotations;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class SalaryAdvanceViewPageViewModel : ListPageViewModel<NomPrestamo, NomPrestamoViewModel>
{
    /// <summary>
    /// Employee code the page filters by (FilterEmployee); empty lists every advance of the company.
    /// </summary>
    [ObservableProperty] private string? searchText;

    /// <summary>
    /// Bound to the search command; it reloads the list through the inherited Load.
    /// </summary>
    [RelayCommand]
    private Task Search() => Load();

    /// <summary>
    /// Matches the exact employee code, not a substring: SearchText "E01" returns only advances
    /// whose EmpCod is exactly "E01", newest PrestamoId first, while null or empty returns all of
    /// the company's advances.
    /// </summary>
    protected override IQueryable<NomPrestamo> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomPrestamos.Where(x => x.CiaCodigo == SharedData.CiaCodigo && (string.IsNullOrEmpty(SearchText) || x.EmpCod == SearchText)).OrderByDescending(x => x.PrestamoId);

    /// <summary>
    /// As Delete: the accounting or bank document the advance generated is cancelled first; a
    /// refused cancellation keeps the advance.
    /// </summary>
    protected override async Task<string?> CheckDeleteAsync(NomPrestamo entity)
    {
        // Uses its own context, so the SaveChangesAsync below writes only the cancellation.
        using var dbContext = new JaltanixContext();
        var tretra = await dbContext.Cntretras.FirstOrDefaultAsync(x => x.Doctra == entity.DocumentoGenerado && x.CiaCodigo == SharedData.CiaCodigo);
        var cntreites = await dbContext.Cntreites.Where(x => x.Doctra == entity.DocumentoGenerado && x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        // An advance with no document header, or a header without lines, needs nothing cancelled,
        // so null is returned and raises no objection.
        if (tretra == null || cntreites.Count == 0) return null;
        var response = FunctionsBank.CancelAccountingOrBankDocument(tretra, cntreites, dbContext, true);
        // The cancellation's message becomes the refusal reason, and nothing is saved in that
        // case.
        if (!response.Success) return response.Message;
        await dbContext.SaveChangesAsync();
        return null;
    }

    /// <summary>
    /// True while a loan is selected; set by the SelectedLoan setter.
    /// </summary>
    [ObservableProperty]
    private bool verBool;

    [ObservableProperty]
    private List<NomPrestamoViewModel> prestamoList;

    /// <summary>
    /// List that VerificationSearch puts back once the search text is blank.
    /// </summary>
    [ObservableProperty]
    private List<NomPrestamoViewModel> prestamoView;

    [ObservableProperty]
    private NomPrestamoViewModel selectedPrestamo;

    [ObservableProperty]
    private Result result;

    [ObservableProperty]
    private bool showProgressBar = false;

    [ObservableProperty]
    private bool actionDelete = false;

    [ObservableProperty]
    private DateOnly startDate;
    [ObservableProperty]
    private DateOnly endDate;

    /// <summary>
    /// Page size used both for the Skip offset and for Take in GetData.
    /// </summary>
    [ObservableProperty]
    public int selectedRecord = 100;

    /// <summary>
    /// 1-based page number; page 3 at 100 per page skips 200 rows.
    /// </summary>
    [ObservableProperty]
    public int currentPage = 1;

    [ObservableProperty]
    private int totalRecords; //Todos los registros en la base de datos
    /// <summary>
    /// Page count stored after each LoadData; NumberOfPages computes the same value on demand.
    /// </summary>
    [ObservableProperty]
    private int numberPage;

    [ObservableProperty]
    private string textSearch = string.Empty;

    /// <summary>
    /// Raised by Delete once Result holds the outcome.
    /// </summary>
    public event EventHandler<EventArgs>? Notification;
    /// <summary>
    /// Raised by the SelectedLoan setter on every assignment.
    /// </summary>
    public event EventHandler<EventArgs>? ButtonNotification;
    /// <summary>
    /// Raised during Delete before any document is cancelled or row removed.
    /// </summary>
    public event EventHandler<EventArgs>? DeleteNotification;

    [RelayCommand]
    public void SearchAction() => PrestamoList = string.IsNullOrWhiteSpace(TextSearch) ? PrestamoList : BuscarLoan(TextSearch);
    public void VerificationSearch()
    {
        // A non-blank text keeps the current list, so clearing the box is what brings PrestamoView
        // back.
        PrestamoList = string.IsNullOrWhiteSpace(TextSearch) ? PrestamoView : PrestamoList;
    }

    private List<NomPrestamoViewModel>? BuscarLoan(string searchText)
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Reads every advance of the company into memory and filters in C#, so each search scans
        // the company's whole set rather than one page.
        var listprestamos = new JaltanixContext().NomPrestamos?.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToList();
        // A row matches when the search text is a case-insensitive substring of its id, date,
        // employee code or amount as text under the current culture; "25" matches PrestamoId 125
        // and also an amount of 250.
        listprestamos = listprestamos?.Where(x =>
                          x.PrestamoId.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                          x.PreFecha.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                          x.EmpCod.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                          x.PreMonto.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
        var model = mapper.Map<List<NomPrestamoViewModel>>(listprestamos);
        // An empty match set yields null instead of an empty list.
        return model?.Count > 0 ? model : null;
    }
    


    public NomPrestamoViewModel? SelectedLoan
    {
        get => SelectedPrestamo;
        set
        {
            // VerBool and ButtonNotification come before SelectedPrestamo is set, so a handler of
            // that event still reads the previous selection while VerBool already reflects the new
            // one.
            VerBool = value != null;
            OpenButtonNotification();
            SelectedPrestamo = value;
        }

    }

    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        // Example: 250 records at 100 per page gives ceil(2.5) = 3 pages.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        ShowProgressBar = false;
    }

    private Task GetData()
    {

        using var dbContext = new JaltanixContext();

        // Only the current page is read: (CurrentPage - 1) * SelectedRecord rows are skipped, then
        // SelectedRecord rows taken.
        PrestamoList = new Mapper(AutoMapperConfig.CreateMap()).Map<List<NomPrestamoViewModel>>(dbContext.NomPrestamos
                                                                                     ?.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                                                                                     .Skip((CurrentPage - 1) * SelectedRecord)
                                                                                     .Take(selectedRecord)
                                                                                     .ToList());
        // Counts all of the company's advances, not just the page, to feed the page count.
        TotalRecords = dbContext.NomPrestamos?.Where(x => x.CiaCodigo == SharedData.CiaCodigo)?.Count() ?? 0;
        // All work above runs synchronously; the returned task is already complete.
        return Task.CompletedTask;
    }

    public int NumberOfPages => (int)Math.Ceiling((double)TotalRecords / SelectedRecord);

    [RelayCommand]
    async Task FirstPage()
    {
        CurrentPage = 1;
        await LoadData();
    }

    [RelayCommand]
    async Task PreviousPage()
    {
        // Does nothing on the first page.
        if (CurrentPage > 1)
        {
            CurrentPage--;
            await LoadData();
        }

    }

    [RelayCommand]
    async Task NextPage()
    {
        // NumberOfPages uses TotalRecords from the last load, so rows added or removed since then
        // count only after a reload.
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadData();
        }

    }

    [RelayCommand]
    async Task LastPage()
    {
        // With no records NumberOfPages is 0, so CurrentPage stays at least 1 to keep the offset
        // (CurrentPage - 1) * SelectedRecord from turning negative.
        CurrentPage = Math.Max(NumberOfPages, 1);
        await LoadData();
    }

    [RelayCommand]
    public async Task Delete()
    {
        Result = new Result();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        if (SelectedPrestamo == null)
        {
            // Returns without raising Notification, so the view sees this only through Result.
            Result.Message = "No se ha seleccionado ningún registro";
            return;
        }

        using (var dbContext = new JaltanixContext())
        {
            // RepeatableRead keeps rows read inside this transaction from being changed by others
            // until commit or rollback.
            using var transaction = dbContext.Database.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
            try
            {
                // The first validation error is kept here but acted on only after the document
                // step below.
                var validationResults = SelectedPrestamo.Validate(new ValidationContext(SelectedPrestamo)).ToList();
                if (validationResults.Count > 0)
                {
                    Result.Message = validationResults[0].ErrorMessage;
                }
                SelectedPrestamo!.Validate(new ValidationContext(SelectedPrestamo));
                var repository = new GenericService<NomPrestamo>(dbContext);

                OpenDeleteNotification();

                // Same lookup as CheckDeleteAsync, keyed by the advance's DocumentoGenerado and
                // the current company.
                var tretra = dbContext.Cntretras.FirstOrDefault(x => x.Doctra == SelectedPrestamo.DocumentoGenerado && x.CiaCodigo == SharedData.CiaCodigo);

                var cntreites = dbContext.Cntreites.Where(x => x.Doctra == SelectedPrestamo.DocumentoGenerado && x.CiaCodigo == SharedData.CiaCodigo).ToList();
                
                // As in CheckDeleteAsync, cancellation runs only when a header and at least one
                // line exist.
                if (tretra != null && cntreites.Count > 0)
                {
                    var response = FunctionsBank.CancelAccountingOrBankDocument(tretra, cntreites, dbContext, true);
                    if (!response.Success)
                    {
                        Result.Success = false;
                        Result.Message = response.Message;
                        // A refused cancellation rolls back and keeps the advance.
                        transaction.Rollback();
                        OpenNotification();
                        return;
                    }
                }

                // A validation error also rolls back and notifies, so the advance stays.
                if(validationResults.Count > 0)
                {
                    Result.Success = false;
                    Result.Message = validationResults[0].ErrorMessage;
                    transaction.Rollback();
                    OpenNotification();
                    return;
                }
                // The view model is mapped to a fresh entity; EF Core's Remove attaches it as
                // Deleted, so the row is matched by its key values.
                dbContext.NomPrestamos.Remove(mapper.Map<NomPrestamo>(SelectedPrestamo));
                Result.Message = "Registro eliminado con exito!";
                Result.Success = true;
                await dbContext.SaveChangesAsync();
                // Notification fires after SaveChangesAsync but before the commit; LoadData after
                // the commit refreshes the current page.
                OpenNotification();
                await transaction.CommitAsync();
                await LoadData();
            }
            catch (Exception)
            {
                // Any exception, from the lookups, the cancellation or the save, ends here with a
                // generic message, a notification and a rollback.
                Result.Success = false;
                Result.Message = "Error inesperado al actualizar el registro";
                OpenNotification();
                await transaction.RollbackAsync();
                return;
            }
        }
    }

    protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);
    protected void OpenButtonNotification() => ButtonNotification?.Invoke(this, EventArgs.Empty);
    protected void OpenDeleteNotification() => DeleteNotification?.Invoke(this, EventArgs.Empty);
}
