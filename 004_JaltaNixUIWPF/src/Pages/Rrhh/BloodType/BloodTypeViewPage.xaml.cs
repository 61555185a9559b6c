/*
 * Lists blood types and opens each one in a form tab, whether new or existing.
 * StandardListPage.Attach connects the grid, ribbon and message bar to the view model and uses
 * OpenForm as its callback. OpenForm hands the form the page URI that was captured on load, so the
 * form can check permission against the same address.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using FilterDataGrid;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.BloodType;

/// <summary>
/// Interaction logic for BloodTypeViewPage.xaml
/// </summary>
public partial class BloodTypeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/BloodType/BloodTypeViewPage.xaml";
    private BloodTypeViewPageViewModel ViewModel => (BloodTypeViewPageViewModel)DataContext;

    /// <summary>
    /// Holds FallbackUri until Page_Loaded replaces it with the hosting frame's source, and keeps
    /// it whenever the frame or its Source is null.
    /// </summary>
    string pageUri = FallbackUri;

    public BloodTypeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        Frame frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTipoSangreViewModel item, bool isNew)
    {
        var form = new BloodTypeFormPage(item, isNew, pageUri);
        var fram = new Frame();
        fram.Navigate(form, UriKind.Relative);
        // A new record has no id yet, so it gets a fixed title; an existing one with IdSangre 3 is
        // titled "Tipo de sangre 3".
        var header = isNew ? "Nuevo tipo de sangre" : $"Tipo de sangre {item.IdSangre}";
        var newTab = new TabItem { Header = header, Content = fram, Tag = new TabProperties { Height = BloodTypeFormPage.WindowHeight, Width = BloodTypeFormPage.WindowWidth, Path = header } };
        // In the main window the tab goes through DisengageTab and in a secondary window through
        // AddTab; in any other window the tab is never shown.
        if (Window.GetWindow(this) is MainWindow mainWindow1)
            mainWindow1.tabControl.DisengageTab(newTab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(newTab);
    }
}
