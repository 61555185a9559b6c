/*
 * Sets up the salary-13 report page. The ribbon's Process button runs the view model's
 * LoadDataCommand, and the PDF button is relabelled as a Save button bound to SaveCommand. The
 * Report button writes the grid to CSV and then starts the external report executable, passing the
 * company data as arguments. Command results come back through the view model's Notification event
 * and are shown in the message bar as a success or warning alert.
 */
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

using System.Diagnostics;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using Utilities;
using DataGrid = System.Windows.Controls.DataGrid;
using Button = System.Windows.Controls.Button;
using UI.WPF.Utilities;
using UI.WPF.Utilities.FilterPanel;
using ComboBox = System.Windows.Controls.ComboBox;

/// <summary>
/// Lógica de interacción para GenerateSalary13ReportPage.xaml
/// </summary>
public partial class GenerateSalary13ReportPage : Page
{
    public GenerateSalary13ReportPage()
    {
        InitializeComponent();
        Mouse.OverrideCursor = Cursors.Wait;

        // The cast expects DataContext to already hold a GenerateSalary13ReportPageViewModel after
        // InitializeComponent. Any other type throws InvalidCastException, and a null DataContext
        // fails on the next line.
        GenerateSalary13ReportPageViewModel viewModel = (GenerateSalary13ReportPageViewModel)DataContext;
        customRibbon.BtnProcess.Command = viewModel.LoadDataCommand;

        customRibbon.BtnReport.Click += Btn_Click;
        // The PDF slot is reused as the save button, and the filter and the other export buttons
        // are hidden.
        customRibbon.BtnPDF.SetIcon(MahApps.Metro.IconPacks.PackIconMaterialKind.ContentSave, "AppSuccessBrush");
        customRibbon.BtnPDF.Label = "Guardar";
        customRibbon.BtnPDF.ToolTip = "Guardar salario 13";
        customRibbon.BtnPDF.IsEnabled = true;
        customRibbon.BtnPDF.Command = viewModel.SaveCommand;

        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
        customRibbon.BtnExcel.Visibility = Visibility.Collapsed;
        customRibbon.BtnCSV.Visibility = Visibility.Collapsed;
        customRibbon.BtnTxt.Visibility = Visibility.Collapsed;

        // Load and save results reach the page only through this event, which reads
        // viewModel.Result.
        viewModel.Notification += Notification;
        // The year and the payment date both default to today's date.
        viewModel.YearSelected = DateTime.Now;
        viewModel.PaymentDateSelected = DateTime.Now;
        Mouse.OverrideCursor = null;
    }

    private void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Marking the click as handled stops it from bubbling further.
        e.Handled = true;
        if (sender == customRibbon.BtnReport)
            Print();
    }

    private void Print()
    {
        // An empty grid writes no CSV and starts no process.
        if (FilterDataGrid.ItemsSource is null || FilterDataGrid.ItemsSourceCount < 1)
            return;

        // The CSV is written under the same name that is passed as the last argument below.
        FunctionCsv.ToExportCsv(FilterDataGrid, "GenerateSalary13Report");
        string path = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        // The arguments are positional: report path, company name, address, RNC, phones,
        // SharedData.Nombre, then two report names. A null SharedData value throws on Trim.
        string[] commandArgs =
        {
            "Rrhh\\GenerateSalary13Report", SharedData.NombreCompany.Trim(),
            SharedData.AddressCompany.Trim(), SharedData.RNC.Trim(), SharedData.Tels.Trim(),
            SharedData.Nombre.Trim(), "GenerateSalary13", "GenerateSalary13Report"
        };

        // This overload takes a list of separate arguments, so values containing spaces arrive
        // intact.
        Process.Start(path, commandArgs);
    }

    private void Notification(object? sender, EventArgs e)
    {
        GenerateSalary13ReportPageViewModel viewModel = (GenerateSalary13ReportPageViewModel)DataContext;

        // Result.Success decides between the success and warning styles, and both calls pass the
        // same value, 5.
        if (viewModel.Result.Success)
        {
            msgbar.SetSuccessAlert(viewModel.Result.Message, 5);
        }
        else
        {
            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

    }
}
