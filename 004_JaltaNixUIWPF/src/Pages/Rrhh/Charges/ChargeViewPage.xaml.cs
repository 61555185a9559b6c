/*
 * Lists job titles and opens a chosen or new one in a form tab. StandardListPage.Attach connects
 * the grid, ribbon and message bar to the view model and calls OpenForm. The form receives
 * pageUri, so its permission check uses the same address as this page.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using FilterDataGrid;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Charges;

/// <summary>
/// Interaction logic for ChargeViewPage.xaml
/// </summary>
public partial class ChargeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/Charges/ChargeViewPage.xaml";
    private ChargeViewPageViewModel ViewModel => (ChargeViewPageViewModel)DataContext;

    /// <summary>
    /// Stays as FallbackUri unless Page_Loaded finds a frame with a Source, in which case it takes
    /// that source's original string.
    /// </summary>
    string pageUri = FallbackUri;

    public ChargeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        Frame frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomCargoViewModel item, bool isNew)
    {
        var form = new ChargeFormPage(item, isNew, pageUri);
        var fram = new Frame();
        fram.Navigate(form, UriKind.Relative);
        // An existing item with CargoId 12 gets the header "Cargo 12", which is also stored as the
        // tab's Path.
        var header = isNew ? "Nuevo cargo" : $"Cargo {item.CargoId}";
        var newTab = new TabItem { Header = header, Content = fram, Tag = new TabProperties { Height = ChargeFormPage.WindowHeight, Width = ChargeFormPage.WindowWidth, Path = header } };
        if (Window.GetWindow(this) is MainWindow mainWindow1)
            mainWindow1.tabControl.DisengageTab(newTab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(newTab);
    }
}
