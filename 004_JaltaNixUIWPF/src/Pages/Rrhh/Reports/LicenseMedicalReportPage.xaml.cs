/*
 * Shows employee medical licenses in a filterable grid. On construction the page loads data while
 * the wait cursor is shown. Every ribbon button routes to Btn_Click, which dispatches on the
 * sender to filter toggling, reloading, printing or export. A right-click on a column header opens
 * one reusable context menu of checkboxes, and each checkbox's Tag is mapped in
 * SetColumnVisibility to a grid column whose visibility it toggles. Printing writes the grid rows
 * and the filter data to CSV and starts the external report executable with company and grouping
 * arguments.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using System.Windows.Input;
using System.Windows.Media;
using Path = System.IO.Path;
using TextBox = System.Windows.Controls.TextBox;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using Utilities;
using DataGrid = System.Windows.Controls.DataGrid;
using Button = System.Windows.Controls.Button;
using UI.WPF.Utilities;
using UI.WPF.Utilities.FilterPanel;
using ComboBox = System.Windows.Controls.ComboBox;

/// <summary>
/// Lógica de interacción para LicenseMedicalReportPage.xaml
/// </summary>
public partial class LicenseMedicalReportPage : Page
{
    /// <summary>
    /// The menu is built once and reused, so checkbox states persist between openings.
    /// </summary>
    private ContextMenu columnVisibilityMenu;

    public LicenseMedicalReportPage()
    {
        InitializeComponent();

        customRibbon.BtnFilter.Click += Btn_Click;
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;
        customRibbon.BtnExcel.Click += Btn_Click;
        customRibbon.BtnPDF.Click += Btn_Click;

        columnVisibilityMenu = BuildColumnVisibilityMenu();
        FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;

        // LoadData is async void, so the constructor returns before loading finishes and the page
        // can appear empty at first.
        LoadData();
    }

    private ContextMenu BuildColumnVisibilityMenu()
    {
        (string Tag, string Header)[] columns =
        {
            ("empCodColumn", "Codigo Empleado"),
            ("empNomColumn", "Nombre"),
            ("fechaEfectivaColumn", "Fecha Efectiva"),
            ("fechaIColumn", "Fecha Inicio"),
            ("fechaFColumn", "Fecha Final"),
            ("tipoLicenciaColumn", "Tipo de Licencia"),
            ("diasColumn", "Dias"),
            ("autorizadaColumn", "Autorizada Por"),

        };

        // A WrapPanel lets the fixed-width label and checkboxes flow into rows instead of one long
        // column.
        ItemsControl itemsControl = new ItemsControl() { ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel))) };

        itemsControl.Items.Add(new Label() { Content = "Mostrar las columnas: ", Width=400 });

        foreach ((string tag, string content) in columns)
        {
            // The object initializer sets IsChecked before the handlers are attached below, so
            // building the menu triggers no visibility change.
            CheckBox checkbox = new CheckBox
            {
                Tag = tag,
                Content = content,
                IsChecked = true,
                Margin = new Thickness(3),
                Width = 200
            };
            checkbox.Checked += CheckBox_Checked;
            checkbox.Unchecked += CheckBox_Unchecked;
            itemsControl.Items.Add(checkbox);
        }

        var contextMenu = new ContextMenu();
        contextMenu.Items.Add(itemsControl);
        return contextMenu;
    }

    private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // OriginalSource is usually an inner element of the header, so the code walks up the tree.
        // Clicks on cells find no header and keep their default right-click behaviour.
        var header = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);
        if (header == null) return;

        columnVisibilityMenu.PlacementTarget = header;
        columnVisibilityMenu.IsOpen = true;
        e.Handled = true;
    }

    private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
    {
        // The walk returns the starting element itself if it is already T, and null when it
        // reaches the root without a match.
        while (current != null && !(current is T))
            current = VisualTreeHelper.GetParent(current);
        return current as T;
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private async void LoadData()
    {
        EmployeeLicenseMedicalReportPageViewModel viewModel = (EmployeeLicenseMedicalReportPageViewModel)DataContext;
        Mouse.OverrideCursor = Cursors.Wait;
        // The two loads run one after the other. The Process button later reruns only
        // LoadLicenciaMedica.
        await viewModel.LoadData();
        await viewModel.LoadLicenciaMedica();
        // The cursor is reset only after both loads have completed.
        Mouse.OverrideCursor = null;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        EmployeeLicenseMedicalReportPageViewModel viewModel = (EmployeeLicenseMedicalReportPageViewModel)DataContext;
        e.Handled = true;
        if (sender == customRibbon.BtnFilter)
           viewModel.Filters.IsOpen = !viewModel.Filters.IsOpen;
        else if (sender == customRibbon.BtnProcess)
        {
            // Disabling the whole ribbon during the reload prevents a second click from starting
            // an overlapping load.
            ButtonDisabled();
            await viewModel.LoadLicenciaMedica();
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
        // Selected rows take priority over the full list. For example, 3 selected rows out of 50
        // export only those 3. Page_MouseDown clears the selection, which brings back the full
        // export.
        var itemsSource = FilterDataGrid.SelectedItems?.Count > 0
            ? FilterDataGrid.SelectedItems
            : FilterDataGrid.ItemsSource;

        // Cast throws InvalidCastException if any item is not a NomLicenciasMedicaViewModel.
        List<NomLicenciasMedicaViewModel> licenciaMedicaViews = itemsSource.Cast<NomLicenciasMedicaViewModel>().ToList();

        // Each row becomes a dictionary keyed by the export column title, in insertion order.
        // EmpNom and TipoLicNombre are trimmed, so a null in either throws.
        var exportData = licenciaMedicaViews.Select(item => new Dictionary<string, object?>
        {
            { "codigo", item.IdLicencia},
            { "Codigo Empleado", item.EmpCod },
            { "Nombre", item.EmpNom.Trim() },
            { "Fecha", item.LicFechaAdd },
            { "Inicial", item.LicFechaInicial },
            { "Final", item.LicFechaFinal },
            { "Tipo de Licencia", item.TipoLicNombre.Trim() },
            { "Dias", item.LicDias },
            { "Autorizado Por", item.NameAutorizador },
        }
        ).ToList();

        var functions = new UI.WPF.Utilities.FunctionExcel();
        functions.ToExcelResource(exportData);
    }

    private void ExportToCsv()
    {
        // Unlike Print, this call passes no file name.
        FunctionCsv.ToExportCsv(FilterDataGrid);
    }
    private void ExportToPdf()
    {
    }

    private void Print()
    {
        // An empty grid prints nothing and asks no question.
        if (FilterDataGrid.ItemsSource is null || FilterDataGrid.ItemsSourceCount < 1)
            return;

        EmployeeLicenseMedicalReportPageViewModel viewModel = (EmployeeLicenseMedicalReportPageViewModel)DataContext;

        // Two CSVs are written: the visible grid rows and the view model's filter data, each under
        // its own name.
        FunctionCsv.ToExportCsv(FilterDataGrid, "LicenseMedicalReport");
        FunctionCsv.ToExportCsv(viewModel.FilterData(), "LicenseMedicalReportFilter");

        // ShowDialog returns a nullable bool, and a null result counts as false.
        var response = new CustomMessageBox(MessageType.Info, DialogType.YesNo, "Desea imprimir los Filtros?", null, null, null).ShowDialog() ?? false;
        var isPrintFilter = (response == true) ? "false" : "true"; 

        string path = System.AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        // The arguments are positional. After the common company fields come the grouping
        // selection, its label, an empty slot and the filter flag.
        string[] commandArgs =
        {
            "Rrhh\\LicenseMedicalReport", SharedData.NombreCompany.Trim(),
            SharedData.AddressCompany.Trim(), SharedData.RNC.Trim(), SharedData.Tels.Trim(),
            SharedData.Nombre.Trim(), "LicenseMedical", "LicenseMedicalReport", $"{viewModel.AgruparSelecionado}",
            $"{viewModel.AgruparPorLabel}", "", isPrintFilter
        };
        Process.Start(path, commandArgs);
    }

    private void Page_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Clicking the page clears the grid selection.
        FilterDataGrid.SelectedItem = null;
    }

    private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Collapsed);

    private void SetColumnVisibility(object sender, Visibility visibility)
    {
        // Senders that are not checkboxes, or whose Tag is not a string, are ignored.
        if (sender is not CheckBox checkBox || checkBox.Tag is not string tag)
            return;

        // An unknown tag maps to null, and the type test below then skips it.
        object? column = tag switch
        {
            "empCodColumn" => empCodColumn,
            "empNomColumn" => empNomColumn,
            "fechaEfectivaColumn" => fechaEfectivaColumn,
            "fechaIColumn" => fechaIColumn,
            "fechaFColumn" => fechaFColumn,
            "tipoLicenciaColumn" => tipoLicenciaColumn,
            "diasColumn" => diasColumn,
            "autorizadaColumn" => autorizadaColumn,
            _ => null
        };

        if (column is DataGridColumn dataGridColumn)
            dataGridColumn.Visibility = visibility;
    }


}
