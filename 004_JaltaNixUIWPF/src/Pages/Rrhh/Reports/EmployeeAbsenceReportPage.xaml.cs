/*
 * Drives an employee absence report page. The constructor wires every ribbon button to one click
 * handler, builds a right-click menu of column checkboxes and starts the asynchronous load. The
 * load and the Process button both call into the view model taken from DataContext. The grid rows
 * are NomEmpAusenciaViewModel items, which are exported to Excel or CSV or handed to an external
 * report executable for printing. Each checkbox's Tag names one grid column, and
 * SetColumnVisibility uses that Tag to show or collapse the column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

public partial class EmployeeAbsenceReportPage : Page
{
    /// <summary>
    /// Built once in the constructor and reused, so the checkbox states persist between openings of
    /// the menu.
    /// </summary>
    private ContextMenu columnVisibilityMenu;

    public EmployeeAbsenceReportPage()
    {
        InitializeComponent();
        customRibbon.BtnFilter.Click += Btn_Click;
        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;
        customRibbon.BtnExcel.Click += Btn_Click;
        customRibbon.BtnPDF.Click += Btn_Click;
        // Built before LoadData runs, so the menu exists before any data arrives.
        columnVisibilityMenu = BuildColumnVisibilityMenu();
        FilterDataGrid.PreviewMouseRightButtonDown += FilterDataGrid_PreviewMouseRightButtonDown;
        LoadData();
    }

    private ContextMenu BuildColumnVisibilityMenu()
    {
        // Each Key must match a case in SetColumnVisibility, or toggling that checkbox does
        // nothing.
        var columnMappings = new (string Key, string Label)[]
        {
            (Key: "codigoColumn", Label: "Codigo"),
           (Key: "empCodColumn", Label: "Codigo Empleado"),
            (Key: "empNomColumn", Label: "Nombre"),
            (Key: "tipoAusenciaColumn", Label: "Tipo de Ausencia"),
            (Key: "fechaColumn", Label: "Fecha")
        };

        ItemsControl itemsControl = new ItemsControl();
            // Uses a WrapPanel, so the 400-wide label takes its own row and the 200-wide
            // checkboxes flow in pairs beneath it.
            itemsControl.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));

        itemsControl.Items.Add(new Label { Content = "Mostrar las columnas: ", Width = 400 });

        foreach (var (key, label) in columnMappings)
        {
            // IsChecked is set before the handlers are attached, so building the menu raises no
            // Checked events.
            var checkBox = new CheckBox { Tag = key, Content = label, IsChecked = true, Margin = new Thickness(3), Width = 200 };
            checkBox.Checked += CheckBox_Checked;
            checkBox.Unchecked += CheckBox_Unchecked;
            itemsControl.Items.Add(checkBox);
        }

        var contextMenu = new ContextMenu();
        contextMenu.Items.Add(itemsControl);
        return contextMenu;
    }

    /// <summary>
    /// Preview is the tunnelling form of the event, so this runs before the grid's own handling.
    /// The menu opens only when the click lands inside a column header; clicks on rows fall through
    /// unchanged.
    /// </summary>
    private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        var headerClicked = FindAncestor<DataGridColumnHeader>(e.OriginalSource as DependencyObject);

        if (headerClicked == null) return;

        columnVisibilityMenu.PlacementTarget = headerClicked;
        columnVisibilityMenu.IsOpen = true;
        // Marks the click as handled so the grid does not process it any further.
        e.Handled = true;
    }

    /// <summary>
    /// Walks up the visual tree from the clicked element and returns the element itself if it is
    /// already a T. Returns null on null input or when no ancestor matches.
    /// </summary>
    private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
    {
        while (current != null && !(current is T))
        {
            current = VisualTreeHelper.GetParent(current);
        }
        return current as T;
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {

    }

    //Llamada a metodo asincronico
    private async void LoadData()
    {
        // DataContext must already be the report view model when the constructor runs, because the
        // null-forgiving cast does no check.
        var viewModel = (this.DataContext as BusinessLogic.ViewModels.Pages.Rrhh.Reports.EmployeeAbsenceReportPageViewModel)!;
        
        Mouse.OverrideCursor = Cursors.Wait;
        await viewModel.LoadData();
        // LoadData is awaited first, so LoadAusencia starts only after it completes.
        await viewModel.LoadAusencia();
        Mouse.OverrideCursor = null;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (this.DataContext as BusinessLogic.ViewModels.Pages.Rrhh.Reports.EmployeeAbsenceReportPageViewModel)!;
            e.Handled=true;
         
        // Filter only toggles the filter panel's IsOpen flag and does not reload any data.
        if (sender == customRibbon.BtnFilter) viewModel.Filters.IsOpen = !viewModel.Filters.IsOpen;
        else if (sender == customRibbon.BtnProcess)
        {
            // The whole ribbon is disabled while LoadAusencia runs, so no second click can start
            // an overlapping reload.
            ButtonDisabled();
            await viewModel.LoadAusencia();
            ButtonEnabled();
        }
        else if (sender == customRibbon.BtnReport) Print();
        else if (sender == customRibbon.BtnExcel) ExportToExcel();
        else if (sender == customRibbon.BtnCSV) ExportToCsv();
        else if (sender == customRibbon.BtnPDF) ExportToPdf();
    }

    private void ButtonDisabled
    ()
    {
        customRibbon.IsEnabled = false;
    }

    private void ButtonEnabled()
    {
        customRibbon.IsEnabled = true;
    }

    //export Excel
    private void ExportToExcel()
    {
        // Exports only the selected rows if any exist, otherwise everything in ItemsSource.
        // Clearing the selection in Page_MouseDown therefore makes the next export include all
        // rows.
        var selecteditems = this.FilterDataGrid.SelectedItems?.Count > 0 ? this.FilterDataGrid.SelectedItems : this.FilterDataGrid.ItemsSource;
        // Every row must be a NomEmpAusenciaViewModel for Cast to succeed. Each row becomes a
        // dictionary with its five fields in this order.
        var csvData = selecteditems.Cast<NomEmpAusenciaViewModel>().Select(item => new Dictionary<string, object>
        {
            { "codigo", item.IdAusencia },
            { "Codigo Empleado", item.EmpCod },
            { "Nombre", item.EmpNom },
            { "Tipo Ausencia", item.TipoAusenciaNom },
            { "Fecha", item.AusFecha },
          

        }).ToList();

        var functionExcel = new FunctionExcel();
        functionExcel.ToExcelResource(csvData);

    }
    
    //export Csv
    private void ExportToCsv()
    {
        FunctionCsv.ToExportCsv(FilterDataGrid);

    }

    private void ExportToPdf()
    {

    }

    //imprimir
    private void Print()
    {
        //Preguntamos si el itemsource es null o los datos de la lista son menos a 1
        if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1) return;

        var viewModel = (BusinessLogic.ViewModels.Pages.Rrhh.Reports.EmployeeAbsenceReportPageViewModel)DataContext;

        // The grid rows and the view model's filters are written under fixed names before the
        // external report process starts.
        FunctionCsv.ToExportCsv(FilterDataGrid, "EmployeeAbsenceReport");
        FunctionCsv.ToExportCsv(viewModel.GetFilter(), "EmployeeAbsenceReportFilter");

       
        // mensaje de si quiere imprimir los filtros
        var resultMsgBoxPrint = new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Information, JaltaNix.Utilities.Enums.DialogType.OkCancel, "Desea imprimir los Filtros?")
            .ShowDialog();

        // A dialog closed without a result (null) counts the same as Cancel.
        var printFilter = resultMsgBoxPrint ?? false;
        
        // OK gives "false" and Cancel gives "true"; the value is passed as the last argument.
        var filtro = printFilter ? "false" : "true";

        var path = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        
        // ArgumentList quotes each entry separately, so company names or addresses with spaces
        // stay single arguments. The arguments are positional, so their order must not change.
        var startInfo = new System.Diagnostics.ProcessStartInfo(path);
        foreach (var arg in new[]
                 {
                     "Rrhh\\EmployeeAbsenceReport", JaltaNix.Utilities.SharedData.NombreCompany.Trim(),
                     JaltaNix.Utilities.SharedData.AddressCompany.Trim(), JaltaNix.Utilities.SharedData.RNC.Trim(), JaltaNix.Utilities.SharedData.Tels.Trim(),
                     JaltaNix.Utilities.SharedData.Nombre.Trim(), "EmployeeAbsence", "EmployeeAbsenceReport", $"{viewModel.AgruparSelecionado}", $"{viewModel.AgruparPorLabel}", "", filtro
                 })
            startInfo.ArgumentList.Add(arg);
        // Starts the process without waiting for it to finish.
        System.Diagnostics.Process.Start(startInfo);
    }
    
    private void Page_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Deseleccionar el elemento seleccionado en el DataGrid
        FilterDataGrid.SelectedItem = null;
    }
    
     private void CheckBox_Checked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Visible);
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e) => SetColumnVisibility(sender, Visibility.Collapsed);

    private void SetColumnVisibility(object sender, Visibility visibility)
    {
        // Ignores any sender that is not a CheckBox or whose Tag is not a string.
        if (sender is not CheckBox checkBox || checkBox.Tag is not string columnName) return;

        var column = columnName switch
        {
            "codigoColumn" => codigoColumn,
          "empCodColumn" => empCodColumn,
            "empNomColumn" => empNomColumn,
            "tipoAusenciaColumn" => tipoAusenciaColumn,
            "fechaColumn" => fechaColumn,
            _ => null
        };

        // An unknown Tag maps to null, so no column changes.
        if (column != null) column.Visibility = visibility;
    }
}
