using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Pages.Nom.Admonition;
using JaltaNix.UI.WPF.Pages.Rrhh.AbsenceAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.Institution;
using JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.Recognition;
using JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;
using MahApps.Metro.IconPacks;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Describes how a related type (absence, permission, admonition, sanction,
/// medical license, motive or training institution) is named, listed and opened.
/// </summary>
public record TypeCatalog(
    string Name,
    string PluralName,
    string ListRoute,
    System.Func<object, string> TypeNameOf,
    System.Func<object, Page> OpenType,
    int FormHeight,
    int FormWidth);

/// <summary>
/// Wires actions onto the right-click menu of grids that point to a related
/// type: open the selected type, and open the list of all types when the
/// profile may see it.
/// </summary>
public static class TypeLinks
{
    /// <summary>
    /// The same route is given to each form page and used for the permission check on the list.
    /// </summary>
    private const string AbsenceTypeRoute = "Pages/Rrhh/AbsenceAndType/AbsenceTypeViewPage.xaml";
    private const string PermissionTypeRoute = "Pages/Rrhh/PermissionAndType/PermissionTypeViewPage.xaml";
    private const string AdmonitionTypeRoute = "Pages/Rrhh/AdmonitionAndType/AdmonitionTypeViewPage.xaml";
    private const string SanctionTypeRoute = "Pages/Rrhh/SanctionsAndType/SanctionsTypeViewPage.xaml";
    private const string MedicalLicenseTypeRoute = "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseTypeViewPage.xaml";
    private const string MotiveRoute = "Pages/Rrhh/RecognitionAndType/MotiveViewPage.xaml";
    private const string InstitutionRoute = "Pages/Rrhh/Institution/InstitutionViewPage.xaml";

    /// <summary>Attaches the two actions to the right-click menu of a type grid.</summary>
    public static async void Attach(Page page, DataGrid grid, TypeCatalog catalog)
    {
        // Reuses a menu the grid already has so the type actions are appended after its existing
        // items instead of replacing them.
        grid.ContextMenu ??= new ContextMenu();

        // "View this X" follows the selected row; "View all" opens the plural
        // list, hidden whenever the profile cannot see it.
        var viewType = new MenuItem { Icon = Icon(PackIconMaterialKind.FormDropdown), Visibility = Visibility.Collapsed };
        var viewAll = new MenuItem { Header = $"Ver todos los {catalog.PluralName}", Icon = Icon(PackIconMaterialKind.FormatListBulleted), Visibility = Visibility.Collapsed };
        var separator = new Separator { Visibility = Visibility.Collapsed };

        // The separator is added only when other items precede these two, so an otherwise empty
        // menu never starts with a divider.
        if (grid.ContextMenu.Items.Count > 0)
        {
            grid.ContextMenu.Items.Add(separator);
        }

        grid.ContextMenu.Items.Add(viewType);
        grid.ContextMenu.Items.Add(viewAll);

        // Each click reads the row selected at that moment, not the one selected when the menu was
        // built.
        viewType.Click += (_, _) =>
        {
            if (grid.SelectedItem != null)
            {
                RecordActions.OpenTab(page, Capitalize(catalog.Name), catalog.OpenType(grid.SelectedItem), catalog.FormHeight, catalog.FormWidth);
            }
        };

        viewAll.Click += (_, _) => OpenList(catalog);

        // The header and visibility of the single-type action are decided
        // each time the menu opens, from the selected row.
        var allowed = false;
        // Until the permission lookup below finishes, allowed stays false, so an early right-click
        // shows no single-type action at all.
        grid.ContextMenuOpening += (_, _) =>
        {
            // A row whose name is null, empty or only spaces trims to empty and hides the action
            // instead of showing "Ver tipo ()".
            var name = allowed && grid.SelectedItem != null ? catalog.TypeNameOf(grid.SelectedItem)?.Trim() : null;
            viewType.Header = $"Ver {catalog.Name} ({name})";
            viewType.Visibility = string.IsNullOrEmpty(name) ? Visibility.Collapsed : Visibility.Visible;
        };

        // The method returns to its caller at this await, so the menu items already exist but stay
        // collapsed until the visible routes arrive.
        HashSet<string> visible;
        try { visible = await ScreenPermissions.VisibleRoutesAsync(); }
        catch (Exception) { return; }
        // Both sides go through Normalize so the comparison matches however the route is written;
        // the same flag gates both actions.
        allowed = visible.Contains(ScreenPermissions.Normalize(catalog.ListRoute));
        viewAll.Visibility = allowed ? Visibility.Visible : Visibility.Collapsed;
        // The separator follows the "View all" item, so no divider is left over when the profile
        // cannot see the list.
        separator.Visibility = viewAll.Visibility;
    }

    /// <summary>Opens the navigation screen of the related type.</summary>
    private static void OpenList(TypeCatalog catalog)
    {
        var title = Capitalize(catalog.PluralName);
        // The leading slash is added here because the navigation path is built from the normalized
        // route.
        PageNavigation.NavigateToPage("/" + ScreenPermissions.Normalize(catalog.ListRoute), title, Path: title);
        // Brings the main window forward, since the list may be opened from a menu in another
        // window; nothing happens if no main window is open.
        System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault()?.Activate();
    }

    /// <summary>
    /// Only the first character is uppercased, e.g. "tipos de ausencia" becomes "Tipos de
    /// ausencia"; empty or null text is returned unchanged.
    /// </summary>
    private static string Capitalize(string text)
        => string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text[1..];

    /// <summary>Small icon for the menu items.</summary>
    private static PackIconMaterial Icon(PackIconMaterialKind kind)
        => new PackIconMaterial { Kind = kind, Width = 14, Height = 14 };

    /// <summary>Catalog entry for absence types, keyed by the type id.</summary>
    public static TypeCatalog AbsenceType(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("tipo de ausencia", "tipos de ausencia", AbsenceTypeRoute, nameOf,
            item => new AbsenceTypeFormPage(new NomTipoAusenciaViewModel { IdTipoAusencia = idOf(item) }, false, AbsenceTypeRoute), AbsenceTypeFormPage.WindowHeight, AbsenceTypeFormPage.WindowWidth);

    /// <summary>Catalog entry for permission types, keyed by the type id.</summary>
    public static TypeCatalog PermissionType(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("tipo de permiso", "tipos de permiso", PermissionTypeRoute, nameOf,
            item => new PermissionTypeFormPage(new NomTippermisoViewModel { IdTipopermiso = idOf(item) }, false, PermissionTypeRoute), PermissionTypeFormPage.WindowHeight, PermissionTypeFormPage.WindowWidth);

    /// <summary>Catalog entry for admonition types, keyed by the type id.</summary>
    public static TypeCatalog AdmonitionType(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("tipo de amonestación", "tipos de amonestación", AdmonitionTypeRoute, nameOf,
            item => new AdmonitionTypeFormPage(new NomTipoAmonestacionViewModel { IdTipoAmonestacion = idOf(item) }, false, AdmonitionTypeRoute), AdmonitionTypeFormPage.WindowHeight, AdmonitionTypeFormPage.WindowWidth);

    /// <summary>Catalog entry for sanction types, keyed by the type id.</summary>
    public static TypeCatalog SanctionType(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("tipo de sanción", "tipos de sanción", SanctionTypeRoute, nameOf,
            item => new SanctionsTypeFormPage(new NomTipoSancioneViewModel { IdTipoSancion = idOf(item) }, false, SanctionTypeRoute), SanctionsTypeFormPage.WindowHeight, SanctionsTypeFormPage.WindowWidth);

    /// <summary>Catalog entry for medical license types, keyed by the type id.</summary>
    public static TypeCatalog MedicalLicenseType(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("tipo de licencia", "tipos de licencia", MedicalLicenseTypeRoute, nameOf,
            item => new MedicalLicenseTypeFormPage(new NomTiposLicenciasMedicaViewModel { IdTipoLicencia = idOf(item) }, false, MedicalLicenseTypeRoute), MedicalLicenseTypeFormPage.WindowHeight, MedicalLicenseTypeFormPage.WindowWidth);

    /// <summary>Catalog entry for recognition motives, keyed by the motive id.</summary>
    public static TypeCatalog RecognitionMotive(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("motivo", "motivos", MotiveRoute, nameOf,
            item => new MotiveFormPage(new MotivoViewModel { Id = idOf(item) }, false, MotiveRoute), MotiveFormPage.WindowHeight, MotiveFormPage.WindowWidth);

    /// <summary>Catalog entry for training institutions, keyed by the center id.</summary>
    public static TypeCatalog TrainingInstitution(System.Func<object, int> idOf, System.Func<object, string> nameOf) =>
        new("institución", "instituciones", InstitutionRoute, nameOf,
            item => new InstitutionFormPage(new CentroViewModel { Id = idOf(item) }, false, InstitutionRoute), InstitutionFormPage.WindowHeight, InstitutionFormPage.WindowWidth);
}
