/*
 * Code-behind for a WPF page that lists employees paid in cash, with the bills and coins that make
 * up each payment and the overall denomination totals. The constructor adapts the shared ribbon:
 * it hides unused buttons, turns the "new" button into a run of the view model's process command,
 * points the export buttons at Excel and CSV handlers, and gives print a two-entry report menu.
 * Every handler reads the view model from DataContext. Reports are produced in two steps: the data
 * is written out as named CSV tables, then ReportLauncher is asked to print a report layout.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.CashPayroll
{
    public partial class CashPayrollBreakdownPage
    {
        public CashPayrollBreakdownPage()
        {
            InitializeComponent();

            // DataContext is set by the XAML, so this cast only works after InitializeComponent;
            // it throws if the context is missing or of another type.
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;
            customRibbon.btnShow.Visibility = Visibility.Hidden;
            customRibbon.btnDelete.Visibility = Visibility.Hidden;
            customRibbon.GrupoPag.Visibility = Visibility.Hidden;

            // The "new" slot is relabelled and bound to the processing command rather than given a
            // click handler.
            customRibbon.btnNew.Label = "Procesar";
            customRibbon.btnNew.Command = viewModel.ProcessCommand;
            customRibbon.btnExportExcel.Click += BtnExport_Click;
            customRibbon.btnExportCsv.Click += BtnExportCsv_Click;
            customRibbon.BtnPrint.Label = "Reporte";
            // Print does not print directly; BtnPrint_Click opens this menu, whose entries launch
            // the summary or detailed report.
            customRibbon.BtnPrint.ContextMenu = BuildReportMenu();
            customRibbon.BtnPrint.Click += BtnPrint_Click;
            // Notification reads viewModel.Result each time this event fires, so the result must
            // be set before the event is raised.
            viewModel.Notification += Notification;
            filterDataGrid.PreviewMouseLeftButtonDown += FilterDataGrid_PreviewMouseLeftButtonDown;
        }

        private System.Windows.Controls.ContextMenu BuildReportMenu()
        {
            var menu = new System.Windows.Controls.ContextMenu { Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom };
            var summary = new System.Windows.Controls.MenuItem { Header = "Resumido" };
            summary.Click += PrintReport;
            menu.Items.Add(summary);
            var detailed = new System.Windows.Controls.MenuItem { Header = "Detallado" };
            detailed.Click += PrintReportByEmployee;
            menu.Items.Add(detailed);
            return menu;
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            var button = (FrameworkElement)sender;
            // Setting PlacementTarget before IsOpen anchors the menu to the clicked button, and
            // the Bottom placement from BuildReportMenu shows it underneath.
            button.ContextMenu.PlacementTarget = button;
            button.ContextMenu.IsOpen = true;
        }

        private void FilterDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Deselect a selected row when clicking it again
            var dep = e.OriginalSource as System.Windows.DependencyObject;
            // Walks up the visual tree from the clicked element, such as the text in a cell, until
            // it reaches the enclosing row; clicks on headers or empty space end with null.
            while (dep != null && dep is not System.Windows.Controls.DataGridRow)
                dep = System.Windows.Media.VisualTreeHelper.GetParent(dep);
            if (dep is System.Windows.Controls.DataGridRow row && row.IsSelected)
            {
                filterDataGrid.SelectedItem = null;
                // Marking the event handled keeps the grid from reselecting the row on the same
                // click, while clicks on unselected rows pass through normally.
                e.Handled = true;
            }
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;
            await customRibbon.ValidPermision(this);
            // The process button is made visible after the permission check, whatever the ribbon
            // set during that check.
            customRibbon.btnNew.Visibility = Visibility.Visible;
            await viewModel.FillPayrollViewList();
        }

        private void Notification(object sender, EventArgs e)
        {
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;
            msgbar.Clear();

            // Success messages get a duration argument of 3 and warnings get 5.
            if (viewModel.Result.Success)
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            else
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;

            // An empty list means processing has not produced data yet, so a warning is shown and
            // no workbook is created.
            if (viewModel.Employees.Count <= 0)
            {
                msgbar.SetWarningAlert("No hay datos: procese la nómina primero.", 5);
                return;
            }

            var table1 = viewModel.Employees.Select(employee => new Dictionary<string, object>
            {
                { "Codigo", employee.EmployeeCode },
                { "Empleado", employee.EmployeeName },
                { "Departamento", employee.Department },
                { "Total a Pagar", employee.TotalToPay },
            }).ToList();

            // Two separate workbooks are exported: one row per employee here, then the
            // denomination totals below; the returned value is discarded.
            _ = new FunctionExcel().ToExcelResource(table1);

            var table2 = viewModel.TotalDenominations.Select(denomination => new Dictionary<string, object>
            {
                { "Tipo", denomination.IsBill ? "Billete" : "Moneda" },
                { "Valor", denomination.Value },
                { "Cantidad", denomination.Quantity },
                { "Subtotal", denomination.Subtotal },
            }).ToList();

            _ = new FunctionExcel().ToExcelResource(table2);
        }

        private void BtnExportCsv_Click(object sender, RoutedEventArgs e)
        {
            // The check uses the grid's items rather than the view model, so the CSV holds
            // whatever rows the grid currently shows.
            if (filterDataGrid.Items.Count <= 0)
            {
                msgbar.SetWarningAlert("No hay datos: procese la nómina primero.", 5);
                return;
            }

            FunctionCsv.ToExportCsv(filterDataGrid);
        }

        /// <summary>
        /// Flattens the payroll to one row per employee per denomination, so an employee with an
        /// empty Breakdown adds no rows. Every column is a string. Value and TotalToPay use N2 in
        /// the current culture, while Subtotal uses invariant F2; for example, 1234.5 becomes
        /// "1,234.50" under en-US, but a subtotal of 500 becomes "500.00".
        /// </summary>
        private static DataTable BuildEmployeeBreakdownTable(CashPayrollBreakdownPageViewModel viewModel)
        {
            var table = new DataTable();
            table.Columns.Add("EmployeeCode", typeof(string));
            table.Columns.Add("EmployeeName", typeof(string));
            table.Columns.Add("Department", typeof(string));
            table.Columns.Add("TotalToPay", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Value", typeof(string));
            table.Columns.Add("Quantity", typeof(string));
            table.Columns.Add("Subtotal", typeof(string));

            foreach (var employee in viewModel.Employees)
                foreach (var denomination in employee.Breakdown)
                    table.Rows.Add(
                        employee.EmployeeCode,
                        employee.EmployeeName,
                        employee.Department,
                        employee.TotalToPay.ToString("N2"),
                        denomination.IsBill ? "Billete" : "Moneda",
                        denomination.Value.ToString("N2"),
                        denomination.Quantity,
                        denomination.Subtotal.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                    );

            return table;
        }

        private void PrintReport(object sender, EventArgs e)
        {
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;
            if (viewModel.Employees.Count <= 0)
            {
                msgbar.SetWarningAlert("No hay datos: procese la nómina primero.", 5);
                return;
            }

            var employeeTable = BuildEmployeeBreakdownTable(viewModel);

            var summaryTable = new DataTable();
            summaryTable.Columns.Add("Type", typeof(string));
            summaryTable.Columns.Add("Value", typeof(string));
            summaryTable.Columns.Add("Quantity", typeof(string));
            summaryTable.Columns.Add("Subtotal", typeof(string));

            foreach (var denomination in viewModel.TotalDenominations)
                summaryTable.Rows.Add(
                    denomination.IsBill ? "Billete" : "Moneda",
                    denomination.Value.ToString("N2"),
                    denomination.Quantity,
                    denomination.Subtotal.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)
                );

            // Both tables are written before ReportLauncher.Print runs. The summary report
            // receives the denomination totals in addition to the employee rows.
            FunctionCsv.ToExportCsv(employeeTable, "CashPayrollBreakdown");
            FunctionCsv.ToExportCsv(summaryTable, "CashPayrollBreakdownSummaries");

            ReportLauncher.Print("Nom\\CashPayrollBreakdown", "CashPayrollBreakdown", "CashPayrollBreakdown", "", "", "", "", "Sum");
        }

        private void PrintReportByEmployee(object sender, EventArgs e)
        {
            var viewModel = (CashPayrollBreakdownPageViewModel)DataContext;
            if (viewModel.Employees.Count <= 0)
            {
                msgbar.SetWarningAlert("No hay datos: procese la nómina primero.", 5);
                return;
            }

            var employeeTable = BuildEmployeeBreakdownTable(viewModel);
            FunctionCsv.ToExportCsv(employeeTable, "CashPayrollBreakdown");
            // The detailed report writes only the employee table, under the same name as the
            // summary report, and prints it with a layout grouped by employee.
            ReportLauncher.Print("Nom\\CashPayrollBreakdownGByEmployee", "CashPayrollBreakdown", "CashPayrollBreakdown");
        }
    }
}
