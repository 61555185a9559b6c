/*
 * Code-behind for a WPF page where the user picks an employee and prints an employee record
 * report, either detailed or summarized. The constructor hooks the ribbon's Process button, hides
 * the file group and filter button, and starts loading employees through the view model taken from
 * DataContext. Process loads the record and then prints. Printing writes CSV files from the view
 * model and launches a separate report executable with company data as arguments. The view model's
 * Notification event drives the message bar, and initialPage keeps radio-button events from
 * reaching the view model during construction.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.Reportes;
/// <summary>
/// Interaction logic for EmployeeRecordReportView.xaml
/// </summary>
public partial class EmployeeRecordReportView
{
    #region "  PRIVATE DEFINITIONS "

    // Variables

    bool initialPage = false;

    #endregion

    #region "  CONSTRUCTOR AND DESTRUCTORS "
    public EmployeeRecordReportView()
    {
        InitializeComponent();

        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
        // Needs DataContext to already be an EmployeeRecordReportViewModel after
        // InitializeComponent; otherwise the cast or the Notification subscription in LoadData
        // fails.
        LoadData();
        initialPage = true;
    }
    #endregion

    #region "  EVENTS "
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }
    #endregion

    #region "  PRIVATE METHODS "
    private void LoadData()
    {
        var viewModel = (EmployeeRecordReportViewModel)DataContext;
        viewModel.Notification += Notification;
        Mouse.OverrideCursor = Cursors.Wait;
        PerformLoad(viewModel);
        Mouse.OverrideCursor = null;
    }

    private async void PerformLoad(EmployeeRecordReportViewModel viewModel)
    {
        await viewModel.LoadEmployee();
    }
    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (EmployeeRecordReportViewModel)DataContext;
        // The employee link opens the search dialog; the ribbon buttons below are matched by
        // reference in the same way.
        if (sender == empleadolink) SearchEmployee(null);
        else if (sender == customRibbon.BtnFilter) viewModel.VisibilityFilter = viewModel.VisibilityFilter ? false : true;
        else if (sender == customRibbon.BtnProcess)
        {
            // Print runs only after LoadRecord completes, so the exported data reflects the record
            // just loaded.
            await viewModel.LoadRecord();
            Print();
        }
        else if (sender == customRibbon.BtnReport) Print();
        else if (sender == customRibbon.BtnCSV) ExportToCsv();
        else if (sender == customRibbon.BtnExcel) ExportToExcel();
    }
    private void SearchEmployee(object sender)
    {
        EmployeeConsultationWindow window = new();
        AutoMapper.Mapper mapper = new(BusinessLogic.AutoMapperConfig.CreateMap());

        var show = window.ShowDialog();
        // ShowDialog returns a nullable bool; a false or null result leaves the view model
        // unchanged.
        if (show == true)
        {
            var viewModel = (EmployeeRecordReportViewModel)DataContext;
            var empleado = window.SelectedEmployee;
            if (empleado != null)
            {
                viewModel.EmpleadoBox = empleado.EmpCod;
                viewModel.EmpleadoBlock = empleado.EmpNom.Trim();
                // The hire date becomes a fixed day/month/year string, e.g. 5 March 2021 becomes
                // "05/03/2021".
                viewModel.FechaIngresoBox = empleado.EmpFechai.ToString("dd/MM/yyyy");
                viewModel.CargoBox = empleado.EmpCargo.Trim();
                viewModel.IdentificacionBox = empleado.EmpCed;

                viewModel.ImageEmployee = empleado.EmpImagen;
                viewModel.EmpleadoView = empleado;
            }
        }
    }
    private void textBox_LostFocus(object sender, RoutedEventArgs e)
    {
        var viewModel = (EmployeeRecordReportViewModel)DataContext;

        if (sender is not TextBox textbox) return;

        // Only the employee code box triggers validation. Its control name is passed so the view
        // model can tell which field the code came from.
        if (textbox != textBoxEmpleado) return;
        viewModel.ValidationSearchCode(textBoxEmpleado.Name.ToString(), textBoxEmpleado.Text.Trim());
    }
    private void ExportToCsv()
    {

    }

    private void ExportToExcel()
    {

    }
    private void Print()
    {
        var viewModel = (EmployeeRecordReportViewModel)DataContext;
        string exeUrl = AppDomain.CurrentDomain.BaseDirectory + @"JaltaNix.Report.Crystall.exe";
        if (viewModel.RadioDetallado)
        {
            // Detailed mode prints nothing when no records are loaded; the summarized branch has
            // no such check.
            if (viewModel.ListRecord.Count() < 1) return;
            // The data and filter CSV names written here are the same names passed to the report
            // process below.
            FunctionCsv.ToExportCsv(viewModel.GetDataDetallada(), "EmployeeRecord");
            FunctionCsv.ToExportCsv(viewModel.GetFilter(), "EmployeeRecordFilter");

            string persona = "true";
            // Arguments are positional: report path, the trimmed shared company values, two data
            // names, three empty strings and the persona flag.
            StartReport(exeUrl, @"Nom\EmployeeRecordReport", JaltaNix.Utilities.SharedData.NombreCompany.Trim(),
                JaltaNix.Utilities.SharedData.AddressCompany.Trim(), JaltaNix.Utilities.SharedData.RNC.Trim(), JaltaNix.Utilities.SharedData.Tels.Trim(),
                JaltaNix.Utilities.SharedData.Nombre.Trim(), "EmployeeRecord", "EmployeeRecord", "", "", "", persona);
        }
        else
        {
            FunctionCsv.ToExportCsv(viewModel.GetDataResumida(), "EmployeeRecordResumido");
            FunctionCsv.ToExportCsv(viewModel.GetFilterResumida(), "EmployeeRecordResumidoFilter");

            string persona = "true";
            StartReport(exeUrl, @"Nom\EmployeeRecordResumidoReport", JaltaNix.Utilities.SharedData.NombreCompany.Trim(),
                JaltaNix.Utilities.SharedData.AddressCompany.Trim(), JaltaNix.Utilities.SharedData.RNC.Trim(), JaltaNix.Utilities.SharedData.Tels.Trim(),
                JaltaNix.Utilities.SharedData.Nombre.Trim(), "EmployeeRecordResumido", "EmployeeRecordResumido", "", "", "", persona);
        }
    }
    private static void StartReport(string exeUrl, params string[] arguments)
    {
        var startInfo = new ProcessStartInfo(exeUrl);
        // ArgumentList quotes each entry separately, so a value with spaces, such as a company
        // name, stays one argument.
        foreach (var argument in arguments) startInfo.ArgumentList.Add(argument);
        // The report process is started without waiting, so the page stays responsive while it
        // runs.
        Process.Start(startInfo);
    }
    private void RadioButton_Checked(object sender, RoutedEventArgs e)
    {
        // Skips the view model's radio check until construction has finished.
        if (!initialPage) return;
        var viewModel = (EmployeeRecordReportViewModel)DataContext;
        viewModel.RadioVerification();
    }
    private void Notification(object sender, EventArgs e)
    {
        var viewModel = (EmployeeRecordReportViewModel)DataContext;
        // Each notification clears the bar first. Only a failed result then shows a warning, so a
        // success simply removes any earlier warning.
        msgbar.Clear();
        if (!viewModel.Result.Success)
            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
    }
    #endregion

}
