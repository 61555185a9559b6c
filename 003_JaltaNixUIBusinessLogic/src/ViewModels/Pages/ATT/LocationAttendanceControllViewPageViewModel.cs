/*
 * View model for a page listing location punch records (PoncheLocalizacion) from the database in
 * pages, with text search, selection and deletion. LoadData calls GetData, which counts all rows
 * and loads one page into both ListSecundaryPoncheLocalizacion and the displayed
 * ListPoncheLocalizacion. The paging commands change CurrentPage and then reload. Search replaces
 * the displayed list with matches from the whole table, and VerificationSearch restores the saved
 * page once the search text is blank. Delete removes the selected record and reloads, and the two
 * events tell the view to show a message or update its buttons.
 */
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;
using JaltaNix.Utilities;
using System.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

public partial class LocationAttendanceControllViewPageViewModel : Base.ListPageViewModel<PoncheLocalizacion, PoncheLocalizacionViewModel>
{
    [ObservableProperty]
    private bool _showProgressBar = false;

    [ObservableProperty]
    public int selectedRecord = 100;

    [ObservableProperty]
    public int currentPage = 1;

    [ObservableProperty]
    private string _textSearch = string.Empty;

    [ObservableProperty]
    private List<PoncheLocalizacionViewModel> _listPoncheLocalizacion;

    [ObservableProperty]
    private List<PoncheLocalizacionViewModel> _listSecundaryPoncheLocalizacion;

    [ObservableProperty]
    private PoncheLocalizacionViewModel _selectedPoncheLocalizacion;

    [ObservableProperty]
    private Result _result;

    [ObservableProperty]
    private bool _verBool;

    [ObservableProperty]
    private int _totalRecords;

    [ObservableProperty]
    private int _numberPage;

    public event EventHandler<EventArgs> Notification;

    public event EventHandler<EventArgs> ButtonNotification;

    [RelayCommand]
    public void SearchAction() => ListPoncheLocalizacion = string.IsNullOrWhiteSpace(TextSearch) ? ListPoncheLocalizacion : BuscarLocalizacion(TextSearch);

    public void VerificationSearch()
    {
        // Restores the unfiltered current page only when the search box has been cleared, so any
        // active search result stays in place.
        ListPoncheLocalizacion = string.IsNullOrWhiteSpace(TextSearch) ? ListSecundaryPoncheLocalizacion : ListPoncheLocalizacion;
    }

    private List<PoncheLocalizacionViewModel>? BuscarLocalizacion(string searchText)
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Reads the entire table into memory, so the filter below runs client-side over all pages,
        // not just the loaded one.
        List<PoncheLocalizacion>? context = new JaltanixContext().PoncheLocalizacions?.ToList();

        // A record matches when its LocationId text or LocationName contains the search text,
        // ignoring case under the current culture.
        var resultList = context?.Where(x =>
                            x.LocationId.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
                            x.LocationName.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                            ).ToList();
        var listProduct = mapper.Map<List<PoncheLocalizacion>, List<PoncheLocalizacionViewModel>>(resultList);
        // Returns null rather than an empty list when nothing matches.
        return listProduct?.Count > 0 ? listProduct : null;
    }

    public PoncheLocalizacionViewModel SelectedPonche { get => SelectedPoncheLocalizacion; set
        {
            // VerBool tracks whether anything is selected. The button event fires before the new
            // value is stored, so its handlers still see the previous selection.
            VerBool = value is not null;
            OpenButtonNotification();
            SelectedPoncheLocalizacion = value!;
        } 
    }

    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;

        await GetData();

        // Example: with TotalRecords 250 and SelectedRecord 100, the page count is ceil(2.5) = 3.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);

        ShowProgressBar = false;
    }

    private async Task GetData()
    {
        using var dbContext = new JaltanixContext();
        Mapper mapper = new(AutoMapperConfig.CreateMap());
        // The count covers the whole table and feeds the page-count calculation in LoadData and
        // NumberOfPages.
        TotalRecords = await dbContext.PoncheLocalizacions.CountAsync();

        // Newest LocationId first. For example, page 3 at 100 per page skips 200 rows and takes at
        // most 100.
        var query = await dbContext.PoncheLocalizacions
                                           .OrderByDescending(adm => adm.LocationId)
                                           .Skip((CurrentPage - 1) * SelectedRecord)
                                           .Take(SelectedRecord)
                                           .ToListAsync();
        ListSecundaryPoncheLocalizacion = mapper.Map<List<PoncheLocalizacion>, List<PoncheLocalizacionViewModel>>(query);
        // Both lists refer to the same page, so clearing a search can bring it back.
        ListPoncheLocalizacion = ListSecundaryPoncheLocalizacion;
    }

    public int NumberOfPages
    {
        // Computed live, unlike NumberPage, so NextPage checks against the latest TotalRecords and
        // SelectedRecord.
        get => (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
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
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task LastPage()
    {
        // An empty table gives 0 pages. Clamping to 1 keeps the Skip offset at zero instead of
        // -100.
        CurrentPage = Math.Max(1, NumberOfPages);
        await LoadData();
    }

    [RelayCommand]
    private async Task Delete()
    {
        Result = new Result();
        Mapper mapper = new(AutoMapperConfig.CreateMap());

        if (SelectedPoncheLocalizacion is null)
        {
            Result.Message = "No se ha seleccionado ningún registro";
        }
        else
        {
            // Only the first validation error is reported, and nothing is deleted while any error
            // remains.
            var validationResults = SelectedPoncheLocalizacion.Validate(new ValidationContext(SelectedPoncheLocalizacion)).ToList();
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage!;
                OpenNotification();
                return;
            }
            using var dbContext = new JaltanixContext();

            GenericService<PoncheLocalizacion> repository = new(dbContext);

            if (await repository.DeleteAsync(mapper.Map<PoncheLocalizacionViewModel, PoncheLocalizacion>(SelectedPoncheLocalizacion)))
            {
                Result.Success = true;
                Result.Message = "Se ha eliminado con exito el registro";
                OpenNotification();
                // Reloads the current page so the deleted row disappears and the totals are
                // recomputed.
                await LoadData();
            }
            else
            {
                Result.Message = "Error inesperado al actualizar el registro";
                OpenNotification();
            }
        }
    }

    protected void OpenNotification()
    {
        // Invokes through a null check, so raising the event with no subscribers does nothing.
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void OpenButtonNotification()
    {
        ButtonNotification?.Invoke(this, EventArgs.Empty);
    }
}
