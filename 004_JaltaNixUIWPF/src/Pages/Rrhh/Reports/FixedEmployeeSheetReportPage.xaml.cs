/*
 * Report page for the fixed employee sheet, wired like the sanctions report but with no filter and
 * no load when the page opens. Process awaits the view model's LoadData with the ribbon disabled,
 * and CSV lets the user save the visible grid. Report runs only when the grid holds rows: it
 * writes the grid to the Report folder as FixedEmployeeSheetReport.csv and then calls
 * ReportLauncher.Print.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

/// <summary>Process loads the rows; Report writes them and starts the report host; CSV exports the grid.</summary>
public partial class FixedEmployeeSheetReportPage : Page
{
    private FixedEmployeeSheetReportPageViewModel ViewModel => (FixedEmployeeSheetReportPageViewModel)DataContext;

    public FixedEmployeeSheetReportPage()
    {
        InitializeComponent();
        foreach (var button in new[] { customRibbon.BtnPDF, customRibbon.BtnExcel, customRibbon.BtnTxt }) button.Visibility = Visibility.Collapsed;
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;
        // Filter has no click handler here, so it is collapsed with the other unused buttons.
        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        if (sender == customRibbon.BtnProcess)
        {
            customRibbon.IsEnabled = false;
            await ViewModel.LoadData();
            customRibbon.IsEnabled = true;
        }
        else if (sender == customRibbon.BtnCSV) FunctionCsv.ToExportCsv(FilterDataGrid);
        else if (sender == customRibbon.BtnReport && FilterDataGrid.Items.Count > 0) Print();
    }

    private void Print()
    {
        FunctionCsv.ToExportCsv(FilterDataGrid, "FixedEmployeeSheetReport");
        ReportLauncher.Print(@"Rrhh\FixedEmployeeSheetReport", "FixedEmployeeSheet", "FixedEmployeeSheetReport");
    }
}
