using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.WPF.Utilities;
using M = JaltaNix.Utilities.ListModule.ListModuleMenu;

namespace JaltaNix.UI.WPF;

/// <summary>
/// Main shell: the menu (modules → sections → entries of ListModuleMenu, showing only the screens
/// the user may view) and the tabs the entries open through PageNavigation.
/// </summary>
public partial class MainWindow : Window
{
    private static readonly string[] Sections = ["Entradas", "Transacciones", "Reportes", "Utilidades"];

    public MainWindow() => InitializeComponent();

    /// <summary>The static menu; module names are those of the seeded modulo rows.</summary>
    public static List<M> Modules() =>
    [
        Module("Recursos Humanos", M.RecursosHumanos_Entradas, M.RecursosHumanos_Transacciones, M.RecursosHumanos_Reportes, M.RecursosHumanos_Utilidades),
        Module("Nómina", M.Nómina_Entradas, M.Nómina_Transacciones, M.Nómina_Reportes, M.Nómina_Utilidades),
        Module("Asistencia", M.Att_Entradas, M.Att_Transacciones, M.Att_Report, M.Att_Utilidades),
        Module("Configuración", M.Configuracion_Entradas, M.Configuracion_Transacciones, M.Configuracion_Reportes, M.Configuracion_Utilidades),
    ];

    private static M Module(string name, params List<M>[] sections) => new()
    {
        Name = name,
        HasPermission = true,
        SubItems = sections.Select((s, i) => new M { Name = Sections[i], HasPermission = true, SubItems = s }).ToList(),
    };

    /// <summary>
    /// Keeps the entries whose normalized URI is among <paramref name="routes"/> (Pantalla.Ruta, see
    /// ScreenPermissions) and the groups left with any; each entry's Path becomes "Module / Section".
    /// </summary>
    public static List<M> Filter(IEnumerable<M> items, ISet<string> routes, string? path = null)
    {
        var kept = new List<M>();
        foreach (var item in items)
        {
            if (item.SubItems is not null)
            {
                item.SubItems = Filter(item.SubItems, routes, path is null ? item.Name : $"{path} / {item.Name}");
                if (item.SubItems.Count > 0) kept.Add(item);
            }
            else if (!string.IsNullOrEmpty(item.URI) && routes.Contains(ScreenPermissions.Normalize(item.URI)))
            {
                item.Path ??= path!;
                kept.Add(item);
            }
        }
        return kept;
    }

    /// <summary>
    /// Opens the home dashboard as the first, fixed tab (TabProperties.IsHomePage) and fills the menu.
    /// </summary>
    private async void Window_Loaded(object sender, RoutedEventArgs e)
    {
        PageNavigation.NavigateToPage("/Pages/DashBoard/DashBoardPage.xaml", "Inicio", IsHomePage: true);
        menuBar.DataContext = Filter(Modules(), await ScreenPermissions.VisibleRoutesAsync());
    }

    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
        if ((e.OriginalSource as MenuItem)?.DataContext is not M { URI.Length: > 0 } item) return;
        e.Handled = true;
        PageNavigation.NavigateToPage(item.URI, item.Name, item.IsForm, item.ItemProperties?.Height, item.ItemProperties?.Width, item.Path);
    }
}
