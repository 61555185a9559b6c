/*
 * View model for a sanction-type list page: it reads pages of sanction types from the database,
 * filters them by text, deletes the selected type unless an employee sanction refers to it, and
 * loads audit entries for the selected type. LoadDatas counts the rows and fetches the page given
 * by CurrentPage and SelectedRecord, then puts that page in both ViewTypeSanctions and
 * ListTypeSanctions. A search replaces only ListTypeSanctions, and VerificationSearch puts the
 * stored page back once the search text is empty. Outcomes are reported by raising the
 * Notification, ButtonNotification and Audit events rather than by showing anything itself.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

using AutoMapper;

using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Utilities;

using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class SanctionsTypeViewPageViewModel : ListPageViewModel<NomTipoSancione, NomTipoSancioneViewModel>
{
    /// <summary>
    /// The page (StandardListPage) deletes through the base: a type an employee sanction uses is
    /// refused, as Delete below does.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(NomTipoSancione entity) => RefuseInUseAsync(entity.IdTipoSancion);

    /// <summary>
    /// Passes Refusals.IfAnyAsync a predicate that matches any NomEmpSancione carrying the same
    /// IdTipoSancion, together with Refusals.InUse, so a refusal depends on whether an employee
    /// sanction still uses the id.
    /// </summary>
    internal static Task<string?> RefuseInUseAsync(int id) => Refusals.IfAnyAsync<NomEmpSancione>(x => x.IdTipoSancion == id, Refusals.InUse);


    [ObservableProperty] private List<AuditoriumViewModel> auditoriumList;
    #region Properties
    [ObservableProperty] private bool showProgressBar = false;
    [ObservableProperty] private bool verBool = false;
    [ObservableProperty] private List<NomTipoSancioneViewModel> listTypeSanctions;
    [ObservableProperty] private List<NomTipoSancioneViewModel> viewTypeSanctions;
    [ObservableProperty] private double progressPercentage;
    [ObservableProperty] private NomTipoSancioneViewModel selectedTypeTypeSanctions;
    [ObservableProperty] private Result result;
    /// <summary>
    /// SelectedRecord is the page size and CurrentPage is 1-based; GetData skips (CurrentPage - 1)
    /// * SelectedRecord rows, so page 3 with the default 100 skips 200 rows.
    /// </summary>
    [ObservableProperty] public int selectedRecord = 100;
    [ObservableProperty] public int currentPage = 1;
    [ObservableProperty] private int totalRecords;
    [ObservableProperty] private int numberPage;
    [ObservableProperty] private string textSearch = string.Empty;
    #endregion

    #region Relay Commands
    /// <summary>
    /// Blank search text leaves the list as it is; otherwise the filtered list replaces it, and
    /// that list is null when nothing matches.
    /// </summary>
    [RelayCommand]
    public void SearchAction() => ListTypeSanctions = string.IsNullOrWhiteSpace(TextSearch) ? ListTypeSanctions : BuscarSantioncsType(TextSearch);
    #endregion
    #region Methods
    public void VerificationSearch()
    {
        // When the search box is cleared, the page last loaded by GetData is shown again; with
        // text present nothing changes.
        ListTypeSanctions = string.IsNullOrWhiteSpace(TextSearch) ? ViewTypeSanctions : ListTypeSanctions;
    }
    private List<NomTipoSancioneViewModel> BuscarSantioncsType(string searchText)
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var dbContext = new JaltanixContext();
        // Loads the whole table into memory, so the filter below runs on the client rather than in
        // the query.
        var list = dbContext.NomTipoSanciones?.ToList();
        if (list is not null)
        {
            // A row matches if its id, name or note contains the text, ignoring case under the
            // current culture; for example "12" matches ids 12, 112 and 120.
            list = list.Where(x => x.IdTipoSancion.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                     || x.TipoSanNombre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                     || x.TipoSanNota.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
        }
        var drivers = mapper.Map<List<NomTipoSancione>, List<NomTipoSancioneViewModel>>(list);
        // An empty result becomes null, not an empty list.
        return drivers is not null && drivers.Count > 0 ? drivers : null;
    }

    #endregion
    #region Events
    public event EventHandler<EventArgs> Notification;
    public event EventHandler<EventArgs> ButtonNotification;
    public event EventHandler<EventArgs> Audit;
    /// <summary>
    /// The setter raises ButtonNotification before it stores the value, so handlers still read the
    /// previous selection through SelectedTypeTypeSanctions; VerBool is true only while something
    /// is selected.
    /// </summary>
    public NomTipoSancioneViewModel SelectedType
    {
        get => SelectedTypeTypeSanctions;
        set
        {

            VerBool = value is not null;
            OpenButtonNotification();
            SelectedTypeTypeSanctions = value;
        }
    }
    #endregion
    #region Relay Commands
    [RelayCommand]
    public async Task LoadDatas()
    {
        ShowProgressBar = true;
        await GetData();
        // Rounds up so a partial last page counts; for example 250 rows at 100 per page gives 3
        // pages.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        ShowProgressBar = false;
    }

    private async Task GetData()
    {
        using var dbContext = new JaltanixContext();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        TotalRecords = await dbContext.NomTipoSanciones.CountAsync();
        // Because the later OrderByDescending becomes the primary sort, each page comes out in
        // descending IdTipoSancion order.
        var query = await dbContext.NomTipoSanciones
        .OrderBy(san => san.IdTipoSancion)
        .OrderByDescending(san => san.IdTipoSancion)
        .Skip((CurrentPage - 1) * SelectedRecord)
        .Take(SelectedRecord)
        .ToListAsync();

        ViewTypeSanctions = mapper.Map<List<NomTipoSancione>, List<NomTipoSancioneViewModel>>(query);
        ListTypeSanctions = ViewTypeSanctions;

    }
    /// <summary>
    /// Uses the TotalRecords from the last load, and is 0 for an empty table.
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
        await LoadDatas();
    }
    [RelayCommand]
    private async Task PreviousPage()
    {
        if (CurrentPage > 1)
        {
            CurrentPage--;
            await LoadDatas();
        }
    }

    [RelayCommand]
    private async Task NextPage()
    {
        // Stops at the last page known from the previous count.
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadDatas();
        }

    }

    [RelayCommand]
    private async Task LastPage()
    {
        // An empty table makes NumberOfPages 0, so CurrentPage is kept at 1 at least to keep the
        // Skip offset non-negative.
        CurrentPage = Math.Max(1, NumberOfPages);
        await LoadDatas();
    }
    #endregion
    #region Methods
    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;
        using var dbContext = new JaltanixContext();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());


        // Fetches the whole table through GenericService, not one page, and leaves
        // ViewTypeSanctions and TotalRecords unchanged.
        var data = await Task.Run(async () => await GetData(new GenericService<NomTipoSancione>(dbContext)));
        ListTypeSanctions = mapper.Map<List<NomTipoSancioneViewModel>>(data);
        ShowProgressBar = false;

    }

    private async Task<List<NomTipoSancione>> GetData(GenericService<NomTipoSancione> service)
    {

        return await service.GetListAsync();
    }
    #endregion

    #region Relay Commands
    [RelayCommand]
    public async Task Delete()
    {
        Result = new Result();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        // Each branch sets a message: no selection, the first validation error, a type still in
        // use, or the result of DeleteAsync.
        if (SelectedTypeTypeSanctions is null)
            Result.Message = "No se ha seleccionado ningún registro";
        else
        {
            var validationResults = SelectedTypeTypeSanctions.Validate(new ValidationContext(SelectedTypeTypeSanctions)).ToList();
            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }
            using (var dbContext = new JaltanixContext())
            {
                var repository = new GenericService<NomTipoSancione>(dbContext);
                // Applies the same in-use rule as RefuseInUseAsync, but runs it synchronously on
                // this context.
                var Existingvalue = dbContext.NomEmpSanciones.FirstOrDefault(x => x.IdTipoSancion == SelectedTypeTypeSanctions.IdTipoSancion);
                if (Existingvalue == null)
                {
                    if (await repository.DeleteAsync(mapper.Map<NomTipoSancione>(SelectedTypeTypeSanctions)))
                    {
                        Result.Success = true;
                        Result.Message = "Se ha eliminado con exito el registro";
                        // After a successful delete the whole list is reloaded through LoadData,
                        // not the paged view.
                        await LoadData();
                    }
                    else
                        Result.Message = "Error inesperado al actualizar el registro";
                }
                else
                {
                    Result.Message = "Este registro no se puede eliminar pues tiene datos dependientes";
                    OpenNotification();
                    return;
                }
            }
        }
        OpenNotification();
    }

    protected void OpenButtonNotification()
    {
        ButtonNotification?.Invoke(this, EventArgs.Empty);
    }
    [RelayCommand]
    public async Task GetAuditoriaAsync()
    {
        if (SelectedTypeTypeSanctions is null)
            return;
        using var dbContext = new JaltanixContext();
        var repository = new GenericService<Auditorium>(dbContext);
        // Selects audit rows for the current company whose table name contains "NomTipoSancione"
        // and whose trimmed key equals "IdTipoSancion=<id>"; id 7 gives "IdTipoSancion=7".
        Expression<Func<Auditorium, bool>> filter = x => x.Compania.Trim() == SharedData.CiaCodigo.Trim()
            && x.Tabla.Contains("NomTipoSancione") &&
            x.LlavePrimaria.Trim().Equals($"IdTipoSancion={SelectedTypeTypeSanctions.IdTipoSancion}");
        // Loads the related Usuario with each audit row before the rows are formatted into
        // AuditoriumList.
        var data = await repository.GetListAsync(filter, null, x => x.Usuario);
        AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(data);
        OpenLog();
    }
    protected void OpenLog() => Audit(this, EventArgs.Empty);
    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }

    #endregion

}
