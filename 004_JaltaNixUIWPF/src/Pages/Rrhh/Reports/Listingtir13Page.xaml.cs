/*
 * Code-behind for a page that lists IR13 report rows in a filterable grid and drives loading,
 * export and printing from a shared ribbon. The constructor takes the view model from DataContext,
 * subscribes to its Notification event, and wires the ribbon buttons to one click handler.
 * Right-clicking a column header opens a reused menu of checkboxes; each checkbox carries a column
 * name in its Tag, and that name is mapped back to a grid column to show or collapse it. Process
 * awaits LoadIR13 with the ribbon disabled. Report writes two CSV files before starting an
 * external report program.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using FilterDataGrid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    /// <summary>
    /// Lógica de interacción para ListingtIR13Page.xaml
    /// </summary>
    public partial class ListingtIR13Page : Page
    {
        /// <summary>
        /// Built once in the constructor and reused for every header right-click, so checkbox
        /// states stay the same between openings.
        /// </summary>
        private ContextMenu columnVisibilityMenu;
        public ListingtIR13Page()
        {
            this.InitializeComponent();
            // The view model must already be the DataContext when InitializeComponent returns, or
            // the subscription below fails.
            var viewModel = (ListingIR13ReportViewModel)DataContext;
            viewModel.Notification += Notification;

            // Añadir eventos de clic a los botones del ribbon
            customRibbon.BtnFilter.Click += Btn_Click;
            // All four buttons share Btn_Click, which tells them apart by comparing the sender.
            customRibbon.BtnProcess.Click += Btn_Click;
            customRibbon.BtnReport.Click += Btn_Click;
            customRibbon.BtnCSV.Click += Btn_Click;
            customRibbon.BtnExcel.Click += Btn_Click;
            customRibbon.BtnPDF.IsEnabled = false;
            customRibbon.BtnFilter.IsEnabled = false;

            // ★ Construir el menú de visibilidad y conectarlo al clic derecho
            columnVisibilityMenu = BuildColumnVisibilityMenu();
            // A Preview (tunneling) event lets the page open its own menu and mark the click
            // handled before the grid's normal right-click handling runs.
            FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;
        }

        /// <summary>
        /// Returns a ContextMenu holding a single item: a wrapping panel with a caption label
        /// followed by one checkbox per toggleable column.
        /// </summary>
        private ContextMenu BuildColumnVisibilityMenu()
        {
            // Cada entrada: (NombreDelDataGridColumn, Texto a mostrar)
            var entries = new (string ColumnName, string Label)[]
            {
                 ("codigoColumn",    "Código"),
                 ("nombreColumn", "Nombre"),
                 ("cedulaColumn",  "Cédula"),
                 ("sueldoColumn", "Sueldo"),
                 ("otrasRemColumn",    "Otras Remuneraciones"),
                 ("otrosPagosColumn",   "Otros Pagos"),
                 ("totalPagadoColumn", "Total Pagado"),
                 ("retencionColumn", "Retención S.S"),
                 ("liquidacionColumn", "Liquidación del Período")
            };

            // A WrapPanel items template lets the fixed-width label and checkboxes flow onto
            // several rows instead of stacking.
            var panel = new ItemsControl { ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel))) };
            panel.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });
            foreach (var (columnName, label) in entries)
            {
                // Tag holds the column field name that SetColumnVisibility switches on, so each
                // Tag string must match a case there exactly.
                var cb = new CheckBox
                {
                    Tag = columnName,
                    Content = label,
                    IsChecked = true,
                    Margin = new Thickness(3),
                    Width = 200
                };
                // Handlers are attached after IsChecked is set to true, so building the menu does
                // not itself trigger any visibility change.
                cb.Checked += CheckBox_Checked;
                cb.Unchecked += CheckBox_Unchecked;
                panel.Items.Add(cb);
            }

            var menu = new ContextMenu();
            menu.Items.Add(panel);
            return menu;
        }

        /// <summary>
        /// Only clicks whose source lies inside a column header open the menu; right-clicks on rows
        /// or empty space return early and keep their normal behaviour.
        /// </summary>
        private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
            if (header == null) return;

            // Anchors the menu to the clicked header so it opens there.
            columnVisibilityMenu.PlacementTarget = header;
            columnVisibilityMenu.IsOpen = true;
            e.Handled = true;               // evita el menú por defecto
        }

        /// <summary>
        /// Walks up the visual tree starting with the element itself and returns the first match of
        /// type T, or null if the root is reached or the start is null.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            while (current != null && !(current is T))
                current = VisualTreeHelper.GetParent(current);

            return current as T;
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
            => SetColumnVisibility(sender, Visibility.Visible);

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
            => SetColumnVisibility(sender, Visibility.Collapsed);

        /// <summary>
        /// Does nothing if the sender is not a checkbox or its Tag is not a string. For example,
        /// unchecking "Sueldo" has Tag "sueldoColumn", which selects sueldoColumn and sets it to
        /// Collapsed; an unknown tag maps to null and is ignored.
        /// </summary>
        private void SetColumnVisibility(object sender, Visibility visibility)
        {
            if (!(sender is CheckBox checkBox) || !(checkBox.Tag is string columnName)) return;

            DataGridColumn? column = columnName switch
            {
                "codigoColumn" => codigoColumn,
                "nombreColumn" => nombreColumn,
                "cedulaColumn" => cedulaColumn,
                "sueldoColumn" => sueldoColumn,
                "otrasRemColumn" => otrasRemColumn,
                "otrosPagosColumn" => otrosPagosColumn,
                "totalPagadoColumn" => totalPagadoColumn,
                "retencionColumn" => retencionColumn,
                "liquidacionColumn" => liquidacionColumn,
                _ => null
            };

            if (column != null)
                column.Visibility = visibility;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The ribbon is disabled for the whole awaited load, so a second click cannot start
        /// another LoadIR13 while one is running.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (ListingIR13ReportViewModel)DataContext;
            e.Handled = true;
            // Determinar qué botón fue presionado y ejecutar la acción correspondiente
            if (sender == customRibbon.BtnProcess)
            {
                ButtonDisabled();
                await viewModel.LoadIR13();                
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
        }

        /// <summary>
        /// Switches the whole ribbon control, not single buttons.
        /// </summary>
        private void ButtonDisabled() => customRibbon.IsEnabled = false;
        private void ButtonEnabled() => customRibbon.IsEnabled = true;

        private void ExportToExcel()
        {
            // Exports only the selected rows when any are selected, otherwise every row in
            // ItemsSource. The cast to IR13Row throws if the rows are of another type.
            var selectedItems = FilterDataGrid.SelectedItems?.Count > 0
                ? FilterDataGrid.SelectedItems
                : FilterDataGrid.ItemsSource;

            if (selectedItems == null)
                return;

            // Each row becomes a dictionary keyed by the export header text; "No." takes its value
            // from cantidad.
            var dataRows = selectedItems.Cast<IR13Row>().Select(item => 
                new Dictionary<string, object>
            {
                { "No.", item.cantidad },
                { "Empleado", item.nombre },
                { "Codigo", item.codigo },
                { "Cedula", item.cedula },
                { "Sueldo", item.sueldos },
                { "Otras Remuneraciones", item.otrosre },
                { "Otros Pagos", item.otrospagos },
                { "Total Pagado", item.totalpag },
                { "Retencion S.S", item.afp },
                { "Liquidacion del Periodo", item.isr },
            })
                .ToList();

            var excelGenerator = new FunctionExcel();
            excelGenerator.ToExcelResource(dataRows);
        }

        private void ExportToCsv()
        {
            FunctionCsv.ToExportCsv(FilterDataGrid);
        }
        private void Print()
        {
            // Nothing is written or started when the grid has no rows.
            if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1)
                return;

            var viewModel = (ListingIR13ReportViewModel)DataContext;

            // Both CSV files are written before the process starts. The first file name,
            // "ListingtIR13Report", is also passed in the argument list below.
            FunctionCsv.ToExportCsv(FilterDataGrid, "ListingtIR13Report");
            FunctionCsv.ToExportCsv(viewModel.FilterData(), "ListingtIR13ReportFilter");

            // The report program is looked up in the application's base directory.
            var programPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            const string yes = "true";
            // Arguments are positional. Adding them one by one through ArgumentList quotes each
            // value separately, so a company name or address that contains spaces stays a single
            // argument.
            var arguments = new[]
            {
                "Rrhh\\ListingtIR13Report", SharedData.NombreCompany.Trim(),
                SharedData.AddressCompany.Trim(), SharedData.RNC.Trim(), SharedData.Tels.Trim(),
                SharedData.Nombre.Trim(), "ListingIR13", "ListingtIR13Report", yes,
                yes, "", yes
            };

            var startInfo = new System.Diagnostics.ProcessStartInfo(programPath);
            foreach (var argument in arguments)
                startInfo.ArgumentList.Add(argument);

            // Start does not wait for the report program, so the page stays usable while it runs.
            System.Diagnostics.Process.Start(startInfo);
        }
        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing the selection also means a later Excel export falls back to every row in
            // ItemsSource.
            FilterDataGrid.SelectedItem = null;
        }

        /// <summary>
        /// Outside a delete, the bar is cleared and shows a success alert with 3 or a warning with
        /// 5 as the second argument. During a delete, only failures are shown and the bar is not
        /// cleared first.
        /// </summary>
        private void Notification(object? sender, EventArgs e)
        {
            var viewModel = (ListingIR13ReportViewModel)DataContext;

            if (!viewModel.IsDelete)
            {
                this.msgbar.Clear();
                if (viewModel.Result.Success)
                {
                    this.msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                }
                else
                {
                    this.msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
            else
            {
                if (viewModel.Result.Success)
                {
                }
                else
                {
                    this.msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
        }
    }
}
