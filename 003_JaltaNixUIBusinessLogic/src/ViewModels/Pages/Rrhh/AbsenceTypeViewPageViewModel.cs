/*
 * Backs a paged list page for absence types. LoadData counts all rows, loads one page ordered by
 * id descending, and maps it into both TypeAusenceViewList and TypeAusenceView, while the page
 * commands move CurrentPage and then reload. Search filters the whole table and replaces only
 * TypeAusenceView, and VerificationSearch puts the loaded page back when the search text is blank.
 * Delete validates the selection, refuses types that employee absences use, deletes, reloads and
 * raises Notification on every path. The audit command gathers audit rows for the selected type
 * into AuditoriumList and then raises Audit.
 */
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class AbsenceTypeViewPageViewModel : ListPageViewModel<NomTipoAusencia, NomTipoAusenciaViewModel>
{
    /// <summary>
    /// The page (StandardListPage) deletes through the base: a type that an employee absence still
    /// uses is refused, as Delete below does.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(NomTipoAusencia entity) => RefuseInUseAsync(entity.IdTipoAusencia);

    /// <summary>
    /// Produces the Refusals.InUse message when any employee absence row carries this type id;
    /// otherwise the outcome is whatever Refusals.IfAnyAsync returns.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int idTipoAusencia) =>
        Refusals.IfAnyAsync<NomEmpAusencia>(x => x.IdTipoAusencia == idTipoAusencia, Refusals.InUse);

    [ObservableProperty] private double progressPercentage;
    /// <summary>
    /// The list on screen; a search can replace it with matching rows, or with null when nothing
    /// matches.
    /// </summary>
    [ObservableProperty] private List<NomTipoAusenciaViewModel> typeAusenceView;
    /// <summary>
    /// Holds the page loaded last, so a cleared search can return to it.
    /// </summary>
    [ObservableProperty] private List<NomTipoAusenciaViewModel> typeAusenceViewList;
    [ObservableProperty] private NomTipoAusenciaViewModel selectedTypeAusenceView;
    [ObservableProperty] private List<AuditoriumViewModel> auditoriumList;
    [ObservableProperty] private Result result;
    [ObservableProperty] private bool showProgressBar = false;
    /// <summary>
    /// Read once at construction from the shared company code, trimmed.
    /// </summary>
    [ObservableProperty] string codigoCompany = SharedData.CiaCodigo.Trim();
    /// <summary>
    /// Page size for Skip/Take and the page count; for example, 250 records at 100 per page give 3
    /// pages.
    /// </summary>
    [ObservableProperty] public int selectedRecord = 100; // Default value
    [ObservableProperty] public int currentPage = 1;
    [ObservableProperty] private int totalRecords;
    [ObservableProperty] private int numberPage;  // Total de páginas
    [ObservableProperty] private bool verBool;
    [ObservableProperty] private string textSearch = string.Empty;
    #region Evento para llamar al NotificationDialog
    public AbsenceTypeViewPageViewModel()
    {
    }

    public event EventHandler<EventArgs>? Notification;
    public event EventHandler<EventArgs>? Audit;
    public event EventHandler<EventArgs>? ButtonNotification;

    [RelayCommand]
    public void SearchAction() => TypeAusenceView = string.IsNullOrWhiteSpace(TextSearch) ? TypeAusenceView : BuscarAbsenceType(TextSearch);

    public void VerificationSearch()
    {
        // With blank text the last loaded page comes back; otherwise the current list stays.
        TypeAusenceView = string.IsNullOrWhiteSpace(TextSearch) ? TypeAusenceViewList : TypeAusenceView;
    }

    private List<NomTipoAusenciaViewModel> BuscarAbsenceType(string searchText)
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var context = new JaltanixContext();
        var absenceTypes = context.NomTipoAusencias
            ?.ToList();

        // Filters in memory over every row, not just the current page: a row matches when its id
        // text or its name contains the text, ignoring case in the current culture, so "2" matches
        // ids 2, 12 and 20.
        absenceTypes = absenceTypes?.Where(x =>
            (x.IdTipoAusencia.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
            (x.TipoAusNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)))).ToList();
        var resum = mapper.Map<List<NomTipoAusencia>?, List<NomTipoAusenciaViewModel>?>(absenceTypes);
        // Returns null instead of an empty list when nothing matches.
        return resum is not { Count: > 0 } ? null : resum;
    }

    public NomTipoAusenciaViewModel SelectedTypeAbsence
    {
        get => SelectedTypeAusenceView;
        set
        {
            // ButtonNotification fires before the backing property changes, so handlers still see
            // the previous selection in SelectedTypeAusenceView.
            VerBool = value != null;
            OpenButtonNotification();
            SelectedTypeAusenceView = value!;
        }
    }
    #endregion Evento para llamar al NotificationDialog

    #region Loads Data on the UI
    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        // Runs after GetData has refreshed TotalRecords; an empty table gives 0 pages.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        ShowProgressBar = false;
    }
    private async Task GetData()
    {
        using var dbContext = new JaltanixContext();

        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var ausenciaList = new List<NomTipoAusenciaViewModel>();

        // The total is counted separately from the page query, so it covers every row.
        TotalRecords = await dbContext.NomTipoAusencias
            .CountAsync();

        // Highest ids come first; page 3 at 100 per page skips 200 rows and takes the next 100.
        var query = await dbContext.NomTipoAusencias.OrderByDescending(tipo => tipo.IdTipoAusencia) // Ordenar por IdTipoAusencia
            .Skip((CurrentPage - 1) * SelectedRecord) // Saltar los registros de las páginas anteriores
            .Take(SelectedRecord)                     // Tomar la cantidad seleccionada
            .ToListAsync();

        TypeAusenceViewList = mapper.Map<List<NomTipoAusencia>?, List<NomTipoAusenciaViewModel>?>(query);
        // Both properties point to the same list object, which is what VerificationSearch later
        // restores.
        TypeAusenceView = TypeAusenceViewList;
    }
    #endregion Loads Data on the UI

    #region Pagination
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
        // Stays on page 1 instead of going to page 0.
        if (CurrentPage > 1)
        {
            CurrentPage--;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task NextPage()
    {
        // NumberOfPages uses TotalRecords from the last load, so a newer count only takes effect
        // after a reload.
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task LastPage()
    {
        // Math.Max keeps the page at 1 when there are no records, so the Skip offset in GetData
        // never turns negative.
        CurrentPage = Math.Max(1, NumberOfPages);
        await LoadData();
    }
    #endregion Pagination

    #region eliminar del repositorio
    /// <summary>
    /// Validates that the selected entity
    /// is not null, then deletes the entity (register)
    /// when it has no dependent data
    /// and calls the NotificationDialog
    /// </summary>

    [RelayCommand]
    public async Task Delete()
    {
        // A new Result on each call keeps an earlier success flag or message from carrying over.
        Result = new Result();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        if (SelectedTypeAusenceView is null)
        {
            Result.Message = "No se ha seleccionado ningún registro";
        }
        else
        {
            // Auto Data Validation using entity => Data Annotation 
            var validationResults = SelectedTypeAusenceView.Validate(new ValidationContext(SelectedTypeAusenceView)).ToList();
            // Only the first validation error is shown.
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }
            else
            {
                #region Relational Data validation (Tables properties)
                // Here can you validate your  RELATIONAL INFO...
                using var dbContext = new JaltanixContext();
                var repository = new GenericService<NomTipoAusencia>(dbContext);
                // Any employee absence that references this type blocks the delete, the same rule
                // that RefuseInUseAsync applies.
                var Existingvalue = dbContext.NomEmpAusencias.FirstOrDefault(x => x.IdTipoAusencia == SelectedTypeAusenceView.IdTipoAusencia);
                if (Existingvalue is null)
                {
                    // The view model is mapped back to an entity for deletion; on success the page
                    // is reloaded before the notification, so the list no longer shows the row.
                    if (await repository.DeleteAsync(mapper.Map<NomTipoAusencia>(SelectedTypeAusenceView)))
                    {
                        Result.Success = true;
                        Result.Message = "Se ha eliminado con exito el registro";
                        await LoadData();
                    }
                    else Result.Message = "Error inesperado al actualizar el registro";

                }
                else
                {
                    Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                    OpenNotification();
                    return;
                }

                #endregion Relational Data validation (Tables properties)
            }
        }
        // Reached when nothing is selected and after a delete attempt, whether it succeeded or
        // failed.
        OpenNotification();
    }

    #endregion eliminar del repositorio

    #region Auditoría

    [RelayCommand]
    public async Task GetAuditoriaAsync()
    {
        if (SelectedTypeAusenceView == null) return;

        using var dbContext = new JaltanixContext();

        var repository = new GenericService<Auditorium>(dbContext);
        // Matches rows for the current company whose table name contains "NomTipoAusencia" and
        // whose key is exactly "IdTipoAusencia=<id>"; for id 5 that key is "IdTipoAusencia=5".
        System.Linq.Expressions.Expression<Func<Auditorium, bool>> filter =
            x => x.Compania.Trim() == SharedData.CiaCodigo.Trim()
                 && x.Tabla.Contains("NomTipoAusencia")
                 && x.LlavePrimaria.Trim().Equals($"IdTipoAusencia={SelectedTypeAusenceView.IdTipoAusencia}");

            // Fetch audit data
            var data = await repository.GetListAsync(
            filter,
            null, 
            includes: x => x.Usuario);

        // Build view models from audit data using the formatting utility
        AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);

        // Raised only after AuditoriumList has been set, so the handler sees the new rows.
        OpenLog();
    }

    protected void OpenLog()
        => Audit(this, EventArgs.Empty);

    protected void OpenButtonNotification()
    {
        // Does nothing when nothing is subscribed.
        ButtonNotification?.Invoke(this, EventArgs.Empty);
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }
    #endregion Auditoría
}
