/*
 * Report page for employee sanctions where the Process, Report, CSV and Filter ribbon buttons
 * share one click handler. When the page loads, the view model's LoadData runs. Process then fills
 * the rows through LoadSanciones, Filter opens or closes the filter panel, and CSV lets the user
 * pick a file for the visible grid. Report runs only when the grid has rows: it writes the grid
 * and the filter data as CSV files under fixed names, then calls ReportLauncher.Print with the
 * grouping choice and its label.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

/// <summary>Process loads the rows; Report writes them and starts the report host; CSV exports the grid.</summary>
public partial class EmployeeSanctionsReportPage : Page
{
    private EmployeeSanctionsReportPageViewModel ViewModel => (EmployeeSanctionsReportPageViewModel)DataContext;

    public EmployeeSanctionsReportPage()
    {
        InitializeComponent();
        // PDF, Excel and Txt get no handler on this page, so they are collapsed.
        foreach (var button in new[] { customRibbon.BtnPDF, customRibbon.BtnExcel, customRibbon.BtnTxt }) button.Visibility = Visibility.Collapsed;
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;
        customRibbon.BtnFilter.Click += Btn_Click;
        Loaded += async (_, _) => await ViewModel.LoadData();
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        if (sender == customRibbon.BtnFilter) ViewModel.Filters.IsOpen = !ViewModel.Filters.IsOpen;
        else if (sender == customRibbon.BtnProcess)
        {
            // The whole ribbon is disabled while the rows load, so no second Process or Report
            // click can start before the load ends.
            customRibbon.IsEnabled = false;
            await ViewModel.LoadSanciones();
            customRibbon.IsEnabled = true;
        }
        else if (sender == customRibbon.BtnCSV) FunctionCsv.ToExportCsv(FilterDataGrid);
        else if (sender == customRibbon.BtnReport && FilterDataGrid.Items.Count > 0) Print();
    }

    private void Print()
    {
        // A file name sends the CSV to the Report folder, where the report host reads it; the
        // filter file follows, and both are written before the launcher starts.
        FunctionCsv.ToExportCsv(FilterDataGrid, "EmployeeSanctionsReport");
        FunctionCsv.ToExportCsv(ViewModel.FilterData(), "EmployeeSanctionsReportFilter");
        ReportLauncher.Print(@"Rrhh\EmployeeSanctionsReport", "EmployeeSanctions", "EmployeeSanctionsReport", $"{ViewModel.AgruparSelecionado}", ViewModel.AgruparPorLabel, "", "false");
    }
}
