/*
 * Sets up the yearly bonus report page. The view model comes from the XAML DataContext, the year
 * defaults to the current date, and the ribbon is cut down to Process, Excel and text export. One
 * shared click handler branches on the sender. Both the Process button and a change of year reload
 * through the view model's LoadData. Excel export turns grid rows into per-column dictionaries,
 * and text export passes the view model's FileName and FileData to FunctionCsv.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    /// <summary>
    /// Lógica de interacción para BonusSheetReportPage.xaml
    /// </summary>
    public partial class BonusSheetReportPage : Page
    {
        public BonusSheetReportPage()
        {
            InitializeComponent();

            // The wait cursor covers only this synchronous setup and is cleared before the
            // constructor returns. It does not stay up during any later data load.
            Mouse.OverrideCursor = Cursors.Wait;
            // The cast throws unless InitializeComponent has already set DataContext to a
            // BonusSheetReportPageViewModel.
            BonusSheetReportPageViewModel viewModel = (BonusSheetReportPageViewModel)DataContext;
            viewModel.YearSelected = DateTime.Now;

            customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
            customRibbon.BtnProcess.Click += Btn_Click;

            // opciones de reportes
            customRibbon.BtnReport.Visibility = Visibility.Collapsed;
            customRibbon.BtnCSV.Visibility = Visibility.Collapsed;
            customRibbon.BtnExcel.Click += Btn_Click;
            customRibbon.BtnPDF.Visibility = Visibility.Collapsed;
            customRibbon.BtnTxt.IsEnabled = true;
            customRibbon.BtnTxt.Click += Btn_Click;

            Mouse.OverrideCursor = null;
        }

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            BonusSheetReportPageViewModel viewModel = (BonusSheetReportPageViewModel)DataContext;
            // Marking the click handled stops it from bubbling to handlers further up the element
            // tree.
            e.Handled = true;

            // Only the Process branch awaits; both exports run synchronously on the UI thread. A
            // sender that matches none of the three buttons does nothing.
            if (sender == customRibbon.BtnProcess) await viewModel.LoadData();
            else if (sender == customRibbon.BtnExcel) ExportToExcel();
            else if (sender == customRibbon.BtnTxt) ExportToTxt();
        }

        private void ExportToTxt()
        {
            BonusSheetReportPageViewModel viewModel = (BonusSheetReportPageViewModel)DataContext;
            FunctionCsv.ToExportTxt(viewModel.FileName, viewModel.FileData);
        }

        private void ExportToExcel()
        {
            // An empty grid view means there is nothing to export, so FunctionExcel is never
            // called.
            if (FilterDataGrid.Items.Count < 1) return;

            // If any rows are selected, only they are exported; otherwise the whole ItemsSource
            // collection is used rather than the grid's view. Every item must be a
            // NomEmpleadoViewModel, or the Cast throws. EmpApellidos is split on single spaces:
            // "Pérez Gómez López" gives Apellido1 "Pérez" and Apellido2 "Gómez" and drops "López",
            // while "Pérez" alone gives an empty Apellido2.
            var exportData = (FilterDataGrid.SelectedItems?.Count > 0 ? FilterDataGrid.SelectedItems : FilterDataGrid.ItemsSource)
                            .Cast<NomEmpleadoViewModel>()
                            .Select(item => new Dictionary<string, object>
                            {
                                { "Tipo", "C" },
                                { "Cedula", item.EmpCed },
                                { "Nombre", item.EmpNombres },
                                { "Apellido1", item.EmpApellidos.Split(' ')[0] },
                                { "Apellido2", item.EmpApellidos.Split(' ').ElementAtOrDefault(1) ?? "" },
                                { "Sexo", item.EmpSex },
                                { "Fecha Nac.", item.EmpFechan},
                                { "Bonificacion", item.Monto! }
                            })
                            .ToList();

            // Every dictionary carries the same eight keys in the same order, and the list is
            // passed to a new FunctionExcel.
            var excelResource = new FunctionExcel(); excelResource.ToExcelResource(exportData);
        }

        /// <summary>
        /// Every date change in the year picker triggers a reload, the same as pressing Process.
        /// </summary>
        private async void anoDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            BonusSheetReportPageViewModel viewModel = (BonusSheetReportPageViewModel)DataContext;
            await viewModel.LoadData();
        }
    }
}
