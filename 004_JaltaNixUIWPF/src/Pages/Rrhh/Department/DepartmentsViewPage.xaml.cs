/*
 * Department list page that opens each department in its own edit form. StandardListPage wires the
 * ribbon, filter grid and message bar to the view model, with OpenForm as the callback for new or
 * existing records. On load, the permission check returns the hosting frame, and its source URI is
 * passed to every form opened later.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Department;

public partial class DepartmentsViewPage
{
    /// <summary>
    /// Used until Page_Loaded resolves the frame URI, and also whenever the frame or its source is
    /// null.
    /// </summary>
    private const string FallbackUri = "Pages/Rrhh/Department/DepartmentsViewPage.xaml";

    private DepartmentsViewPageViewModel ViewModel => (DepartmentsViewPageViewModel)DataContext;

    private string pageUri = FallbackUri;

    public DepartmentsViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // For example, a frame with no Source keeps FallbackUri.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomDepartamentoViewModel departamento, bool isNew)
    {
        var frame = new Frame();
        // The form gets pageUri so its permission check matches this list page.
        frame.Navigate(new DepartmentsFormPage(departamento, isNew, pageUri), UriKind.Relative);
        // Header example: code " D01 " gives "Departamento D01".
        var path = isNew ? "Nuevo departamento" : $"Departamento {departamento.DepCodigo?.Trim()}";
        var tabItem = new TabItem
        {
            Header = path,
            Content = frame,
            Tag = new TabProperties { Height = DepartmentsFormPage.WindowHeight, Width = DepartmentsFormPage.WindowWidth, Path = path }
        };
        // Hosted in MainWindow the tab goes to DisengageTab; in SecondaryWindow to AddTab; in any
        // other window the tab is never shown.
        if (Window.GetWindow(this) is MainWindow main) main.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow second) second.tabSecondControl.AddTab(tabItem);
    }
}
