/*
 * Produces the Infotep sheet as a text file. When Process is clicked, the view model loads the
 * rows for the selected month and the page then exports Registros through FunctionCsv.ToExportTxt.
 * Every other ribbon button and the file group are hidden, so Process is the only action.
 */
namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using Utilities;
using DataGrid = System.Windows.Controls.DataGrid;
using Button = System.Windows.Controls.Button;
using UI.WPF.Utilities;
using UI.WPF.Utilities.FilterPanel;
using ComboBox = System.Windows.Controls.ComboBox;
using UI.WPF.CustomControls;
using JaltaNix.UI.WPF.CustomControls;
using MahApps.Metro.IconPacks;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System.Runtime.CompilerServices;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using TextBox = System.Windows.Controls.TextBox;
using ClosedXML.Excel;


public partial class InfotepSheetReportPage : Page
{
    public InfotepSheetReportPage()
    {
        InitializeComponent();
        InfotepSheetReportPageViewModel viewModel = (InfotepSheetReportPageViewModel)DataContext;
        // The month to list defaults to the current date.
        viewModel.MonthToList = DateTime.Now;
       
        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;

        customRibbon.BtnProcess.Click += Btn_Click;
        customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
        customRibbon.BtnReport.Visibility = Visibility.Collapsed;
        customRibbon.BtnCSV.Visibility = Visibility.Collapsed;
        customRibbon.BtnTxt.Visibility = Visibility.Collapsed;
        customRibbon.BtnPDF.Visibility = Visibility.Collapsed;
        customRibbon.BtnExcel.Visibility = Visibility.Collapsed;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        InfotepSheetReportPageViewModel viewModel = (InfotepSheetReportPageViewModel)DataContext;
        e.Handled = true;
        if (sender == customRibbon.BtnProcess)
        {
            // Awaiting LoadData before the export ensures that Registros holds the newly loaded
            // rows.
            await viewModel.LoadData();
            ExportToTxt();
        }
    }

    private void ExportToTxt()
    {
        InfotepSheetReportPageViewModel viewModel = (InfotepSheetReportPageViewModel)DataContext;
        // Registros is copied to an array at this moment and passed to the text export.
        JaltaNix.UI.WPF.Utilities.FunctionCsv.ToExportTxt(viewModel.Registros.ToArray());
    }
}
