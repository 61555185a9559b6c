/*
 * Lists commissions through the shared StandardListPage wiring and opens each one in a
 * CommissionFormPage hosted in a new tab. Page_Loaded runs the ribbon permission check and keeps
 * the frame's source path in pageUri, and OpenForm hands that path to every form it opens.
 * FilterEmployee lets other code narrow the list to one code by setting the search text and
 * running the search command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.Commission;

public partial class CommissionViewPage : Page
{
    public const string Route = "Pages/Nom/Commission/CommissionViewPage.xaml";
    CommissionViewPageViewModel ViewModel => (CommissionViewPageViewModel)DataContext;

    /// <summary>
    /// Starts equal to Route, so a form opened before Page_Loaded finishes still receives a path.
    /// </summary>
    string pageUri = "Pages/Nom/Commission/CommissionViewPage.xaml";

    public CommissionViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Comisione, ComisioneViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    public void FilterEmployee(string? code = null)
    {
        // A null, empty or blank code leaves the current search untouched; "  E01 " becomes "E01"
        // before the search runs.
        if (string.IsNullOrWhiteSpace(code)) return;
        ViewModel.SearchText = code.Trim();
        ViewModel.SearchCommand.Execute(null);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? Route;
    }

    private void OpenForm(ComisioneViewModel comision, bool isNew)
    {
        Frame frame = new Frame();
        frame.Navigate(new CommissionFormPage(comision, isNew, pageUri), UriKind.Relative);

        // An existing record with IdComision 15 gets the header "Comisión 15", and the same text
        // becomes the tab's Path.
        string? header = isNew ? "Nueva comisión" : $"Comisión {comision.IdComision}";

        var newTab = new TabItem { Header = header, Content = frame, Tag = new TabProperties { Height = CommissionFormPage.WindowHeight, Width = CommissionFormPage.WindowWidth, Path = header } };

        // A page hosted in a window that is neither MainWindow nor SecondaryWindow opens no tab.
        if (Window.GetWindow(this) is MainWindow mw) mw.tabControl.DisengageTab(newTab, false);
        else if (Window.GetWindow(this) is SecondaryWindow sw) sw.tabSecondControl.AddTab(newTab, false, null);
    }
}
