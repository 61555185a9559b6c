/*
 * Runs a report page for other discounts. Ribbon buttons load rows through the view model, toggle
 * its filter panel, export to Excel or CSV, or pass a filtered table to an external report
 * executable. The constructor wires every handler, builds one shared column menu and starts
 * loading filter options. A right-click on any column header opens that menu, whose checkboxes
 * show or hide grid columns. View model notifications are echoed in the message bar, as a warning
 * when the last result failed.
 */
using System.Data;
using System.Diagnostics;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using FilterDataGrid;

using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.Reportes;

/// <summary>
///  Lógica de interacción para OtherDiscountReportPage.xaml
/// </summary>
public partial class OtherDiscountReportPage : Page
{
    /// <summary>
    /// Built once in the constructor and reused for every header right-click, so checkbox states
    /// persist between openings; the handler relies on this with the ! operator.
    /// </summary>
    private ContextMenu? columnVisibilityMenu;

    public OtherDiscountReportPage()
    {
        // Must run first: it creates the named elements (customRibbon, FilterDataGrid, the column
        // fields) and the DataContext that the following lines read.
        InitializeComponent();

        // All five ribbon buttons share Btn_Click, which tells them apart by comparing sender with
        // each button instance.
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnFilter.Click += Btn_Click;
        customRibbon.BtnExcel.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;

        // PDF and text export get no handler here, so their buttons are hidden.
        customRibbon.BtnPDF.Visibility = Visibility.Collapsed;
        customRibbon.BtnTxt.Visibility = Visibility.Collapsed;

        // The cast throws if DataContext is not this view model type; every handler below repeats
        // the same cast.
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;
        viewModel.Notification += Notification;

        columnVisibilityMenu = BuildColumnVisibilityMenu();
        FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;

        // Started without awaiting (async void), so the constructor returns while filter options
        // are still loading.
        LoadData();
    }

