/*
 * Lists medical licenses through StandardListPage and sends new or selected rows to OpenForm,
 * which hosts a MedicalLicenseFormPage in a new tab sized 960 by 780. Each row's license type is
 * linked through TypeLinks, and clicking an employee code opens that employee. Page_Loaded
 * validates permissions and stores the frame URI that forms receive. The report menu item asks the
 * view model for report data, stops with a validation message when there is none, and otherwise
 * exports a CSV before launching the detailed report.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;

public partial class MedicalLicenseViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml";

    private MedicalLicenseViewPageViewModel ViewModel => (MedicalLicenseViewPageViewModel)DataContext;

    public MedicalLicenseViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomLicenciasMedica, NomLicenciasMedicaViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // The selectors read the row's IdTipoLicencia and the type name from
        // IdTipoLicenciaNavigation, which gives null when the navigation is not loaded.
        TypeLinks.Attach(this, FilterDataGrid, TypeLinks.MedicalLicenseType(item => ((NomLicenciasMedicaViewModel)item).IdTipoLicencia, item => ((NomLicenciasMedicaViewModel)item).IdTipoLicenciaNavigation?.TipoLicNombre));
    }

    /// <summary>
    /// Keeps the fallback when no frame or source is found, and also for forms opened before
    /// loading finishes.
    /// </summary>
    private string pageUri = FallbackUri;

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomLicenciasMedicaViewModel? licencia, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new MedicalLicenseFormPage(licencia, isNew, pageUri), UriKind.Relative);

        // An edit needs a non-null license; for example IdLicencia 15 gives the header and Path
        // "Licencia médica 15".
        string key = isNew ? "Nueva licencia médica" : $"Licencia médica {licencia!.IdLicencia}";
        TabItem tab = new TabItem
        {
            Header = key,
            Content = frame,
            Tag = new TabProperties { Height = 780, Width = 960, Path = key }
        };

        if (Window.GetWindow(this) is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(tab, false);
        }
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
        {
            secondaryWindow.tabSecondControl.AddTab(tab, false);
        }
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Only elements bound to a license row react; clicks on anything else are ignored.
        if (sender is FrameworkElement { DataContext: NomLicenciasMedicaViewModel licencia })
            EmployeeActions.OpenEmployee(this, licencia.EmpCod);
    }

    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        var ReportData = await ViewModel.ReportData();
        // No report data means no license was selected, so the user is told and neither the CSV
        // nor the report is produced.
        if (ReportData is null)
        {
            new CustomMessageBox(
               JaltaNix.Utilities.Enums.MessageType.Validation,
               JaltaNix.Utilities.Enums.DialogType.Ok,
               "Debe seleccionar una licencia médica"
               ).ShowDialog();
            return;
        }
        FunctionCsv.ToExportCsv(ReportData, "MedicalLicenseDetailReport");

        var parameters = new[]
        {
            "",
            "",
            "",
            "",
            "",
            "*"
        };

        // Runs after the CSV export, passing five empty parameters followed by an asterisk.
        ReportLauncher.Print("Rrhh\\Detailed\\MedicalLicenseDetailReport", "MedicalLicenseDetail", "MedicalLicenseDetailReport", parameters);
    }
}
