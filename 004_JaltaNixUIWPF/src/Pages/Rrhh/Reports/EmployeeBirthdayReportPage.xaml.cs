/*
 * Code-behind for an employee birthday report page. It wires the ribbon buttons to filtering,
 * reloading, printing and Excel/CSV export, all through the page's
 * EmployeeBirthdayReportPageViewModel DataContext. The data grid has a right-click context menu of
 * checkboxes that show or hide its columns. The constructor attaches the handlers, builds that
 * menu once, and starts the first asynchronous data load.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows;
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

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    /// <summary>
    /// Interaction logic for EmployeeBirthdayReportPage.xaml
    /// </summary>
    public partial class EmployeeBirthdayReportPage : Page
    {
        /// <summary>
        /// Built once in the constructor and reused on every header right-click, so checkbox states
        /// carry over between openings.
        /// </summary>
        private readonly ContextMenu columnVisibilityMenu;

        public EmployeeBirthdayReportPage()
        {
            InitializeComponent();

            customRibbon.BtnFilter.Click += Btn_Click;
            customRibbon.BtnProcess.Click += Btn_Click;
            customRibbon.BtnReport.Click += Btn_Click;
            customRibbon.BtnCSV.Click += Btn_Click;
            customRibbon.BtnExcel.Click += Btn_Click;
            customRibbon.BtnPDF.Click += Btn_Click;

            // Must run before the right-click handler is attached, because that handler opens this
            // menu.
            this.columnVisibilityMenu = this.BuildColumnVisibilityMenu();
            this.FilterDataGrid.PreviewMouseRightButtonDown += this.FilterDataGrid_PreviewMouseRightButtonDown;

            // Starts an async void load without awaiting it, so the constructor returns before the
            // data arrives.
            LoadData();
        }

        /// <summary>
        /// Each checkbox's Tag holds a column name that SetColumnVisibility maps back to a grid
        /// column. Adding a column means adding it both here and in that switch.
        /// </summary>
        private ContextMenu BuildColumnVisibilityMenu()
        {
            var columns = new[]
            {
                (Column: "empCodColumn", HeaderText: "Codigo Empleado"),
                (Column: "empNomColumn", HeaderText: "Nombre"),
                (Column: "cargoColumn", HeaderText: "Cargo"),
                (Column: "departamentoColumn", HeaderText: "Departamento"),
                (Column: "fechaColumn", HeaderText: "Fecha")
            };

            ItemsControl itemsControl = new ItemsControl
            {
                ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
            };

            itemsControl.Items.Add(new Label()
            {
                Content = "Mostrar las columnas: ",
                Width = 400,
            });

            foreach (var item in columns)
            {
                var column = item.Column;
                var headerText = item.HeaderText;

                // IsChecked is set before the handlers are attached, so building the menu raises
                // no Checked events and does not change any column.
                var checkBox = new CheckBox
                {
                    Tag = column,
                    Content = headerText,
                    IsChecked = true,
                    Margin = new Thickness(3),
                    Width = 200
                };

                checkBox.Checked += CheckBox_Checked;
                checkBox.Unchecked += CheckBox_Unchecked;

                itemsControl.Items.Add(checkBox);
            }

            var contextMenu = new ContextMenu();
            contextMenu.Items.Add(itemsControl);

            return contextMenu;
        }

        /// <summary>
        /// As a tunnelling Preview event, this runs before the grid's own right-click handling. It
        /// only acts when the click lands inside a column header.
        /// </summary>
        private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
            if (header == null)
                return;

            this.columnVisibilityMenu.PlacementTarget = header;
            this.columnVisibilityMenu.IsOpen = true;
            // Marking the event handled keeps the header's own right-click behaviour from running
            // after the menu opens.
            e.Handled = true;
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element and returns the first ancestor that is
        /// a T, or null if the root is reached without one. For example, a TextBlock inside a
        /// header resolves to that DataGridColumnHeader.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            while (current != null && !(current is T))
            {
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            }
            return current as T;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private async void LoadData()
        {
            // The cast expects DataContext to already hold the view model when the constructor
            // runs, which means it is set in XAML during InitializeComponent.
            var viewModel = (EmployeeBirthdayReportPageViewModel)DataContext;
            Mouse.OverrideCursor = Cursors.Wait;
            // The two loads are awaited in order, and the wait cursor stays on until both finish.
            await viewModel.LoadData();
            await viewModel.LoadBirthday();
            Mouse.OverrideCursor = null;
        }

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = (EmployeeBirthdayReportPageViewModel)DataContext;
                        e.Handled = true;

            if (sender == customRibbon.BtnFilter)
            {
                dataContext.Filters.IsOpen = !dataContext.Filters.IsOpen;
            }
            else if (sender == customRibbon.BtnProcess)
            {
                // Disabling the whole ribbon while awaiting keeps this async void handler from
                // starting a second reload or export mid-run.
                ButtonDisabled();
                await dataContext.LoadBirthday();
                ButtonEnabled();
            }
            else if (sender == customRibbon.BtnReport)
            {
                Print();
            }
            else if (sender == customRibbon.BtnExcel)
            {
                ExportToExcel();
            }
            else if (sender == customRibbon.BtnCSV)
            {
                ExportToCsv();
            }
            else if (sender == customRibbon.BtnPDF)
            {
                ExportToPdf();
            }
        }


        private void ButtonDisabled()
        {
            this.customRibbon.IsEnabled = false;
        }

        private void ButtonEnabled()
        {
            this.customRibbon.IsEnabled = true;
        }

        private void ExportToExcel()
        {
            // Exports only the selected rows when there are any, and otherwise every row in
            // ItemsSource. Page_MouseDown clears the selection, which makes the next export cover
            // all rows.
            var items = (IEnumerable)(FilterDataGrid.SelectedItems?.Count > 0 ? FilterDataGrid.SelectedItems : FilterDataGrid.ItemsSource);

            // Each row becomes a dictionary whose keys serve as Excel column names. Every item
            // must be a NomEmpleadoViewModel, or Cast throws. Only the code is trimmed.
            var dataForExcel = items
     .Cast<NomEmpleadoViewModel>()
     .Select(item => new Dictionary<string, object>
     {
        { "codigo", item.EmpCod.Trim() },
                { "Nombre", item.EmpNom },
                { "Cargo", item.EmpCargo },
                { "Departamento", item.DepNombre },
                { "Fecha", item.FechaCumple }
     })
     .ToList();

            FunctionExcel functionExcel = new FunctionExcel();
            functionExcel.ToExcelResource(dataForExcel);
        }

        private void ExportToCsv()
        {
            FunctionCsv.ToExportCsv(FilterDataGrid);
        }

        private void ExportToPdf()
        {
           
        }

        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FilterDataGrid.SelectedItem = null;
        }

        private void Print()
        {
            // Does nothing when the grid has no rows, so no CSV files are written and no process
            // is launched.
            if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1) return;
            var dataContext = (EmployeeBirthdayReportPageViewModel)DataContext;
            // Writes the grid rows and the view model's filter data to two named CSV files before
            // the report executable starts.
            FunctionCsv.ToExportCsv(FilterDataGrid, "EmployeeBirthdayReport");
            FunctionCsv.ToExportCsv(dataContext.FilterData(), "EmployeeBirthdayReportFilter");
            // The dialog result is turned into the string "true" or "false" and passed as the last
            // launch argument.
            string question = !new CustomMessageBox(MessageType.Question, DialogType.YesNo,
                                                              "Desea imprimir los Filtros?", null, null, null).ShowDialog().Value
                                                              ? "true" : "false";
            // The report executable is expected beside the application, in its base directory.
            string path = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            var startInfo = new ProcessStartInfo(path);
            // The external program reads these twelve arguments by position, so their order and
            // count must stay fixed. Using ArgumentList quotes each value separately, so company
            // names containing spaces stay as one argument.
            foreach (var argument in new[]
            {
                "Rrhh\\EmployeeBirthdayReport",
                SharedData.NombreCompany.Trim(),
                SharedData.AddressCompany.Trim(),
                SharedData.RNC.Trim(),
                SharedData.Tels.Trim(),
                SharedData.Nombre.Trim(),
                "EmployeeBirthday",
                "EmployeeBirthdayReport",
                $"{dataContext.AgruparSelecionado}",
                string.Empty,
                string.Empty,
                question
            })
            {
                startInfo.ArgumentList.Add(argument);
            }
            Process.Start(startInfo);
        }


        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SetColumnVisibility(sender, Visibility.Visible);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            SetColumnVisibility(sender, Visibility.Collapsed);
        }

        /// <summary>
        /// Ignores senders that are not checkboxes with a string Tag. An unknown tag matches the
        /// default case and leaves every column unchanged.
        /// </summary>
        private void SetColumnVisibility(object sender, Visibility visibility)
        {
            if (!(sender is CheckBox checkBox) || !(checkBox.Tag is string columnIdentifier))
                return;
            // Collapsed removes the column from the layout entirely, rather than leaving an empty
            // gap as Hidden would.
            var column = columnIdentifier switch
            {
                "empCodColumn" => empCodColumn,
                "empNomColumn" => empNomColumn,
                "cargoColumn" => cargoColumn,
                "departamentoColumn" => departamentoColumn,
                "fechaColumn" => fechaColumn,
                _ => null
            };
            if (column != null)
                column.Visibility = visibility;
        }
    }
}