    private ContextMenu BuildColumnVisibilityMenu()
    {
        // Each Name must match a case in SetColumnVisibility; a name without a case yields a
        // checkbox that changes nothing.
        var columns = new[]
        {
            (Name: "fechaColumn", Header: "Fecha"),
            (Name: "tipoDescuentoColumn", Header: "Tipo de Descuento"),
            (Name: "montoColumn", Header: "Monto"),
            (Name: "nominaColumn", Header: "Nómina"),
            (Name: "secuenciaColumn", Header: "Secuencia"),
            (Name: "recurrenteColumn", Header: "Recurrente"),
            (Name: "notasColumn", Header: "Notas"),
        };

        // An ItemsControl laid out by a WrapPanel, so the title and the checkboxes wrap into rows
        // inside one menu item.
        var stackPanel = new ItemsControl
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)))
        };

        // Agregar título
        stackPanel.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });

        foreach (var col in columns)
        {
            // Tag carries the column field name that SetColumnVisibility looks up; every box
            // starts ticked regardless of the columns' current visibility.
            var checkBox = new CheckBox
            {
                Tag = col.Name,
                Content = col.Header,
                IsChecked = true,
                Margin = new Thickness(3),
                Width = 200
            };

            // Handlers are attached after IsChecked is set, so the initial true value triggers no
            // handler.
            checkBox.Checked += CheckBox_Checked;
            checkBox.Unchecked += CheckBox_Unchecked;
            stackPanel.Items.Add(checkBox);
        }

        var contextMenu = new ContextMenu();
        contextMenu.Items.Add(stackPanel);

        return contextMenu;
    }

    private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // OriginalSource is the innermost element hit, such as a header's text; walking up finds
        // the enclosing header. A right-click on a cell finds none and is left to the grid.
        var header = FindAncestor<System.Windows.Controls.Primitives.DataGridColumnHeader>(e.OriginalSource as DependencyObject);
        if (header is not null)
        {
            // Anchors the shared menu to the clicked header; marking this tunneling event handled
            // stops the right-click from going further down to the grid's elements.
            columnVisibilityMenu!.PlacementTarget = header;
            columnVisibilityMenu.IsOpen = true;
            e.Handled = true;
        }
    }

    /// <summary>
    /// Climbs visual parents starting with current itself and returns the first element of type T,
    /// or null when current is null or the root is passed.
    /// </summary>
    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        while (current is not null)
        {
            if (current is T match) return match;
            current = System.Windows.Media.VisualTreeHelper.GetParent(current);
        }
        return null;
    }

    private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Collapsed);

    /// <summary>
    /// Senders that are not checkboxes, checkboxes without a string Tag, and unknown tags are
    /// ignored. Example: unchecking the box tagged "montoColumn" collapses montoColumn, and ticking
    /// it again makes it visible.
    /// </summary>
    private void SetColumnVisibility(object sender, Visibility visibility)
    {
        if (sender is not CheckBox cb || cb.Tag is not string tag) return;

        DataGridColumn? column = tag switch
        {
            "fechaColumn" => fechaColumn,
            "tipoDescuentoColumn" => tipoDescuentoColumn,
            "montoColumn" => montoColumn,
            "nominaColumn" => nominaColumn,
            "secuenciaColumn" => secuenciaColumn,
            "recurrenteColumn" => recurrenteColumn,
            "notasColumn" => notasColumn,
            _ => null
        };
        if (column is not null) column.Visibility = visibility;
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private async void LoadData()
    {
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;
        // OverrideCursor applies to the whole application until it is reset after the await.
        Mouse.OverrideCursor = Cursors.Wait;

        await viewModel.LoadFiltros();

        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Metodo para obtener la instacia del boton presionado
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void Btn_Click(object? sender, RoutedEventArgs e)
    {
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;

        // Only Process awaits the view model; the other branches run synchronously.
        if (sender == customRibbon.BtnProcess)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            await viewModel.LoadData();

            Mouse.OverrideCursor = null;
        }
        else if (sender is not null && sender == customRibbon.BtnFilter)
            viewModel.Filters.IsOpen = !viewModel.Filters.IsOpen;
        else if (sender is not null && sender == customRibbon.BtnExcel)
            ExportToExcel();
        else if (sender is not null && sender == customRibbon.BtnCSV)
        {
            // CSV is handed the grid control itself, while ExportToExcel builds its rows from the
            // view model's list.
            FunctionCsv.ToExportCsv(FilterDataGrid);
        }
        else if (sender is not null && sender == customRibbon.BtnReport)
            Print();
    }

    private void Print()
    {
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;
        // A null table shows a message and stops; no file name is passed to FunctionCsv and no
        // process starts.
        DataTable? dt = viewModel.GetFilter();

        if (dt is null)
        {
            MessageBox.Show("No hay registros para mostrar", "Reporte", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }

        // The name given here is also the last argument passed to the external executable.
        FunctionCsv.ToExportCsv(dt, "OtherDiscountReport");

        // Resolved against the application's base directory, not the working directory.
        string app = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        // Arguments are positional: report path, five trimmed SharedData values, then two names.
        string[] args =
        {
            @"Nom\OtherDiscountReport", SharedData.NombreCompany.Trim(), SharedData.AddressCompany.Trim(), SharedData.RNC.Trim(), SharedData.Tels.Trim(),
            SharedData.Nombre.Trim(), "OtherDiscount", "OtherDiscountReport"
        };

        // ArgumentList passes each entry as its own argument, so a company name or address with
        // spaces stays one argument.
        var startInfo = new ProcessStartInfo(app);
        foreach (string arg in args)
            startInfo.ArgumentList.Add(arg);

        // Not awaited; the page continues without waiting for the report process.
        Process.Start(startInfo);
    }

    private void ExportToExcel()
    {
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;
        // An empty list exports nothing and shows no message.
        if (viewModel.ListOtrosDescuentos.Count == 0) return;

        // One dictionary per row; keys repeat the grid header texts in the same order as the
        // column menu.
        var data = viewModel.ListOtrosDescuentos.Select(item => new Dictionary<string, object?>
        {
            { "Fecha", item.FechaDescuento },
            { "Tipo de Descuento", item.TipoDescuentoNombre },
            { "Monto", item.Monto },
            { "Nómina", item.NominaDescripcion },
            { "Secuencia", item.TipoSecuencia },
            { "Recurrente", item.IsRecurrent },
            { "Notas", item.Notas }
        }).ToList();

        FunctionExcel excel = new FunctionExcel();
        excel.ToExcelResource(data);
    }

    /// <summary>
    /// Clears the bar on every notification, so a success removes an earlier warning; a failure
    /// shows Result.Message as a warning with the argument 5.
    /// </summary>
    private void Notification(object? sender, EventArgs e)
    {
        OtherDiscountReportPageViewModel viewModel = (OtherDiscountReportPageViewModel)DataContext;

        msgbar.Clear();

        if (!viewModel.Result.Success)
            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
    }
}
