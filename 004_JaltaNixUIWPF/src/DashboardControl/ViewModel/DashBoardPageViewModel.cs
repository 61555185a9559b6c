/*
 * Exposes one DashboardsViewModel, and Load returns its LoadAsync task so the caller can await the
 * widgets' loading.
 */
using System.Threading.Tasks;
using JaltaNix.UI.WPF.DashboardControl.Dashboards;

namespace JaltaNix.UI.WPF.DashboardControl.ViewModel;

/// <summary>The home page: the user's dashboard.</summary>
public class DashBoardPageViewModel
{
    public DashboardsViewModel Dashboards { get; } = new();

    public Task Load() => Dashboards.LoadAsync();
}
