/*
 * Lists institutions and opens each one in an InstitutionFormPage tab sized by that form's
 * constants. Page_Loaded keeps the frame path from the permission check, or FallbackUri when none
 * comes back, and OpenForm passes it to the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Institution;

public partial class InstitutionViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/Institution/InstitutionViewPage.xaml";
    private InstitutionViewPageViewModel ViewModel => (InstitutionViewPageViewModel)DataContext;
    /// <summary>
    /// Holds FallbackUri until Page_Loaded replaces it, so early forms still get a path.
    /// </summary>
    private string pageUri = FallbackUri;

    public InstitutionViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Centro, CentroViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(CentroViewModel item, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new InstitutionFormPage(item, isNew, pageUri), UriKind.Relative);
        // A new record reads "Nueva institución"; an existing one with Id 12 reads "Institución
        // 12", which is also the tab's Path.
        string header = isNew ? "Nueva institución" : $"Institución {item.Id}";
        var tabItem = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = InstitutionFormPage.WindowHeight, Width = InstitutionFormPage.WindowWidth, Path = header }
        };
        // A host window of any other type opens no tab.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
