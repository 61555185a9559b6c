/*
 * Lists employee sanctions and works like the sanction type list: StandardListPage.Attach wires
 * the grid and ribbon to OpenForm, and the URI from the permission check is passed to every form
 * it opens. TypeLinks makes each row's sanction type a link. Clicking an employee code opens that
 * employee. The report menu item asks the view model for report data, writes it out through
 * FunctionCsv, then launches the sanction detail report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using System.Data;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;

public partial class SanctionsViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml";
    private SanctionsViewPageViewModel ViewModel => (SanctionsViewPageViewModel)DataContext;
    private string pageUri = FallbackUri;

    public SanctionsViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // The two accessors read the row's type id and the type name via its navigation property.
        // The name is null when the navigation is not loaded.
        TypeLinks.Attach(this, FilterDataGrid,
            TypeLinks.SanctionType(item => ((NomEmpSancioneViewModel)item).IdTipoSancion,
                item => ((NomEmpSancioneViewModel)item).IdTipoSancionNavigation?.TipoSanNombre));
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomEmpSancioneViewModel sancion, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new SanctionsFormPage(sancion, isNew, pageUri), UriKind.Relative);
        // When editing, the header shows the sanction id, for example "Sanción 15".
        string headerText = isNew ? "Nueva sanción" : $"Sanción {sancion.IdSancion}";

        // This tab is sized 940 wide by 520 high, larger than the type form's.
        TabItem tabItem = new()
        {
            Header = headerText,
            Content = frame,
            Tag = new TabProperties { Height = 520, Width = 940, Path = headerText }
        };

        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // The row's DataContext supplies the sanction whose EmpCod is opened. Clicks on elements
        // bound to anything else are ignored.
        if (sender is FrameworkElement element && element.DataContext is NomEmpSancioneViewModel sanction)
            EmployeeActions.OpenEmployee(this, sanction.EmpCod);
    }

    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        DataTable? data = await ViewModel.ReportData();
        // A null table is treated as no sanction being selected: a warning is shown, and neither
        // the export nor the print runs.
        if (data is null)
        {
            _ = new CustomMessageBox(MessageType.Warning, DialogType.OK, "Debe seleccionar una sanción").ShowDialog();
            return;
        }

        // The CSV is written under the same name as the report that is printed next.
        FunctionCsv.ToExportCsv(data, "SanctionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\SanctionDetailReport", "SanctionDetail", "SanctionDetailReport", "", "", "", "", "", "*");
    }
}
