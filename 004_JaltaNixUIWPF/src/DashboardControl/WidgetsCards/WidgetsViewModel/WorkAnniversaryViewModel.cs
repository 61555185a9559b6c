/*
 * Loads the work anniversaries that fall in the filtered period and shows them as a card. The
 * count becomes the headline, and each employee becomes a list row with position and years
 * completed. Detail rows come from a separate query.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Aniversarios laborales del período, con su cantidad.</summary>
public partial class WorkAnniversaryViewModel : ListWidgetViewModel
{
    [ObservableProperty] private int _anniversaryCount;
    [ObservableProperty] private ObservableCollection<WorkAnniversaryInfo> _anniversaries = [];

    public WorkAnniversaryViewModel()
        : base(WidgetType.AniversariosLaborales, "ANIVERSARIOS LABORALES", HrColors.Accent) { }

    public override bool HasDetail => true;

    public override ModuleLink Module => ModuleLink.Employees;

    public override Task<System.Data.DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        EmployeeDashboardQueries.GetWorkAnniversaryDetailAsync(filter, ct);

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var data = await RunQueryAsync(() => EmployeeDashboardQueries.GetWorkAnniversariesAsync(filter, ct), ct);
        // The collection and the count are replaced on every load, not updated in place.
        Anniversaries = new ObservableCollection<WorkAnniversaryInfo>(data);
        AnniversaryCount = data.Count;
        (Headline, HeadlineCaption) = (data.Count.ToString(), "en el período");
        // A missing position shows as an empty string rather than null.
        Rows = [.. data.Select(a => new ListRow(a.EmpNom, a.EmpCargo ?? "", $"{a.YearsCompleted} años"))];
        // Returns false when no anniversaries are found.
        return data.Count > 0;
    }
}
