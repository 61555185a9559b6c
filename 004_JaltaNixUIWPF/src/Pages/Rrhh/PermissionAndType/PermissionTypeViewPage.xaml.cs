/*
 * List page for permission types. StandardListPage wires the ribbon, grid and message bar, and
 * calls OpenForm for new or existing rows. On load, the ribbon permission check returns the
 * hosting frame, and the frame's source becomes the uri handed to each form opened later.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;

public partial class PermissionTypeViewPage
{
    private const string FallbackUri = "Pages/Rrhh/PermissionAndType/PermissionTypeViewPage.xaml";

    private PermissionTypeViewPageViewModel ViewModel => (PermissionTypeViewPageViewModel)DataContext;

    /// <summary>
    /// The field starts as the fallback, so a form opened before Page_Loaded finishes still gets a
    /// uri.
    /// </summary>
    private string pageUri = FallbackUri;

    public PermissionTypeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // A null frame or a null frame source keeps the fallback.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTippermisoViewModel tipo, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new PermissionTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);

        // For example, IdTipopermiso 7 gives "Tipo de permiso 7". The title serves as both the tab
        // header and its Path.
        var title = isNew ? "Nuevo tipo de permiso" : $"Tipo de permiso {tipo.IdTipopermiso}";
        var tab = new TabItem
        {
            Header = title,
            Content = frame,
            Tag = new TabProperties
            {
                Height = PermissionTypeFormPage.WindowHeight,
                Width = PermissionTypeFormPage.WindowWidth,
                Path = title
            }
        };

        // MainWindow detaches the tab, while SecondaryWindow adds it. Under any other host window
        // the tab is never shown.
        switch (Window.GetWindow(this))
        {
            case MainWindow mainWindow:
                mainWindow.tabControl.DisengageTab(tab, false);
                break;
            case SecondaryWindow secondaryWindow:
                secondaryWindow.tabSecondControl.AddTab(tab, false);
                break;
        }
    }
}
