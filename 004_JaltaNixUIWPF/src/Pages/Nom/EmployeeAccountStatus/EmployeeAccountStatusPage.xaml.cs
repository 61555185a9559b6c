/*
 * Runs an employee account-status report from ribbon buttons. The constructor hides the PDF, Excel
 * and text buttons and routes Process, Report, CSV and Filter clicks into one handler. The view
 * model's Notification event clears the message bar and shows a warning only when Result reports
 * failure.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.EmployeeAccountStatus;

/// <summary>Process loads the employee's loans and payments; Report writes them and starts the report host; CSV exports the grid.</summary>
public partial class EmployeeAccountStatusPage : Page
{
    private EmployeeAccountStatusPageViewModel ViewModel => (EmployeeAccountStatusPageViewModel)DataContext;

    public EmployeeAccountStatusPage()
    {
        InitializeComponent();
        foreach (var button in new[] { customRibbon.BtnPDF, customRibbon.BtnExcel, customRibbon.BtnTxt }) button.Visibility = Visibility.Collapsed;
        foreach (var button in new[] { customRibbon.BtnProcess, customRibbon.BtnReport, customRibbon.BtnCSV, customRibbon.BtnFilter }) button.Click += Btn_Click;
        ViewModel.Notification += (_, _) => { msgbar.Clear(); if (!ViewModel.Result.Success) msgbar.SetWarningAlert(ViewModel.Result.Message, 5); };
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Marks the routed click as handled so it stops bubbling up the element tree.
        e.Handled = true;
        if (sender == customRibbon.BtnFilter) ViewModel.Filters.IsOpen = !ViewModel.Filters.IsOpen;
        else if (sender == customRibbon.BtnProcess) await ViewModel.LoadPrestamosCommand.ExecuteAsync(null);
        else if (sender == customRibbon.BtnCSV) FunctionCsv.ToExportCsv(FilterDataGrid);
        else if (sender == customRibbon.BtnReport && FilterDataGrid.Items.Count > 0)
        {
            FunctionCsv.ToExportCsv(FilterDataGrid, "EmployeeAccountStatusReport");
            FunctionCsv.ToExportCsv(ViewModel.FilterData(), "EmployeeAccountStatusReportFilter");
            ReportLauncher.Print(@"Nom\EmployeeAccountStatusReport", "EmployeeAccountStatus", "EmployeeAccountStatusReport");
        }
    }
}
