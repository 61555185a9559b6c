/*
 * Code-behind for an hours-worked report page, and every handler works on the
 * HoursWorkedReportPageViewModel held in DataContext. The constructor sends all ribbon buttons to
 * one dispatcher, Btn_Click, sets the date range to today and starts loading lookup data without
 * waiting for it. Processing reads two combo boxes to set the view model's record flags and loads
 * either detailed or grouped rows, showing or hiding the date column to match. The grid rows can
 * be exported to Excel or CSV, or printed: printing writes a CSV and then starts an external
 * report executable. Employee and cost-centre fields are filled either by typing a code or through
 * a search dialog, and both paths re-query a fresh JaltanixContext restricted to
 * SharedData.CiaCodigo.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using FilterDataGrid;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using FunctionExcel = JaltaNix.UI.WPF.Utilities.FunctionExcel;

namespace JaltaNix.UI.WPF.Pages.ATT.Reports;

public partial class HoursWorkedReportPage
{
    private static readonly string[] columns = ["Esperado", "Registrado", "Incidencia"];

    public HoursWorkedReportPage()
    {
        InitializeComponent();

        // The cast and the property writes below need DataContext to already hold a
        // HoursWorkedReportPageViewModel once InitializeComponent returns; if it is null, the
        // first property set throws.
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        // All ribbon buttons share Btn_Click, which tells them apart by comparing the sender
        // reference.
        customRibbon.BtnExcel.Click += Btn_Click;
        customRibbon.BtnCSV.Click += Btn_Click;
        customRibbon.BtnReport.Click += Btn_Click;
        // The PDF button is used as a save button: it gets a save icon, the label "Guardar", is
        // forced enabled, and Btn_Click routes it to Save.
        customRibbon.BtnPDF.SetIcon(PackIconMaterialKind.ContentSave, "AppSuccessBrush");
        customRibbon.BtnPDF.Label = "Guardar";
        customRibbon.BtnPDF.Click += Btn_Click;
        customRibbon.BtnPDF.IsEnabled = true;
        customRibbon.BtnFilter.Click += Btn_Click;
        customRibbon.BtnProcess.Click += Btn_Click;
        // Both ends of the range start at the current moment, so processing before touching the
        // pickers covers a single day.
        viewModel.StartDate = DateTime.Now;
        viewModel.EndDate = DateTime.Now;
        // The constructor does not wait for this load, so the page can appear before LoadOtherData
        // has filled the lookup lists used by the search dialogs.
        PerformLoadData(viewModel);
    }

    /// <summary>
    /// An async void wrapper lets the synchronous constructor start the awaited load.
    /// </summary>
    private async void PerformLoadData(HoursWorkedReportPageViewModel viewModel)
    {
        await viewModel.LoadOtherData();
    }

    static int countPrint = 0;

    /// <summary>
    /// Handles the ribbon buttons and also empleadolink and centrolink when their clicks are routed
    /// here. Each branch returns after its action, so only one action runs per click.
    /// </summary>
    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Marking the routed event handled stops it from bubbling to handlers on parent elements.
        e.Handled = true;
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        if (sender == this.customRibbon.BtnExcel)
        {
            ExportToExcel();
            return;
        }

        if (sender == this.customRibbon.BtnCSV)
        {
            ExportToCsv();
            return;
        }

        if (sender == this.customRibbon.BtnReport)
        {
            Print();
            return;
        }

        if (sender == this.customRibbon.BtnPDF)
        {
            Save();
            return;
        }

        if (sender == this.customRibbon.BtnFilter)
        {
            viewModel.Filtrar = !viewModel.Filtrar;
            return;
        }

        if (sender == this.empleadolink)
        {
            SearchEmp();
            return;
        }

        if (sender == this.centrolink)
        {
            SearchCostCent();
            return;
        }

        if (sender == customRibbon.BtnProcess)
        {
            // The combo text decides the mode. When nothing is selected the defaults are "Con
            // ponche" and "Detallado". Any text other than the two record types clears both
            // ConRegistro and SinRegistro, for example a third option meaning all records.
            string tipoRegistro = (viewModel.TipoRegistroSeleccionado as ComboBoxItem)?.Content?.ToString() ?? "Con ponche";
            string vista = (viewModel.VistaSeleccionada as ComboBoxItem)?.Content?.ToString() ?? "Detallado";
            if (tipoRegistro == "Con ponche")
            {
                viewModel.ConRegistro = true;
                viewModel.SinRegistro = false;
            }
            else if (tipoRegistro == "Sin ponche")
            {
                viewModel.ConRegistro = false;
                viewModel.SinRegistro = true;
            }
            else
            {
                viewModel.ConRegistro = false;
                viewModel.SinRegistro = false;
            }

            // The column's visibility changes only after the awaited load completes. It overrides
            // whatever FechaCheckBox last set, so after processing the checkbox and the column can
            // disagree.
            if (vista == "Agrupado")
            {
                await viewModel.LoadGroupData();
                FechaColumn.Visibility = Visibility.Collapsed;
            }
            else
            {
                await viewModel.LoadData();
                FechaColumn.Visibility = Visibility.Visible;
            }
        }
    }

    private void Print()
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        // Every row in ItemsSource goes to the report, whatever is selected; Excel export, by
        // contrast, prefers the selection. The date cell is filled from the selected view: with
        // "Agrupado" (one row an employee, no date column) it carries the chosen range as text,
        // for example "01/03/2024 - 31/03/2024", otherwise the row's own PonFecha.
        List<Dictionary<string, dynamic>> dataToExport = this.FilterDataGrid.ItemsSource.Cast<NomPonchViewModel>().Select(item => new Dictionary<string, dynamic>
        {
            { "PonSerial", item.PonSerial },
            { "EmpCod", item.EmpCod },
            { "EmpNom", item.EmpNom },
            { "PonFecha",
                (viewModel.VistaSeleccionada as ComboBoxItem)?.Content?.ToString() == "Agrupado"
                    ? $"{viewModel.StartDate:dd/MM/yyyy} - {viewModel.EndDate:dd/MM/yyyy}"
                    : item.PonFecha
            },
            { "Esperadas", item.Esperadas },
            { "Registradas", item.Registradas },
            { "HorasNormales", item.HorasNormales },
            { "HorasExtras", item.HorasExtras },
            { "HorasDobles", item.HorasDobles },
            { "HorasNocturnas", item.HorasNocturnas },
            { "HorasFestivas", item.HorasFestivas }
        }).ToList();

        // Columns are taken from the first row's keys in insertion order and get DataTable's
        // default string type. With no rows, an empty table with no columns is still written and
        // the report is still started.
        DataTable dataTable = new DataTable();

        if (dataToExport.Count > 0)
        {
            foreach (string column in dataToExport[0].Keys)
            {
                dataTable.Columns.Add(column);
            }

            foreach (Dictionary<string, dynamic> row in dataToExport)
            {
                DataRow dataRow = dataTable.NewRow();
                foreach (KeyValuePair<string, dynamic> pair in row)
                {
                    dataRow[pair.Key] = pair.Value;
                }

                dataTable.Rows.Add(dataRow);
            }
        }

        // The report reads its data from a CSV written under the page's name. The executable then
        // gets its arguments by position: the report path, five trimmed SharedData fields, the
        // name "HoursWorked" and the same CSV name. Changing the order breaks that contract.
        FunctionCsv.ToExportCsv(dataTable, nameof(HoursWorkedReportPage));
        // BaseDirectory normally ends with a directory separator, so plain concatenation yields a
        // full path.
        string filePath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        ProcessStartInfo startInfo = new ProcessStartInfo(filePath);
        // ArgumentList quotes each entry separately, so company names or addresses containing
        // spaces arrive as single arguments.
        startInfo.ArgumentList.Add("ATT\\HoursWorkedReportPage");
        startInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
        startInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
        startInfo.ArgumentList.Add(SharedData.RNC.Trim());
        startInfo.ArgumentList.Add(SharedData.Tels.Trim());
        startInfo.ArgumentList.Add(SharedData.Nombre.Trim());
        startInfo.ArgumentList.Add("HoursWorked");
        startInfo.ArgumentList.Add(nameof(HoursWorkedReportPage));
        // Process.Start returns without waiting for the report window.
        Process.Start(startInfo);
    }

    private void ExportToExcel()
    {
        // Selected rows take precedence, and with no selection the whole ItemsSource is exported.
        // Unlike Print, PonFecha is always the row's own value, even in the grouped view.
        var data = this.FilterDataGrid.SelectedItems?.Count > 0 ? this.FilterDataGrid.SelectedItems : this.FilterDataGrid.ItemsSource;

        List<Dictionary<string, dynamic>> dataToExport = ((IEnumerable)data).Cast<NomPonchViewModel>().Select(item => new Dictionary<string, dynamic>
        {
            { "PonSerial", item.PonSerial },
            { "EmpCod", item.EmpCod },
            { "EmpNom", item.EmpNom },
            { "PonFecha", item.PonFecha },
            { "Esperadas", item.Esperadas },
            { "Registradas", item.Registradas },
            { "HorasNormales", item.HorasNormales },
            { "HorasExtras", item.HorasExtras },
            { "HorasDobles", item.HorasDobles },
            { "HorasNocturnas", item.HorasNocturnas },
            { "HorasFestivas", item.HorasFestivas }
        }).ToList();

        FunctionExcel fun = new FunctionExcel();
        fun.ToExcelResource(dataToExport);
    }

    private void ExportToCsv()
    {
        // This export works from the grid control itself, not from the keyed dictionaries that
        // Print and ExportToExcel build.
        FunctionCsv.ToExportCsv(this.FilterDataGrid);
    }

    /// <summary>
    /// async void so the click handler can await the view model. The message bar shows the outcome
    /// from the bool that Save returns.
    /// </summary>
    private async void Save()
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        bool isSaved = await viewModel.Save();

        if (isSaved)
        {
            msgbar.SetSuccessAlert("Horas Guardadas con exito", 5);
        }
        else
        {
            msgbar.SetWarningAlert("Ha ocurrido un error al guardar las horas", 0);
        }
    }

    /// <summary>
    /// Clicking the page body drops the grid's current item. This affects ExportToExcel, which
    /// exports the selection when one exists.
    /// </summary>
    private void Page_MouseDown(object sender, MouseButtonEventArgs e)
    {
        this.FilterDataGrid.SelectedItem = null;
    }

    /// <summary>
    /// Each checkbox maps to exactly one grid column, and any other sender is ignored.
    /// Hours-holiday maps to HorasFestivaColumn and extra hours to HorasExtraColumn, whose names
    /// differ from the checkbox names.
    /// </summary>
    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
        if (sender == EmpleadoCheckBox)
            EmpleadoColumn.Visibility = Visibility.Visible;
        else if (sender == NombreCheckBox)
            NombreColumn.Visibility = Visibility.Visible;
        else if (sender == FechaCheckBox)
            FechaColumn.Visibility = Visibility.Visible;
        else if (sender == HorasNormalesCheckBox)
            HorasNormalesColumn.Visibility = Visibility.Visible;
        else if (sender == HorasExtrasCheckBox)
            HorasExtraColumn.Visibility = Visibility.Visible;
        else if (sender == HorasDoblesCheckBox)
            HorasDoblesColumn.Visibility = Visibility.Visible;
        else if (sender == HorasNocturnasCheckBox)
            HorasNocturnasColumn.Visibility = Visibility.Visible;
        else if (sender == HorasFeriadasCheckBox)
            HorasFestivaColumn.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Mirrors CheckBox_Checked but collapses the column, so both handlers must list the same
    /// checkbox-to-column pairs.
    /// </summary>
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
        if (sender == EmpleadoCheckBox)
            EmpleadoColumn.Visibility = Visibility.Collapsed;
        else if (sender == NombreCheckBox)
            NombreColumn.Visibility = Visibility.Collapsed;
        else if (sender == FechaCheckBox)
            FechaColumn.Visibility = Visibility.Collapsed;
        else if (sender == HorasNormalesCheckBox)
            HorasNormalesColumn.Visibility = Visibility.Collapsed;
        else if (sender == HorasExtrasCheckBox)
            HorasExtraColumn.Visibility = Visibility.Collapsed;
        else if (sender == HorasDoblesCheckBox)
            HorasDoblesColumn.Visibility = Visibility.Collapsed;
        else if (sender == HorasNocturnasCheckBox)
            HorasNocturnasColumn.Visibility = Visibility.Collapsed;
        else if (sender == HorasFeriadasCheckBox)
            HorasFestivaColumn.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// The typed code is matched exactly, without trimming, against EmpCod within the current
    /// company. If no employee matches, both view-model fields are cleared. SingleOrDefault throws
    /// if the company has two employees with that code.
    /// </summary>
    private void empleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        string code = (sender as TextBox).Text;
        NomEmpleado empleado = GetEmployee(code);

        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        if (empleado is not null)
        {
            // Trimming keeps padded database values out of the bound text boxes.
            viewModel.EmpCod = empleado.EmpCod.Trim();
            viewModel.EmpNom = empleado?.EmpNom.Trim();
        }
        else
        {
            viewModel.EmpCod = string.Empty;
            viewModel.EmpNom = string.Empty;
        }
    }

    /// <summary>
    /// Unlike the employee lookup, GetCostCenter trims both sides, so typing " 12 " matches a
    /// stored "12  ".
    /// </summary>
    private void centroTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        string code = (sender as TextBox).Text;
        Cntrecen costCenter = GetCostCenter(code);

        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        if (costCenter is not null)
        {
            viewModel.CentroCod = costCenter.Numecen.Trim();
            viewModel.CentroDes = costCenter?.Desccen.Trim();
        }
        else
        {
            viewModel.CentroCod = string.Empty;
            viewModel.CentroDes = string.Empty;
        }
    }

    /// <summary>
    /// Cancelling the dialog returns null, which also clears any employee chosen earlier.
    /// </summary>
    private void SearchEmp()
    {
        NomEmpleado empleado = SearchEmployee();

        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        if (empleado is not null)
        {
            viewModel.EmpCod = empleado.EmpCod.Trim();
            viewModel.EmpNom = empleado?.EmpNom.Trim();
        }
        else
        {
            viewModel.EmpCod = string.Empty;
            viewModel.EmpNom = string.Empty;
        }
    }

    private void SearchCostCent()
    {
        Cntrecen costCenter = SearchCostCenter();

        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;

        if (costCenter is not null)
        {
            viewModel.CentroCod = costCenter.Numecen.Trim();
            viewModel.CentroDes = costCenter?.Desccen.Trim();
        }
        else
        {
            viewModel.CentroCod = string.Empty;
            viewModel.CentroDes = string.Empty;
        }
    }

    private void startDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        // A cleared picker keeps the previous date.
        if (startDatePicker.SelectedDate is DateTime date) viewModel.StartDate = date;
    }

    private void endDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        if (endDatePicker.SelectedDate is DateTime date) viewModel.EndDate = date;
    }

    /// <summary>
    /// Builds the dialog list from the view model's ListNomEmpleado, keeps only the current company
    /// and sorts by code. Each row is projected to an anonymous object with Codigo, Nombre,
    /// Apellido and Direccion. The chosen row's Codigo is then looked up again through GetEmployee
    /// to return the full entity.
    /// </summary>
    private NomEmpleado? SearchEmployee()
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        List<GenericColumn> columnNames =
        [
            new("EmpCod", "Codigo"),
            new("EmpNombres", "Nombre"),
            new("EmpApellido", "Apellido"),
            new("EmpDir", "Direccion")
        ];

        // The inner default view is only used to enumerate the list. The projected rows are
        // wrapped in a new view for the dialog.
        ICollectionView collectionName = CollectionViewSource.GetDefaultView(
            CollectionViewSource.GetDefaultView(viewModel.ListNomEmpleado)
            .OfType<NomEmpleado>()
            .ToList()
            .OrderBy(x => x.EmpCod)
            .Where(x=>x.CiaCodigo == SharedData.CiaCodigo)
            .Select(employee => new
            {
                Codigo = employee.EmpCod,
                Nombre = employee.EmpNombres?.Trim(),
                Apellido = employee.EmpApellidos?.Trim(),
                Direccion = employee.EmpDir?.Trim()
            })
        );

        GenericSearchWindow selectionWindow = new GenericSearchWindow(
            "Consulta de empleado",
            collectionName,
            columnNames
        );

        selectionWindow.ShowDialog();

        // Only an explicit true DialogResult counts as a choice; a closed or cancelled dialog
        // falls through to null.
        if (selectionWindow.DialogResult.HasValue && selectionWindow.DialogResult.Value)
        {
            return GetEmployee(selectionWindow.selectedItem?.Codigo);
        }

        return null;
    }

    /// <summary>
    /// Creates a new context on each call and copies every NomEmpleados row into memory before
    /// filtering. Company and code are therefore matched in memory, not by the database.
    /// </summary>
    private NomEmpleado GetEmployee(string code)
    {
        JaltanixContext context = new JaltanixContext();
        ObservableCollection<NomEmpleado> empleados = new ObservableCollection<NomEmpleado>(context.NomEmpleados);
        return empleados.SingleOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.EmpCod == code);
    }

    /// <summary>
    /// Same flow as SearchEmployee, using the view model's ListCntrecen ordered by Numecen and
    /// projected to Codigo and Descripcion.
    /// </summary>
    private Cntrecen? SearchCostCenter()
    {
        HoursWorkedReportPageViewModel viewModel = (HoursWorkedReportPageViewModel)DataContext;
        List<GenericColumn> columnNames =
        [
            new("CenCodigo", "Codigo"),
            new("Descripcion", "Desccen")
        ];

        ICollectionView collectionName = CollectionViewSource.GetDefaultView(
            CollectionViewSource.GetDefaultView(viewModel.ListCntrecen)
            .OfType<Cntrecen>()
            .ToList()
            .OrderBy(x => x.Numecen)
            .Where(x=>x.CiaCodigo == SharedData.CiaCodigo)
            .Select(costCenter => new
            {
                Codigo = costCenter.Numecen,
                Descripcion = costCenter.Desccen?.Trim(),
            })
        );

        GenericSearchWindow selectionWindow = new GenericSearchWindow(
            "Consulta de centro de costo",
            collectionName,
            columnNames
        );

        selectionWindow.ShowDialog();

        if (selectionWindow.DialogResult.HasValue && selectionWindow.DialogResult.Value)
        {
            return GetCostCenter(selectionWindow.selectedItem?.Codigo);
        }

        return null;
    }
    
    /// <summary>
    /// Loads every Cntrecens row into memory and matches on company plus trimmed Numecen against
    /// the trimmed code. SingleOrDefault returns null for no match and throws on duplicates.
    /// </summary>
    private Cntrecen GetCostCenter(string code)
    {
        JaltanixContext context = new JaltanixContext();
        ObservableCollection<Cntrecen> centroCostos = new ObservableCollection<Cntrecen>(context.Cntrecens);
        return centroCostos.SingleOrDefault(a=>a.CiaCodigo == SharedData.CiaCodigo && a.Numecen.Trim() == code.Trim());
    }
}
