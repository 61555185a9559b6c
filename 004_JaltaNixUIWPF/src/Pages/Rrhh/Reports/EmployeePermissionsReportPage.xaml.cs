/*
 * Shows employee permission records in a filterable grid and drives the ribbon actions on them:
 * load, reload, export, print and column hiding. The constructor wires every ribbon button to one
 * click handler and builds a single reusable context menu, then starts the asynchronous load.
 * Right-clicks on a column header open that menu, and its check boxes show or hide grid columns by
 * tag. Exports use the selected rows if any, otherwise the whole source. Printing writes the grid
 * and filter data to CSV, then launches an external report program with positional arguments.
 */
using JaltaNix.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Utilities.FilterPanel;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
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
    public partial class EmployeePermissionsReportPage : Page
    {
        /// <summary>
        /// Built once in the constructor and reused on each header right-click, so check box states
        /// persist between openings.
        /// </summary>
        private ContextMenu columnVisibilityMenu;
        public EmployeePermissionsReportPage()
        {
            InitializeComponent();

            // Every ribbon button shares one handler, which tells them apart by comparing the
            // sender.
            customRibbon.BtnFilter.Click += Btn_Click;
            customRibbon.BtnProcess.Click += Btn_Click;
            customRibbon.BtnReport.Click += Btn_Click;
            customRibbon.BtnCSV.Click += Btn_Click;
            customRibbon.BtnExcel.Click += Btn_Click;
            customRibbon.BtnPDF.Click += Btn_Click;

            columnVisibilityMenu = BuildColumnVisibilityMenu();
            this.FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;
            // The method is async void, so the constructor returns before the data arrives.
            LoadData();
        }

        private ContextMenu BuildColumnVisibilityMenu()
        {
            // Each tag must match a case in SetColumnVisibility; a new column needs an entry in
            // both places.
            var columnEntries = new[]
            {
                ("empCodColumn", "Codigo Empleado"),
                ("empNomColumn", "Nombre"),
                ("tipoPermisoColumn", "Tipo de Permiso"),
                ("fechaIColumn", "Salida"),
                ("fechaFColumn", "Entrada"),
                ("diasColumn", "Dias"),
                ("horaColumn", "Hora"),
            };

            // A WrapPanel lets the 400-wide label take a row while the 200-wide check boxes sit
            // side by side below it.
            var itemsControl = new ItemsControl
            {
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
            };

            itemsControl.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });

            foreach (var (tag, header) in columnEntries)
            {
                // IsChecked is set before the handlers are attached, so building the menu raises
                // no Checked events.
                var cb = new CheckBox
                {
                    Tag = tag,
                    Content = header,
                    IsChecked = true,
                    Margin = new Thickness(3),
                    Width = 200
                };
                cb.Checked += CheckBox_Checked;
                cb.Unchecked += CheckBox_Unchecked;
                itemsControl.Items.Add(cb);
            }

            return new ContextMenu { Items = { itemsControl } };
        }

        private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Climbs from the clicked element, so right-clicks on cells or empty grid space find
            // no header and fall through untouched.
            var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
            if (header == null)
                return;

            columnVisibilityMenu.PlacementTarget = header;
            columnVisibilityMenu.IsOpen = true;
            // Handling the tunnelling event keeps the right-click from reaching the grid's own
            // handlers.
            e.Handled = true;
        }

        private static T FindAncestor<T>(DependencyObject? current) where T : DependencyObject
        {
            // Returns the start element itself when it is already a T, and null when the visual
            // tree runs out without one.
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }
            return current as T;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void LoadData()
        {
            var viewModel = (EmployeePermissionsReportPageViewModel)DataContext;
            Mouse.OverrideCursor = Cursors.Wait;

            // Runs in order: LoadPermisos is only awaited after LoadData completes, and the wait
            // cursor covers both.
            await viewModel.LoadData();
            await viewModel.LoadPermisos();

            Mouse.OverrideCursor = null;
        }

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (EmployeePermissionsReportPageViewModel)DataContext;
            e.Handled = true; // Prevent event bubbling

            if (sender == customRibbon.BtnFilter)
            {
                // Toggles the filter panel, so a second click closes it.
                viewModel.Filters.IsOpen = !viewModel.Filters.IsOpen;
            }
            else if (sender == customRibbon.BtnProcess)
            {
                // The whole ribbon is disabled while permissions reload, so no other action can
                // start meanwhile.
                ButtonDisabled();
                await viewModel.LoadPermisos();
                ButtonEnabled();
            }
            else if (sender == customRibbon.BtnReport)
            {
                Print();
            }
            else if (sender == customRibbon.BtnExcel)
                ExportToExcel();
            else if (sender == customRibbon.BtnCSV)
                ExportToCsv();
            else if (sender == customRibbon.BtnPDF)
                ExportToPdf();
        }

        private void ButtonDisabled() => customRibbon.IsEnabled = false;

        private void ButtonEnabled() => customRibbon.IsEnabled = true;

        private void ExportToExcel()
        {
            // If SelectedItems is null the comparison is false and the full source is used; with
            // three rows selected, only those three are exported.
            var itemsSource = FilterDataGrid.SelectedItems?.Count > 0
                ? FilterDataGrid.SelectedItems
                : FilterDataGrid.ItemsSource;

            // Every item is cast to NomEmppermisoViewModel, so the source must hold only that
            // type; the dictionary keys become the export's column names.
            List<Dictionary<string, object>> myData = itemsSource.Cast<NomEmppermisoViewModel>()
            .Select(item => new Dictionary<string, object>
            {
                { "codigo", item.IdPermiso },
                { "Codigo Empleado", item.EmpCod },
                { "Nombre", item.EmpNom.Trim() },
                { "Tipo de Permiso", item.TipoPermisoNombre.Trim() },
                { "Salida", item.PermFechai },
                { "Retorno", item.PermFechaf },
                { "Dias", item.DiaPermisos },
                { "Horas", item.TiempoPermiso }
            }).ToList();

            var excel = new FunctionExcel();

            excel.ToExcelResource(myData);
        }

        private void ExportToCsv() => FunctionCsv.ToExportCsv(FilterDataGrid);

        private void ExportToPdf()
        {
        }

        private void Print()
        {
            // Nothing is written or launched when the grid has no rows.
            if (FilterDataGrid.ItemsSource == null || this.FilterDataGrid.ItemsSourceCount < 1)
                return;

            var viewModel = (EmployeePermissionsReportPageViewModel)base.DataContext;
            // Both CSV files are written before the report program starts.
            FunctionCsv.ToExportCsv(this.FilterDataGrid, "EmployeePermissionsReport");
            FunctionCsv.ToExportCsv(viewModel.FilterData(), "EmployeePermissionsReportFilter");
            string fileName = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            string includeFilters = !new CustomMessageBox(MessageType.Question, DialogType.OkCancel, "Desea imprimir los Filtros?").ShowDialog().Value ? "true" : "false";
            var startInfo = new ProcessStartInfo(fileName);
            // ArgumentList passes each entry as a separate argument, quoting as needed, so values
            // with spaces stay whole and the empty string still takes its position.
            foreach (string argument in new[]
            {
                "Rrhh\\EmployeePermissionsReport",
                SharedData.NombreCompany.Trim(),
                SharedData.AddressCompany.Trim(),
                SharedData.RNC.Trim(),
                SharedData.Tels.Trim(),
                SharedData.Nombre.Trim(),
                "EmployeePermission",
                "EmployeePermissionsReport",
                $"{viewModel.AgruparSelecionado}",
                $"{viewModel.AgruparPorLabel}",
                "",
                includeFilters
            })
            {
                startInfo.ArgumentList.Add(argument);
            }
            Process.Start(startInfo);
        }

        /// <summary>
        /// Clearing the selection here makes the next export fall back to the full source.
        /// </summary>
        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
            => FilterDataGrid.SelectedItem = null;

        private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Collapsed);

        private void SetColumnVisibility(object sender, Visibility visibility)
        {
            // Ignores senders that are not check boxes or whose tag is not a string.
            if (sender is not CheckBox checkBox || checkBox.Tag is not string columnName)
                return;

            // Maps the tag to the named column field; an unknown tag yields null and changes
            // nothing.
            DataGridColumn column = columnName switch
            {
                "empCodColumn" => empCodColumn,
                "empNomColumn" => empNomColumn,
                "tipoPermisoColumn" => tipoPermisoColumn,
                "fechaIColumn" => fechaIColumn,
                "fechaFColumn" => fechaFColumn,
                "diasColumn" => diasColumn,
                "horaColumn" => horaColumn,
                _ => null,
            };

            // Collapsed removes the column from the layout rather than leaving a blank space.
            if (column != null)
                column.Visibility = visibility;
        }
    }
}
