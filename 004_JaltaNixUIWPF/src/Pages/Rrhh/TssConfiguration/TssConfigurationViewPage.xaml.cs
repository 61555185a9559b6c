/*
 * List page of TSS configurations that opens each record's form in a new tab. pageUri starts as
 * this page's route; once the page loads, it takes the hosting frame's source when there is one,
 * and OpenForm hands it to TssConfigurationFormPage. The header shows the AfpCodigo of an existing
 * item. The 420 by 600 tab goes to the main window's tab control or to a secondary window's.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.TssConfiguration;

public partial class TssConfigurationViewPage : Page
{
    private string pageUri = "Pages/Rrhh/TssConfiguration/TssConfigurationViewPage.xaml";

    private TssConfigurationViewPageViewModel ViewModel => (TssConfigurationViewPageViewModel)DataContext;

    public TssConfigurationViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomAfp, NomAfpViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e) =>
        pageUri = (await customRibbon.ValidPermision(this))?.Source?.OriginalString ?? pageUri;

    private void OpenForm(NomAfpViewModel afp, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new TssConfigurationFormPage(afp, isNew, pageUri), UriKind.Relative);
        string header = isNew ? "Nueva configuración TSS" : $"Configuración TSS {afp.AfpCodigo}";
        TabItem tab = new() { Header = header, Content = frame, Tag = new TabProperties { Height = 420, Width = 600, Path = header } };
        if (Window.GetWindow(this) is MainWindow mainWindow) mainWindow.tabControl.DisengageTab(tab);
        else if (Window.GetWindow(this) is SecondaryWindow secondary) secondary.tabSecondControl.AddTab(tab);
    }
}
