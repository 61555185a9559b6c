/*
 * List and form pages for countries, provinces, cities and sectors, built on the generic base
 * classes. The form pages hold the save and delete rules. Each list page calls its form's static
 * InUse, so a delete is checked the same way from either page. The province, city and sector forms
 * also load the parent list. A save with no parent selected is refused before any name check.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

// Countries, provinces, cities and sectors: each refuses a name already used under the same parent,
// and a delete while a child row or an employee uses the record.

public class CountryViewPageViewModel : ListPageViewModel<SisPaise, sisPaiseViewModel>
{
    protected override Task<string?> CheckDeleteAsync(SisPaise entity) => CountryFormPageViewModel.InUse(entity);
}

public class CountryFormPageViewModel : FormPageViewModel<SisPaise, sisPaiseViewModel>
{
    /// <summary>
    /// Both Any calls run inside one query: the country is in use when it has any province or any
    /// employee.
    /// </summary>
    internal static Task<string?> InUse(SisPaise e) => Refusals.RefuseIf(c => c.SisPaises.AnyAsync(x => x.IdPais == e.IdPais && (x.SisProvincia.Any() || x.NomEmpleados.Any())));

    /// <summary>
    /// Names are unique across all countries. The edited record is left out by its own IdPais.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(SisPaise e) =>
        Refusals.RefuseIf(c => c.SisPaises.AnyAsync(x => x.PaisNombre == e.PaisNombre && x.IdPais != e.IdPais), "Ya existe un país con este nombre");

    protected override Task<string?> CheckDeleteAsync(SisPaise entity) => InUse(entity);
}

public class ProvinceViewPageViewModel : ListPageViewModel<SisProvincium, SisProvinciumViewModel>
{
    protected override Task<string?> CheckDeleteAsync(SisProvincium entity) => ProvinceFormPageViewModel.InUse(entity);
}

public partial class ProvinceFormPageViewModel : FormPageViewModel<SisProvincium, SisProvinciumViewModel>
{
    [ObservableProperty] private List<sisPaiseViewModel> paises = [];

    public async Task LoadPaisesAsync()
    {
        using var context = new JaltanixContext();
        // Parent list for the form, ordered by name and read without tracking.
        Paises = Mapper.Map<List<sisPaiseViewModel>>(await context.SisPaises.AsNoTracking().OrderBy(x => x.PaisNombre).ToListAsync());
    }

    /// <summary>
    /// In use when the province has a city or an employee.
    /// </summary>
    internal static Task<string?> InUse(SisProvincium e) => Refusals.RefuseIf(c => c.SisProvincia.AnyAsync(x => x.IdProvincia == e.IdProvincia && (x.SisCiudades.Any() || x.NomEmpleados.Any())));

    /// <summary>
    /// An unselected country stays 0 and is refused at once, without opening a context. Names may
    /// repeat across countries, but not within one.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(SisProvincium e) =>
        e.IdPais == 0 ? Task.FromResult<string?>("Debe seleccionar el país")
        : Refusals.RefuseIf(c => c.SisProvincia.AnyAsync(x => x.ProvNombre == e.ProvNombre && x.IdPais == e.IdPais && x.IdProvincia != e.IdProvincia), "Ya existe una provincia con este nombre en este país");

    protected override Task<string?> CheckDeleteAsync(SisProvincium entity) => InUse(entity);
}

public class CityViewPageViewModel : ListPageViewModel<SisCiudade, SisCiudadeViewModel>
{
    protected override Task<string?> CheckDeleteAsync(SisCiudade entity) => CityFormPageViewModel.InUse(entity);
}

public partial class CityFormPageViewModel : FormPageViewModel<SisCiudade, SisCiudadeViewModel>
{
    [ObservableProperty] private List<SisProvinciumViewModel> provincias = [];

    public async Task LoadProvinciasAsync()
    {
        using var context = new JaltanixContext();
        Provincias = Mapper.Map<List<SisProvinciumViewModel>>(await context.SisProvincia.AsNoTracking().OrderBy(x => x.ProvNombre).ToListAsync());
    }

    /// <summary>
    /// In use when the city has a sector or an employee.
    /// </summary>
    internal static Task<string?> InUse(SisCiudade e) => Refusals.RefuseIf(c => c.SisCiudades.AnyAsync(x => x.IdCiudad == e.IdCiudad && (x.SisSectors.Any() || x.NomEmpleados.Any())));

    protected override async Task<string?> CheckSaveAsync(SisCiudade e)
    {
        // One context serves both steps. When no province matches, FirstOrDefaultAsync gives 0,
        // and the next line turns that into the "select the province" refusal.
        using var context = new JaltanixContext();
        // The city keeps the country of its province.
        e.IdPais = await context.SisProvincia.Where(x => x.IdProvincia == e.IdProvincia).Select(x => x.IdPais).FirstOrDefaultAsync();
        // IdPais is already set on the entity here, so a save that passes stores the province's
        // country with the city.
        return e.IdPais == 0 ? "Debe seleccionar la provincia"
            : await context.SisCiudades.AnyAsync(x => x.CiuNombre == e.CiuNombre && x.IdProvincia == e.IdProvincia && x.IdCiudad != e.IdCiudad)
            ? "Ya existe una ciudad con este nombre en esta provincia" : null;
    }

    protected override Task<string?> CheckDeleteAsync(SisCiudade entity) => InUse(entity);
}

public class DistrictViewPageViewModel : ListPageViewModel<SisSector, SisSectorViewModel>
{
    protected override Task<string?> CheckDeleteAsync(SisSector entity) => DistrictFormPageViewModel.InUse(entity);
}

public partial class DistrictFormPageViewModel : FormPageViewModel<SisSector, SisSectorViewModel>
{
    [ObservableProperty] private List<SisCiudadeViewModel> ciudades = [];

    public async Task LoadCiudadesAsync()
    {
        using var context = new JaltanixContext();
        Ciudades = Mapper.Map<List<SisCiudadeViewModel>>(await context.SisCiudades.AsNoTracking().OrderBy(x => x.CiuNombre).ToListAsync());
    }

    /// <summary>
    /// Sectors have no child rows, so only employees with this IdSector block a delete.
    /// </summary>
    internal static Task<string?> InUse(SisSector e) => Refusals.RefuseIf(c => c.NomEmpleados.AnyAsync(x => x.IdSector == e.IdSector));

    /// <summary>
    /// A 0 city is refused without a query. Names are unique within a city but may repeat in
    /// another.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(SisSector e) =>
        e.IdCiudad == 0 ? Task.FromResult<string?>("Debe seleccionar la ciudad")
        : Refusals.RefuseIf(c => c.SisSectors.AnyAsync(x => x.SecNombre == e.SecNombre && x.IdCiudad == e.IdCiudad && x.IdSector != e.IdSector), "Ya existe un sector con este nombre en esta ciudad");

    protected override Task<string?> CheckDeleteAsync(SisSector entity) => InUse(entity);
}
