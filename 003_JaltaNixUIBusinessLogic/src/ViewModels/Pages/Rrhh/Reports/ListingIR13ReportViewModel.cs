using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

public partial class ListingIR13ReportViewModel : ObservableObject
{
    /// <summary>Barra de filtros (UN.1) que sustituye al filtro de año individual de la v1.</summary>
    public FilterPanelViewModel Filters { get; } = new();

    private readonly YearFilterField year = new("Year", "Año a Listar", pinned: true)
        { DefaultValue = DateTime.Now };
    private FilterCriteria appliedCriteria = new(Array.Empty<FilterCriterion>());

    [ObservableProperty]
    private bool showProgressBar = false;

    [ObservableProperty]
    public bool isDelete = false;

    [ObservableProperty]
    private bool boniFilter = true;

    [ObservableProperty]
    private double progressPercentage;

    [ObservableProperty]
    [NotNull]
    public List<Temp> listTemp = [];

    [ObservableProperty]
    [NotNull]
    public List<Temp> listTempTwo = [];

    [ObservableProperty]
    private int agruparSelecionado;

    [ObservableProperty]
    [NotNull]
    public Result result;

    public event EventHandler<EventArgs> Notification;

    public ListingIR13ReportViewModel()
    {
        // Set as well as DefaultValue so the panel opens with the current year already filled in
        // before any search.
        year.Value = DateTime.Now;
        Filters.Register(year);
        // Every search from the filter bar goes through LoadIR13, which keeps appliedCriteria in
        // step with what was loaded.
        Filters.SearchRequested += async (_, criteria) => await LoadIR13(criteria);
        Filters.IsOpen = true;
    }

    public Task LoadIR13() => LoadIR13(Filters.BuildCriteria());

    public async Task LoadIR13(FilterCriteria criteria)
    {
        ShowProgressBar = true;
        // Stored before the data load starts, so FilterData prints the filters of the latest
        // search even while that search is still loading.
        appliedCriteria = criteria;

        await GetData(criteria);

        ShowProgressBar = false;
    }

    public DataTable FilterData()
    {
        // A one-row table with one column, holding the chosen filters for the printed report.
        DataTable table = new();
        table.Columns.Add("Year", typeof(string));

        DataRow row = table.NewRow();
        // Only the year part is printed. If the criteria hold no Year value, the cell is an empty
        // string rather than null.
        row["Year"] = appliedCriteria.Value<DateTime?>("Year")?.Year.ToString() ?? string.Empty;
        table.Rows.Add(row);

        return table;
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
