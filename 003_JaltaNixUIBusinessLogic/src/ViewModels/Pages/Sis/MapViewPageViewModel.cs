using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

/// <summary>
/// The punch locations and their coordinates: all of them (menu "Mapas"), or those assigned to a
/// punch's employee with the location data the punch recorded (punch review).
/// </summary>
public partial class MapViewPageViewModel : ObservableObject
{
    [ObservableProperty] private List<PoncheLocalizacion> locations = [];
    [ObservableProperty] private string? title = "Localizaciones de ponche";
    [ObservableProperty] private string? punchData;

    public async Task LoadData(string? empCod = null)
    {
        using var db = new JaltanixContext();
        var query = db.PoncheLocalizacions.AsNoTracking();
        if (empCod != null)
            query = query.Where(l => l.NomEmpleadoPoncheLocalizacions.Any(x => x.EmpCod!.Trim() == empCod.Trim() && x.CiaCodigo!.Trim() == SharedData.CiaCodigo.Trim()));
        Locations = await query.OrderBy(l => l.LocationName).ToListAsync();
    }
}
