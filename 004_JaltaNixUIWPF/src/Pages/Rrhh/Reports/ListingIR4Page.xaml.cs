/*
 * Code-behind for a WPF report page that lists IR4 payroll data in a FilterDataGrid. It passes
 * ribbon actions to the page's ListingIR4ReportViewModel and turns the view model's Notification
 * events into message-bar alerts. The constructor sends four ribbon buttons to one click handler,
 * which tells them apart by sender. Right-clicking a grid column header opens a menu built once,
 * whose checkboxes show or hide columns. Each checkbox finds its column through its Tag string, so
 * the tag list in BuildColumnVisibilityMenu and the switch in SetColumnVisibility must stay in
 * step.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    public partial class ListingIR4Page : Page
    {
        /// <summary>
        /// Built once and reused, so the checkboxes keep their checked state between openings of
        /// the menu.
        /// </summary>
        private ContextMenu columnVisibilityMenu;

        public ListingIR4Page()
        {
            InitializeComponent();

            // The cast assumes DataContext already holds a ListingIR4ReportViewModel once
            // InitializeComponent returns; a different type throws InvalidCastException here.
            var viewModel = (ListingIR4ReportViewModel)DataContext;

            viewModel.Notification += Notification;

            // All four buttons share Btn_Click, which compares sender against each ribbon button
            // to pick the action.
            customRibbon.BtnReport.Click += Btn_Click;
            customRibbon.BtnCSV.Click += Btn_Click;
            customRibbon.BtnExcel.Click += Btn_Click;
            customRibbon.BtnProcess.Click += Btn_Click;
            // PDF and Filter get no click handlers and are disabled, so they never take part in
            // Btn_Click.
            customRibbon.BtnPDF.IsEnabled = false;
            customRibbon.BtnFilter.IsEnabled = false;

            columnVisibilityMenu = BuildColumnVisibilityMenu();
            FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;
        }

        private ContextMenu BuildColumnVisibilityMenu()
        {
            // Each Tag must equal a case in SetColumnVisibility's switch; a tag with no case falls
            // to null and its checkbox does nothing.
            var columns = new (string Tag, string Header)[]
            {
                ("nombreColumn", "Nombre"),
                ("cedulaColumn", "Cédula"),
                ("sueldoColumn", "Sueldo"),
                ("otrasRemColumn", "Otras Remuneraciones"),
                ("otrosPagosColumn", "Otros Pagos"),
                ("totalPagadoColumn", "Total Pagado"),
                ("retencionColumn", "Retención S.S"),
                ("sueldoSubRetColumn", "Sueldos Suj. Retención"),
                ("isrColumn", "ISR"),
                ("saldoAFColumn", "Saldo a Favor"),
                ("nuevoSaldoAFColumn", "Nuevo Saldo a Favor"),
                ("diferenciaColumn", "Diferencia"),
                ("ingresoExentoColumn", "Ingreso Exento")
            };

            var contextMenu = new ContextMenu();
            // A WrapPanel lays the checkboxes out as a grid instead of one long vertical menu
            // list; the label is wider than a checkbox so it fills its own row.
            var panel = new ItemsControl
            {
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
            };
            panel.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });

            foreach (var (tag, header) in columns)
            {
                // IsChecked is set in the initializer before the Checked handler is attached, so
                // building the menu does not change any column; every column is assumed visible at
                // start.
                var cb = new CheckBox { Tag = tag, Content = header, IsChecked = true, Margin = new Thickness(3), Width = 200 };
                cb.Checked += CheckBox_Checked;
                cb.Unchecked += CheckBox_Unchecked;
                panel.Items.Add(cb);
            }

            contextMenu.Items.Add(panel);
            return contextMenu;
        }

        private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // OriginalSource is often an inner element of the header, such as its text, so the
            // visual tree is walked up to the DataGridColumnHeader.
            var header = FindAncestor<System.Windows.Controls.Primitives.DataGridColumnHeader>(e.OriginalSource as System.Windows.DependencyObject);
            // Right-clicks on cells or empty grid space find no header and are left to the grid's
            // default handling.
            if (header == null) return;

            // Anchor menu to the column header
            columnVisibilityMenu.PlacementTarget = header;
            columnVisibilityMenu.IsOpen = true;

            // Prevent the native FilterDataGrid context menu from appearing
            e.Handled = true;
        }

        /// <summary>
        /// The start element itself is tested first, then each visual parent in turn; null is
        /// returned once the tree root is passed without a match.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            while (current != null)
            {
                if (current is T t) return t;
                current = VisualTreeHelper.GetParent(current);
            }
            return null;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Collapsed);

        private void SetColumnVisibility(object sender, Visibility visibility)
        {
            // Ignores events from anything other than a CheckBox whose Tag is a string.
            if (sender is not CheckBox cb || cb.Tag is not string tag) return;

            var column = tag switch
            {
                "nombreColumn" => nombreColumn,
                "cedulaColumn" => cedulaColumn,
                "sueldoColumn" => sueldoColumn,
                "otrasRemColumn" => otrasRemColumn,
                "otrosPagosColumn" => otrosPagosColumn,
                "totalPagadoColumn" => totalPagadoColumn,
                "retencionColumn" => retencionColumn,
                "sueldoSubRetColumn" => sueldoSubRetColumn,
                "isrColumn" => isrColumn,
                "saldoAFColumn" => saldoAFColumn,
                "nuevoSaldoAFColumn" => nuevoSaldoAFColumn,
                "diferenciaColumn" => diferenciaColumn,
                "ingresoExentoColumn" => ingresoExentoColumn,
                _ => null
            };
            if (column != null) column.Visibility = visibility;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// The two if-chains are separate, but a sender matches at most one button, so only one
        /// action runs per click.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (ListingIR4ReportViewModel)DataContext;

            if (sender == customRibbon.BtnReport)
                PrintReport();
            else if (sender == customRibbon.BtnCSV)
                ExportToCsv();

            if (sender == customRibbon.BtnExcel)
                ExportToExcel();
            else if (sender == customRibbon.BtnProcess)
            {
                // The whole ribbon stays disabled while LoadIR4 is awaited, which blocks repeat
                // processing or exports during the load.
                ButtonDisabled();
                await viewModel.LoadIR4();
                ButtonEnabled();
            }
        }

        private void ButtonDisabled()
        {
            customRibbon.IsEnabled = false;
        }

        private void ButtonEnabled()
        {
            customRibbon.IsEnabled = true;
        }

        private void PrintReport()
        {
            // Nothing is launched when the grid has no source or no rows.
            if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1) return;
            // The grid is written to CSV under the name "ListingIR4", the same name passed as the
            // last two arguments to the report executable.
            FunctionCsv.ToExportCsv(FilterDataGrid, "ListingIR4");

            // The report executable is expected in the application's base directory.
            string reportPath = AppDomain.CurrentDomain.BaseDirectory + @"JaltaNix.Report.Crystall.exe";
            var args = new[]
            {
                @"Rrhh\ListingIR4Report",
                SharedData.NombreCompany.Trim(),
                SharedData.AddressCompany.Trim(),
                SharedData.RNC.Trim(),
                SharedData.Tels.Trim(),
                SharedData.Nombre.Trim(),
                "ListingIR4",
                "ListingIR4"
            };
            // ArgumentList passes each value as its own argument, so a company name or address
            // with spaces stays one argument.
            var startInfo = new ProcessStartInfo(reportPath);
            foreach (var arg in args)
                startInfo.ArgumentList.Add(arg);
            Process.Start(startInfo);
        }

        private void ExportToExcel()
        {
            // With a selection, only the selected rows are exported; for example, 3 selected rows
            // out of 50 yield 3 dictionaries, and with no selection all 50 are exported.
            IEnumerable items = FilterDataGrid.SelectedItems?.Count > 0
                                ? FilterDataGrid.SelectedItems
                                : FilterDataGrid.ItemsSource;

            // Every row must be a DataIR or Cast throws InvalidCastException. Each row becomes a
            // dictionary of export heading to value.
            List<Dictionary<string, object>> dataDicList = items.Cast<DataIR>()
                .Select(item => new Dictionary<string, object>
                    {
                        { "Registro", item.Cantidad },
                        { "Nombre", item.Nombre },
                        { "Cedula", item.Cedula },
                        { "Sueldos", item.Sueldos },
                        { "Otras Remuneraciones", item.OtrosRe },
                        { "Otros Pagos", item.OtrosPagos },
                        { "Total Pagado", item.TotalPag },
                        { "Retencion S.S", item.RetencionSeguridadSocial },
                        { "Sueldos Suj. Retencion", item.Sueldosubret },
                        { "ISR", item.Isr },
                        { "Saldo a Favor", item.Saldoaf },
                        { "Nuevo Saldo a Favor", item.Nsaldoaf },
                        { "Diferencia", item.Diferencia },
                        { "Ingreso Exento", item.IngresoExento }
                    }).ToList();
            var export = new FunctionExcel();
            export.ToExcelResource(dataDicList);

        }


        private void ExportToCsv()
        {
           
            // Unlike PrintReport, no file name is given, so FunctionCsv's default naming applies.
            FunctionCsv.ToExportCsv(FilterDataGrid);
        }

        private void Notification(object sender, EventArgs e)
        {
            ListingIR4ReportViewModel viewModel = (ListingIR4ReportViewModel)DataContext;

            // In normal mode the bar is cleared and then shows success for 3 or a warning for 5.
            // In delete mode a success shows nothing and the bar is not cleared, so only failures
            // are reported.
            if (!viewModel.IsDelete)
            {
                msgbar.Clear();
                if (viewModel.Result.Success)
                {
                    msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
            else
            {
                if (viewModel.Result.Success)
                {

                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
        }

        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the page background clears the selection, so a later Excel export covers
            // all rows again.
            FilterDataGrid.SelectedItem = null;
        }
    }
}
