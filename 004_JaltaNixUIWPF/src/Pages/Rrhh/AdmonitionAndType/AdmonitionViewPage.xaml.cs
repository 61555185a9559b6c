/*
 * Lists employee admonitions through the shared list-page wiring and opens each in an
 * AdmonitionFormPage tab sized 980 by 540. That form receives the page address found on load. Grid
 * type links are built from each row's type id and name, and clicking an employee code opens that
 * employee. The report menu exports the selected record's data to CSV before launching the detail
 * report.
 */
namespace JaltaNix.UI.WPF.Pages.Rrhh.AdmonitionAndType;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using JaltaNix.Data.Models;

public partial class AdmonitionViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml";

    private AdmonitionViewPageViewModel ViewModel => (AdmonitionViewPageViewModel)DataContext;
    /// <summary>
    /// Replaced in Page_Loaded by the frame's source, and the form reuses it for its own permission
    /// check.
    /// </summary>
    private string pageUri = FallbackUri;

    //Constructor
    public AdmonitionViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomEmpAmonestacione, NomEmpAmonestacioneViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // The type name is null when the row's type navigation is not loaded.
        TypeLinks.Attach(this, FilterDataGrid, TypeLinks.AdmonitionType(item => ((NomEmpAmonestacioneViewModel)item).IdTipoAmonestacion, item => ((NomEmpAmonestacioneViewModel)item).IdTipoAmonestacionNavigation?.TipoAmoNombre));
    }

    //Methods
    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomEmpAmonestacioneViewModel amonestacion, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new AdmonitionFormPage(amonestacion, isNew, pageUri), UriKind.Relative);

        // Editing record 12 gives "Amonestación 12" as both header and path.
        var title = isNew ? "Nueva amonestación" : $"Amonestación {amonestacion.IdAmonestacion}";
        var tab = new TabItem
        {
            Header = title,
            Content = frame,
            Tag = new TabProperties { Height = 540, Width = 980, Path = title }
        };

        if (System.Windows.Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab);
        else if (System.Windows.Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // The row is found through the clicked element's DataContext, and clicks on any other
        // element are ignored.
        if (sender is FrameworkElement element && element.DataContext is NomEmpAmonestacioneViewModel amonestacion)
            EmployeeActions.OpenEmployee(this, amonestacion.EmpCod);
    }

    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        var data = await ViewModel.ReportData();
        // Null data is treated as no admonition selected, so no CSV or report is produced.
        if (data == null)
        {
            _ = new CustomMessageBox(MessageType.Warning, DialogType.Ok, "Debe seleccionar una amonestación").ShowDialog();
            return;
        }

        FunctionCsv.ToExportCsv(data, "AdmonitionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\AdmonitionDetailReport", "AdmonitionDetail", "AdmonitionDetailReport", "", "", "", "", "", "*");
    }
}
