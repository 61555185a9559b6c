/*
 * Lists AFP records in a filterable grid and opens each one in a tab of its own. StandardListPage
 * wires the page, ribbon, view model, grid and message bar together, and calls OpenForm with the
 * chosen item and whether it is new. Page_Loaded checks permissions and records the frame's
 * source, which OpenForm hands to each form page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AlertBarWpf;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using CustomControls;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.AFP;

public partial class AFPViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/AFP/AFPViewPage.xaml";
    private AFPViewPageViewModel ViewModel => (AFPViewPageViewModel)DataContext;
    private string pageUri = FallbackUri;

    public AFPViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Data.Models.NomAdmFondosp, NomAdmFondospViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // Without a frame or source, the page's own XAML path stays, so forms opened later still
        // get a URI.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomAdmFondospViewModel item, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new AFPFormPage(item, isNew, pageUri), UriKind.Relative);

        string path = isNew ? "Nueva AFP" : $"AFP {item.AdmFondosId}";
        var tabItem = new TabItem
        {
            Header  = path,
            Content = frame,
            Tag     = new TabProperties { Height = 280, Width = 600, Path = path }
        };

        // If the page is in neither window type, the tab is built but never shown.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
