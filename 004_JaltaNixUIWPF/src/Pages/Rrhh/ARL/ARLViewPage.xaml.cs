/*
 * Lists ARL records and opens each one in an ARLFormPage tab. Page_Loaded stores the frame path
 * from the permission check, or FallbackUri when no path comes back, and OpenForm passes that path
 * to the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.ARL;

public partial class ARLViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/ARL/ARLViewPage.xaml";
    private ARSViewPageViewModel ViewModel => (ARSViewPageViewModel)DataContext;
    /// <summary>
    /// Replaced in Page_Loaded; until then, forms receive FallbackUri.
    /// </summary>
    private string pageUri = FallbackUri;

    public ARLViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomAdmRiesgo, NomAdmRiesgoViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomAdmRiesgoViewModel item, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new ARLFormPage(item, isNew, pageUri), UriKind.Relative);
        // A new record reads "Nueva ARL"; an existing one with AdmRiesgoId 7 reads "ARL 7", which
        // is also the tab's Path.
        string header = isNew ? "Nueva ARL" : $"ARL {item.AdmRiesgoId}";
        var tabItem = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = ARLFormPage.WindowHeight, Width = ARLFormPage.WindowWidth, Path = header }
        };
        // A host window of any other type opens no tab.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
