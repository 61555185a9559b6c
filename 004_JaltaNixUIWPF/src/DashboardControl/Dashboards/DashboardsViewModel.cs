using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.Dashboards;

/// <summary>
/// The dashboard of the signed-in user: the widgets of the layout saved for user and company (else
/// the template of the role the user's modules give), each loaded with the current month's filter.
/// </summary>
public class DashboardsViewModel
{
    private readonly IDashboardLayoutStore store = new LocalLayoutStore();

    public ObservableCollection<WidgetBase> Widgets { get; } = new();

    public DashboardFilter Filter { get; } = DashboardFilter.ForMonth(SharedData.CiaCodigo, DateOnly.FromDateTime(DateTime.Today));

    public string? FilterDescription => Filter.PeriodLabel;

    public async Task LoadAsync()
    {
        var modules = await DashboardAccess.GetVisibleModulesAsync(SharedData.UsuaItem, SharedData.CiaCodigo, default);
        var layout = store.Load((int)SharedData.UsuaItem, SharedData.CiaCodigo)?.Widgets
            ?? DashboardTemplates.For(DashboardAccess.ResolveRole(modules)).Widgets.ToList();
        Widgets.Clear();
        foreach (var item in layout)
            if (WidgetRegistry.TryGet(item.Type, out var definition) && definition.IsAllowedFor(modules))
            {
                var widget = definition.Create();
                (widget.RowIndex, widget.ColumnIndex) = (item.Row, item.Column);
                if (item.Size is { } size) widget.WidgetSize = size;
                Widgets.Add(widget);
            }
        await Task.WhenAll(Widgets.Select(w => w.LoadAsync(Filter)));
    }
}
