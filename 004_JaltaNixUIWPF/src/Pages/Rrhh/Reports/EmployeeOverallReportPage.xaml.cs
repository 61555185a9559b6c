/*
 * Shows an employee report in a filterable grid driven by an EmployeeOverallReportPageViewModel
 * read from DataContext. The constructor wires all ribbon buttons to one click handler and builds
 * a right-click menu of checkboxes that show or hide grid columns. It then starts loading data.
 * The click handler dispatches by sender: it toggles the filter panel, reloads employees with the
 * ribbon disabled, exports to Excel or CSV, or writes CSV files and launches an external report
 * executable with company data as arguments. DataContext must already hold the view model when the
 * constructor runs, because LoadData casts it immediately.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using JaltaNix.UI.WPF.Utilities;
using FilterDataGrid;
using System.Data;
using ClosedXML.Excel;
using JaltaNix.Utilities.Enums;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

public partial class EmployeeOverallReportPage : Page
{
    /// <summary>
    /// Built once and reused on every header right-click, so checkbox states persist between
    /// openings.
    /// </summary>
    ContextMenu columnVisibilityMenu;

    public EmployeeOverallReportPage()
    {
        InitializeComponent();

        customRibbon.BtnFilter.Click += Btn_Click;
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;

        customRibbon.BtnCSV.Click += Btn_Click;
        customRibbon.BtnExcel.Click += Btn_Click;

        // Built before the grid handler is attached, because that handler opens this menu.
        columnVisibilityMenu = BuildColumnVisibilityMenu();
        FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;

        LoadData();
    }

    private ContextMenu BuildColumnVisibilityMenu()
    {
        // Each Tag must match a case in SetColumnVisibility; a tag with no matching case gives a
        // checkbox that changes nothing.
        var columns = new (string Tag, string Header)[]
        {
            ("empCodColumn", "Codigo"),
            ("empNomColumn", "Nombre"),
            ("empCedColumn", "Documento"),
            ("fechaNacColumn", "Fecha de Nacimiento"),
            ("edadColumn", "Edad"),
            ("sexoColumn", "Sexo"),
            ("fechaIngresoColumn", "Fecha de Ingreso"),
            ("tiempoEmpColumn", "Tiempo en la Empresa"),
            ("cargoColumn", "Cargo"),
            ("departamentoColumn", "Departamento"),
            ("sueldosColumn", "Sueldos"),
            ("estadoColumn", "Estado"),
        };

        var menu = new ContextMenu();
        // The checkboxes sit in one ItemsControl that uses a WrapPanel as its items panel, so the
        // menu shows them as one wrapped block rather than one menu entry per column.
        var panel = new ItemsControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
        };

        panel.Items.Add(new Label() { Content = "Mostrar las columnas: ", Width = 400 });

        foreach (var (tag, header) in columns)
        {
            // Starts checked because all columns are shown at load; the Checked handler is
            // attached after the initializer, so it does not fire here.
            var checkBox = new CheckBox
            {
                Tag = tag,
                Content = header,
                IsChecked = true,
                Margin = new Thickness(3),
                Width = 200,
            };
            checkBox.Checked += CheckBox_Checked;
            checkBox.Unchecked += CheckBox_Unchecked;
            panel.Items.Add(checkBox);
        }

        menu.Items.Add(panel);

        return menu;
    }


    private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Walks up from the clicked element; right-clicks on cells or empty space find no header
        // and are left to normal handling.
        var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
        if (header == null) return;

        columnVisibilityMenu.PlacementTarget = header;
        columnVisibilityMenu.IsOpen = true;
        // Marking the event handled stops the grid from processing this right-click further.
        e.Handled = true;
    }


    // Búsqueda genérica de ancestro en el árbol visual
    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        // Returns the element itself if it is already a T, or null once the root is passed without
        // a match.
        while (current != null && current is not T)
            current = System.Windows.Media.VisualTreeHelper.GetParent(current);
        return current as T;
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {

    }

    private async void LoadData()
    {
        var viewModel = (EmployeeOverallReportPageViewModel)DataContext;
        // LoadData is awaited before LoadEmployee, and the wait cursor covers both calls.
        Mouse.OverrideCursor = Cursors.Wait;
        await viewModel.LoadData();
        await viewModel.LoadEmployee();
        Mouse.OverrideCursor = null;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (EmployeeOverallReportPageViewModel)DataContext;
        e.Handled = true;

        // Each button is matched by reference; a sender that matches none does nothing.
        if (sender == customRibbon.BtnFilter)
        {
            viewModel.Filters.IsOpen = !viewModel.Filters.IsOpen;
            return;
        }

        if (sender == customRibbon.BtnProcess)
        {
            // Disabling the whole ribbon blocks further clicks while the reload is awaited.
            ButtonDisabled();
            await viewModel.LoadEmployee();
            ButtonEnabled();
            return;
        }

        if (sender == customRibbon.BtnReport)
        {
            Print();
            return;
        }

        if (sender == customRibbon.BtnExcel)
        {
            ExportToExcel();
            return;
        }

        if (sender == customRibbon.BtnCSV)
        {
            ExportToCsv();
            return;
        }

    }

    private void ButtonDisabled() => customRibbon.IsEnabled = false;
    private void ButtonEnabled() => customRibbon.IsEnabled = true;

    private void ExportToExcel()
    {
        // Selected rows are exported if there are any; otherwise all rows bound to the grid are
        // exported. For example, with 3 of 50 rows selected, only those 3 are written.
        var items = FilterDataGrid.SelectedItems?.Count > 0 ? FilterDataGrid.SelectedItems : FilterDataGrid.ItemsSource;

        // Each row becomes a dictionary keyed by Spanish header text. Here Estado comes before
        // Cargo, which differs from the grid's column order.
        var registros = items.Cast<NomEmpleadoViewModel>().Select(item => new Dictionary<string, object?>
        {
            { "Codigo", item.EmpCod },
            { "Nombre", item.EmpNom.Trim() },
            { "Documento", item.EmpCed },
            { "Fecha de Nacimiento", item.EmpFechan },
            { "Edad", item.EdadEmp },
            { "Sexo", item.sexoEmp },
            { "Fecha de Ingreso", item.EmpFechai },
            { "Tiempo en la Empresa", item.TiempoEmp },
            { "Estado", item.estado },
            { "Cargo", item.EmpCargo.Trim() },
            { "Departamento", item.DepNombre },
            { "Sueldos", item.EmpSue }
        }).ToList();

        FunctionExcel functionExcel = new FunctionExcel();
        functionExcel.ToExcelResource(registros);
    }

    private void ExportToCsv()
    {
        FunctionCsv.ToExportCsv(this.FilterDataGrid);
    }

    private void Print()
    {
        // Nothing is printed when the grid has no source or no items.
        if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1) return;

        var viewModel = (EmployeeOverallReportPageViewModel)base.DataContext;

        // Two CSV files with fixed names are written before the report process starts: one holds
        // the grid rows and the other the view model's filter data.
        FunctionCsv.ToExportCsv(FilterDataGrid, "EmployeeOverallReport");
        FunctionCsv.ToExportCsv(viewModel.FilterData(), "EmployeeOverallReportFilter");

        // The flag is inverted. A Yes answer produces "false" and a No produces "true", and this
        // value is passed as the last argument.
        string showFilter = new CustomMessageBox(MessageType.Question, DialogType.YesNo, "Desea imprimir los Filtros?").ShowDialog() == true ? "false" : "true";
        string path = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";

        var startInfo = new System.Diagnostics.ProcessStartInfo(path);
        // ArgumentList quotes each value separately, so company fields with spaces stay single
        // arguments. The empty string still takes its own position.
        foreach (var argument in new[]
                 {
                     "Rrhh\\EmployeeOverallReport", SharedData.NombreCompany.Trim(),
                     SharedData.AddressCompany.Trim(), SharedData.RNC.Trim(), SharedData.Tels.Trim(),
                     SharedData.Nombre.Trim(), "EmployeeOverview", "EmployeeOverallReport", $"{viewModel.AgruparSelecionado}",
                     $"{viewModel.AgruparText}", "", showFilter
                 })
            startInfo.ArgumentList.Add(argument);

        // The process is started without waiting, and the page keeps no reference to it.
        System.Diagnostics.Process.Start(startInfo);
    }

    #region EventsDataGrid
    /// <summary>
    /// Clicking the page clears the grid selection, so the next Excel export includes all rows.
    /// </summary>
    private void Page_MouseDown(object sender, MouseButtonEventArgs e) => FilterDataGrid.SelectedItem = null;
    #endregion
    private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);
    /// <summary>
    /// Unchecking sets the column to Hidden, and checking restores Visible.
    /// </summary>
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Hidden);

    private void SetColumnVisibility(object sender, Visibility visibility)
    {
        // Senders that are not checkboxes with a string Tag are ignored.
        if (sender is not CheckBox { Tag: string columnName }) return;

        // Maps the tag to the matching column field; an unknown tag yields null and the visibility
        // change is skipped.
        DataGridColumn? column = columnName switch
        {
            "empCodColumn" => empCodColumn,
            "empNomColumn" => empNomColumn,
            "empCedColumn" => empCedColumn,
            "fechaNacColumn" => fechaNacColumn,
            "edadColumn" => edadColumn,
            "sexoColumn" => sexoColumn,
            "fechaIngresoColumn" => fechaIngresoColumn,
            "tiempoEmpColumn" => tiempoEmpColumn,
            "cargoColumn" => cargoColumn,
            "departamentoColumn" => departamentoColumn,
            "sueldosColumn" => sueldosColumn,
            "estadoColumn" => estadoColumn,

            _ => null
        };

        if (column != null) column.Visibility = visibility;
    }
}
