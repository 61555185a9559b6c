using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Base;

/// <summary>
/// Report a list page prints: the grid is written to FileName and the report at ReportPath reads
/// it as DataSetName.
/// </summary>
public record ListReport(string ReportPath, string DataSetName, string FileName);

/// <summary>
/// Base of the list pages StandardListPage drives: loads TEntity rows mapped to TModel, and raises
/// the requests (open form, export, print, audit) that the page carries out.
/// </summary>
public abstract partial class ListPageViewModel<TEntity, TModel> : ObservableObject
    where TEntity : class
    where TModel : class
{
    protected readonly IMapper Mapper = new Mapper(AutoMapperConfig.CreateMap());

    [ObservableProperty] private List<TModel> items = [];

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RibbonShowCommand), nameof(RibbonDeleteCommand), nameof(RibbonHistoryCommand))]
    private TModel? selectedItem;

    [ObservableProperty] private Result? result;

    [ObservableProperty] private System.Collections.IEnumerable? auditoriumList;

    /// <summary>
    /// Fields the derived page registers; a search reloads the list with them.
    /// </summary>
    public FilterPanelViewModel Filters { get; } = new();

    public bool SupportsFilters => Filters.AllFields.Count > 0;

    /// <summary>
    /// Null hides the print button.
    /// </summary>
    public virtual ListReport? Report => null;

    public event EventHandler? Notification;
    public event EventHandler<(TModel Item, bool IsNew)>? OpenFormRequested;
    public event EventHandler<ListExportKind>? ExportRequested;
    public event EventHandler<ListReport?>? PrintRequested;
    public event EventHandler? AuditRequested;

    protected ListPageViewModel() => Filters.SearchRequested += async (_, _) => await Load();

    /// <summary>
    /// The rows shown, before mapping: the derived page narrows them by company and by the
    /// active filter criteria.
    /// </summary>
    protected virtual IQueryable<TEntity> Query(JaltanixContext context, FilterCriteria criteria) => context.Set<TEntity>();

    /// <summary>
    /// A refusal message stops the delete (e.g. the row is still in use); null lets it go on.
    /// </summary>
    protected virtual Task<string?> CheckDeleteAsync(TEntity entity) => Task.FromResult<string?>(null);

    protected virtual Task<bool> DeleteAsync(TEntity entity) => new GenericService<TEntity>().DeleteAsync(entity);

    public virtual string AuditTitle(TModel item) => "Historial de cambios";

    /// <summary>
    /// Null exports the grid's visible columns instead.
    /// </summary>
    public virtual List<Dictionary<string, object>>? ToExportRows(List<TModel> items) => null;

    [RelayCommand]
    public virtual async Task Load()
    {
        using var context = new JaltanixContext();
        Items = Mapper.Map<List<TModel>>(await Query(context, Filters.BuildCriteria()).AsNoTracking().ToListAsync());
    }

    private bool HasSelection() => SelectedItem != null;

    [RelayCommand]
    private void RibbonNew() => OpenFormRequested?.Invoke(this, (Activator.CreateInstance<TModel>(), true));

    [RelayCommand(CanExecute = nameof(HasSelection))]
    private void RibbonShow() => OpenFormRequested?.Invoke(this, (SelectedItem!, false));

    [RelayCommand(CanExecute = nameof(HasSelection))]
    private async Task RibbonDelete()
    {
        var entity = Mapper.Map<TEntity>(SelectedItem!);
        string? refusal = await CheckDeleteAsync(entity);
        bool deleted = refusal == null && await DeleteAsync(entity);
        Result = new Result
        {
            Success = deleted,
            Message = refusal ?? (deleted ? "Se ha eliminado con exito el registro" : "Error inesperado al eliminar el registro")
        };
        if (deleted) await Load();
        Notification?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand]
    private void RibbonExportExcel() => ExportRequested?.Invoke(this, ListExportKind.Excel);

    [RelayCommand]
    private void RibbonExportCsv() => ExportRequested?.Invoke(this, ListExportKind.Csv);

    [RelayCommand]
    private void RibbonPrint() => PrintRequested?.Invoke(this, Report);

    /// <summary>
    /// Loads the audit rows written for the selected record (its table and key, as
    /// GenericService writes them) and asks the page to show them.
    /// </summary>
    [RelayCommand(CanExecute = nameof(HasSelection))]
    private async Task RibbonHistory()
    {
        using var context = new JaltanixContext();
        string key = new History(context).GetPrimaryKey(context.Entry(Mapper.Map<TEntity>(SelectedItem!)));
        string table = typeof(TEntity).Name;
        AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(await context.Auditoria.Include(a => a.Usuario)
            .Where(a => a.Tabla == table && a.LlavePrimaria == key && a.Compania.Trim() == SharedData.CiaCodigo.Trim()).ToListAsync());
        AuditRequested?.Invoke(this, EventArgs.Empty);
    }
}
