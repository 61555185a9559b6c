/*
 * List and form pages for modules, sub-modules and screens, built on the generic list/form base
 * classes with only save and delete checks added. Each check returns a refusal message or null
 * through Refusals.RefuseIf. The list pages reuse the form pages' static InUse, so a delete from
 * either page is checked the same way. The screen form also loads the module and sub-module lists
 * for its choices.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

// Modules, sub-modules and screens (the menu's rows): a module or sub-module is not deleted while a
// screen belongs to it.

public class ModulesViewPageViewModel : ListPageViewModel<Modulo, ModuloViewModel>
{
    protected override Task<string?> CheckDeleteAsync(Modulo entity) => ModulesFormPageViewModel.InUse(entity);
}

public class ModulesFormPageViewModel : FormPageViewModel<Modulo, ModuloViewModel>
{
    public void SetImage(byte[]? image) => Item!.Imagen = image ?? [];

    /// <summary>
    /// Refuses while any screen has this module as its IdModulo.
    /// </summary>
    internal static Task<string?> InUse(Modulo e) => Refusals.RefuseIf(c => c.Pantallas.AnyAsync(x => x.IdModulo == e.Id));

    /// <summary>
    /// Nulls become empty values before saving, so a module with no image or resource name stores
    /// an empty array and an empty string.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(Modulo e)
    {
        (e.Imagen, e.NombreRecurso) = (e.Imagen ?? [], e.NombreRecurso ?? string.Empty);
        // The Id != e.Id term leaves out the record itself, so saving an unchanged module with its
        // own code passes.
        return Refusals.RefuseIf(c => c.Modulos.AnyAsync(x => x.Codigo == e.Codigo && x.Id != e.Id), "Ya existe un módulo con este código");
    }

    protected override Task<string?> CheckDeleteAsync(Modulo entity) => InUse(entity);
}

public class SubModulesViewPageViewModel : ListPageViewModel<SubModulo, SubModuloViewModel>
{
    protected override Task<string?> CheckDeleteAsync(SubModulo entity) => SubModulesFormPageViewModel.InUse(entity);
}

public class SubModulesFormPageViewModel : FormPageViewModel<SubModulo, SubModuloViewModel>
{
    internal static Task<string?> InUse(SubModulo e) => Refusals.RefuseIf(c => c.Pantallas.AnyAsync(x => x.IdSubModulo == e.Id));

    protected override Task<string?> CheckSaveAsync(SubModulo e) =>
        Refusals.RefuseIf(c => c.SubModulos.AnyAsync(x => x.Nombre == e.Nombre && x.Id != e.Id), "Ya existe un sub módulo con este nombre");

    protected override Task<string?> CheckDeleteAsync(SubModulo entity) => InUse(entity);
}

/// <summary>
/// No delete check is overridden for screens.
/// </summary>
public class ScreensViewPageViewModel : ListPageViewModel<Pantalla, PantallaViewModel>;

public partial class ScreensFormPageViewModel : FormPageViewModel<Pantalla, PantallaViewModel>
{
    [ObservableProperty] private List<ModuloViewModel> modulos = [];
    [ObservableProperty] private List<SubModuloViewModel> subModulos = [];

    public async Task LoadModulosAsync()
    {
        using var context = new JaltanixContext();
        // Read without tracking, ordered by name, then mapped through Mapper.
        Modulos = Mapper.Map<List<ModuloViewModel>>(await context.Modulos.AsNoTracking().OrderBy(x => x.Nombre).ToListAsync());
    }

    public async Task LoadSubModulosAsync()
    {
        using var context = new JaltanixContext();
        SubModulos = Mapper.Map<List<SubModuloViewModel>>(await context.SubModulos.AsNoTracking().OrderBy(x => x.Nombre).ToListAsync());
    }

    /// <summary>
    /// As ScreensFormViewModel.Save: a name is unique within its module.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(Pantalla e) =>
        Refusals.RefuseIf(c => c.Pantallas.AnyAsync(x => x.Nombre == e.Nombre && x.IdModulo == e.IdModulo && x.Id != e.Id), "Ya existe un Pantalla con este Nombre, en este modulo");
}
