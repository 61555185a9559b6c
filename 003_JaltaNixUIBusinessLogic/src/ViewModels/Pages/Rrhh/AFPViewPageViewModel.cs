/*
 * Loads NomAdmFondosp rows a page at a time, maps them to NomAdmFondospViewModel with AutoMapper,
 * and exposes them for display, search, deletion and audit lookup. LoadData fills ListAdmFondosp
 * with the current page and copies it into NomAdmFondosp, which is the list that search replaces
 * and VerificationSearch restores. The paging commands change CurrentPage and then reload, while
 * SelectedRecord sets the page size. Delete and GetAuditoriaAsync work on SelectedNomAdmFondosp
 * and report back through the Notification and Audit events.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class AFPViewPageViewModel : ListPageViewModel<NomAdmFondosp, NomAdmFondospViewModel>
{
    #region Variables List
    /// <summary>
    /// The list shown to the user: either the current page or the latest search results.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private List<NomAdmFondospViewModel>? nomAdmFondosp;

    /// <summary>
    /// The unfiltered current page, kept so that clearing the search text can restore it.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private List<NomAdmFondospViewModel>? listAdmFondosp;

    [ObservableProperty]
    [NotNull]
    private NomAdmFondospViewModel? selectedNomAdmFondosp;

    [ObservableProperty]
    [NotNull]
    private List<AuditoriumViewModel>? auditoriumList;

    [ObservableProperty]
    private double progressPercentage;

    [ObservableProperty]
    private bool showProgressBar = false;

    /// <summary>
    /// Filled by Delete before Notification is raised, so handlers can read Success and Message.
    /// </summary>
    [ObservableProperty]
    [NotNull]
    private Result? result;

    [ObservableProperty]
    private bool verBool;
    #endregion

    /// <summary>
    /// Page size; Skip and Take in GetData and both page-count formulas divide by it.
    /// </summary>
    [ObservableProperty]
    public int selectedRecord = 100;

    [ObservableProperty]
    public int currentPage = 1;

    [ObservableProperty]
    private int totalRecords;

    [ObservableProperty]
    private int numberPage;

    [ObservableProperty]
    [NotNull]
    private string? textSearch = string.Empty;

    public event EventHandler<EventArgs>? Notification;

    public event EventHandler<EventArgs>? ButtonNotification;

    public event EventHandler<EventArgs>? Audit;

    #region Search
    [RelayCommand]
    public void SearchAction() => NomAdmFondosp = string.IsNullOrWhiteSpace(TextSearch) ? NomAdmFondosp : BuscarNomAdmFondoP(TextSearch);
    public void VerificationSearch()
    {
        // Once the text is cleared, the unfiltered page comes back; otherwise the search results
        // stay.
        NomAdmFondosp = String.IsNullOrWhiteSpace(TextSearch) ? ListAdmFondosp : NomAdmFondosp;
    }
    private List<NomAdmFondospViewModel>? BuscarNomAdmFondoP(string searchText)
    {

        var config = AutoMapperConfig.CreateMap();
        var mapper = new Mapper(config);

        // ToList loads the whole table before the Where runs, so the search covers every row
        // rather than only the loaded page. It matches on the id or the name, ignoring case.
        List<NomAdmFondosp>? resultados =
            (new JaltanixContext()
                            .NomAdmFondosps
                            ?.ToList()
                            ?.Where(x =>
                                x.AdmFondosId.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                                x.AdmFondoNombre.ToString()!.Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                            )
                            .ToList()
            )!;

        var resultadosMapeados = mapper.Map<List<NomAdmFondosp>, List<NomAdmFondospViewModel>>(resultados);
        // Returns null instead of an empty list when nothing matches, and that null becomes the
        // displayed list.
        return resultadosMapeados is { Count: > 0 } ? resultadosMapeados : null;
    }
    #endregion

    public NomAdmFondospViewModel SelectedFondo
    {
        get => SelectedNomAdmFondosp;
        set
        {
            // VerBool and ButtonNotification are updated before the backing field changes, so
            // handlers that read SelectedNomAdmFondosp still see the old selection.
            VerBool = (value != null);
            OpenButtonNotification();
            SelectedNomAdmFondosp = value;
        }
    }


    #region Load and Pagination
    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;
        await GetData();
        // For example, 250 records with a page size of 100 give Ceiling(2.5) = 3 pages.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        ShowProgressBar = false;
    }
    private async Task GetData()
    {
        using var dbContext = new JaltanixContext();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        // The total is counted over the whole table, separately from the page query.
        TotalRecords = await dbContext
                                .NomAdmFondosps
                                .CountAsync();

        // Rows are newest id first. On page 3 with a page size of 100, Skip(200) and Take(100)
        // return rows 201 to 300 of that order.
        List<NomAdmFondosp> query = await dbContext.NomAdmFondosps
                                             .OrderByDescending(adm => adm.AdmFondosId)
                                             .Skip((CurrentPage - 1) * SelectedRecord)
                                             .Take(SelectedRecord)
                                             .ToListAsync();

        ListAdmFondosp = mapper.Map<List<NomAdmFondosp>, List<NomAdmFondospViewModel>>(query);

        NomAdmFondosp = ListAdmFondosp;
    }

    /// <summary>
    /// Uses the same formula as NumberPage but is computed on each read from the current
    /// TotalRecords and SelectedRecord.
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
        // Moving forward stops at the last page, for example 3 when there are 250 records at 100
        // per page.
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task LastPage()
    {
        // With zero records NumberOfPages is 0, so CurrentPage is held at 1 and the skip in GetData
        // stays non-negative.
        CurrentPage = Math.Max(1, NumberOfPages);
        await LoadData();
    }
    #endregion

    #region Delete
    [RelayCommand]
    private async Task Delete()
    {
        Result = new Result();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        if (SelectedNomAdmFondosp == null)
        {
            Result.Message = "No se ha seleccionado ningún registro";
        }
        else
        {
            // A failed validation shows only its first error message and stops the delete.
            var validationResults = SelectedNomAdmFondosp.Validate(new ValidationContext(SelectedNomAdmFondosp)).ToList();
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage!;
                OpenNotification();
                return;
            }

            using var dbContext = new JaltanixContext();
            GenericService<NomAdmFondosp> repository = new(dbContext);
            // The view model is mapped back to the entity before being passed to the delete.
            if (await repository.DeleteAsync(mapper.Map<NomAdmFondospViewModel, NomAdmFondosp>(SelectedNomAdmFondosp)))
            {
                Result.Success = true;
                Result.Message = "Se ha eliminado con exito el registro";
                OpenNotification();
                // Reloading refreshes the page and TotalRecords after the row is removed.
                await LoadData();
            }
            else
            {
                Result.Message = "Error inesperado al actualizar el registro";
                OpenNotification();
            }
        }
    }
    #endregion

    #region Audit
    [RelayCommand]
    public async Task GetAuditoriaAsync()
    {
        if (SelectedNomAdmFondosp is null) return;

        using var dbContext = new JaltanixContext();

        GenericService<Auditorium> repository = new(dbContext);

        // Matches audit rows for the current company whose table name contains NomAdmFondosp and
        // whose key text equals, for example, "AdmFondosId=7".
        System.Linq.Expressions.Expression<Func<Auditorium, bool>> filter = x =>
            x.Compania.Trim() == SharedData.CiaCodigo.Trim() &&
            x.Tabla.Contains("NomAdmFondosp") &&
            x.LlavePrimaria.Trim().Equals($"AdmFondosId={SelectedNomAdmFondosp.AdmFondosId}");

        // Usuario is included so the audit formatting can read the related user.
        var data = await repository.GetListAsync(filter, null, x => x.Usuario!);

        AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);

        OpenLog();
    }
    #endregion

    #region Open Notification
    protected void OpenLog() => Audit!(this, EventArgs.Empty);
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
