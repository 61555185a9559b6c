/*
 * Edits one medical license through StandardFormPage and adds printing. The ribbon's print button
 * is shown, and the view model's PrintRequested event runs PrintDetail, which fetches report data,
 * writes it as a CSV file and starts the report host.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;

/// <summary>
/// A medical license of an employee, opened from its list, the employee's actions or the calendar.
/// </summary>
public partial class MedicalLicenseFormPage : Page
{
    private readonly string uri;

    private MedicalLicenseFormPageViewModel ViewModel => (MedicalLicenseFormPageViewModel)DataContext;

    public MedicalLicenseFormPage(NomLicenciasMedicaViewModel? licencia, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        // The handler is subscribed before Attach and before the record is opened.
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Licencia médica");
        // A null licencia, which the signature allows, is replaced with an empty view model, so
        // the form always has an item.
        ViewModel.Item = licencia ?? new NomLicenciasMedicaViewModel();
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);

    /// <summary>
    /// The as-cast passes null to SetEmployeeAsync when the sender is not a TextBox.
    /// </summary>
    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e) => await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();
        // With no data, no file is written and no report is launched.
        if (data == null) return;
        FunctionCsv.ToExportCsv(data, "MedicalLicenseDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\MedicalLicenseDetailReport", "MedicalLicenseDetail", "MedicalLicenseDetailReport", "", "", "", "", "", "*");
    }
}
