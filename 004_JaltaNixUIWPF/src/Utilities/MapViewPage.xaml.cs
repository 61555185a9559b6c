using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Clock;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Punch locations with their coordinates: all of them from the menu, or the punch's employee's
/// with what the punch recorded, from the punch review.
/// </summary>
public partial class MapViewPage : Page
{
    private readonly string? empCod;

    public MapViewPage() => InitializeComponent();

    public MapViewPage(NomPonchexViewModel punch, DateOnly fecha) : this()
    {
        empCod = punch.EmpCod;
        var viewModel = (MapViewPageViewModel)DataContext;
        viewModel.Title = $"{punch.EmpCod?.Trim()} {punch.EmpNom?.Trim()} - {fecha:dd/MM/yyyy} {punch.Hora}";
        viewModel.PunchData = punch.JsonDataEmploye;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await ((MapViewPageViewModel)DataContext).LoadData(empCod);
}
