using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.Utilities;

namespace JaltaNix.Tests;

/// <summary>
/// The map page: ListModuleMenu opens it (Configuración, Mapas) and the punches page opens it for a punch.
/// The audit trail and the template pages have no menu entry nor caller; the code of theirs that other pages
/// run (audit rows on save, the work contract's Word template) is tested with those pages.
/// </summary>
[Collection("database"), FreshDatabase]
public class SisDocumentTests
{
    public SisDocumentTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    [Fact]
    public async Task The_map_lists_every_punch_location_or_those_of_the_punch_employee()
    {
        await using (var context = new JaltanixContext())
        {
            context.NomEmpleados.Add(new NomEmpleado
            {
                CiaCodigo = "0001", EmpCod = "MAP1", EmpNombres = "Ana", EmpApellidos = "Peña", EmpNom = "Ana Peña", EmpCed = "001-1234567-8",
                EmpCargo = "Contadora", EmpSue = 25000, EmpFechai = new(2021, 5, 3), EmpImagen = [],
            });
            var sede = new PoncheLocalizacion { LocationName = "Mapa sede", Location = "Calle 1", Latitude = 18.47m, Longitude = -69.93m };
            context.PoncheLocalizacions.AddRange(sede, new PoncheLocalizacion { LocationName = "Mapa almacén", Location = "Calle 2", Latitude = 19.45m, Longitude = -70.69m });
            context.NomEmpleadoPoncheLocalizacions.Add(new NomEmpleadoPoncheLocalizacion { CiaCodigo = "0001", EmpCod = "MAP1", Location = sede });
            await context.SaveChangesAsync();
        }
        // From the menu, with no punch: every location.
        var menu = new MapViewPageViewModel();
        await menu.LoadData();
        Assert.Contains(menu.Locations, l => (l.LocationName, l.Latitude, l.Longitude) == ("Mapa almacén", 19.45m, -70.69m));

        var punch = new MapViewPageViewModel();
        await punch.LoadData("MAP1 ");
        Assert.Equal([("Mapa sede", 18.47m, -69.93m)], punch.Locations.Select(l => (l.LocationName, l.Latitude, l.Longitude)));
    }
}
