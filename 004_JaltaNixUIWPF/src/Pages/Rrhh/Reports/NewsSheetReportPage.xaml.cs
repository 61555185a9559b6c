/*
 * Code-behind for a page that loads the view model's records for a chosen month and exports them
 * to a text file. The constructor sets the month to the current date and hides every ribbon button
 * except Process. Process awaits LoadData before exporting, so the export reads the freshly loaded
 * Registros.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using FilterDataGrid;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    /// <summary>
    /// Lógica de interacción para NewsSheetReportPage.xaml
    /// </summary>    
    public partial class NewsSheetReportPage : Page
    {
        public NewsSheetReportPage()
        {
            this.InitializeComponent();

            var viewModel = (NewsSheetReportPageViewModel)DataContext;           

            // Defaults the month to the current date and time until the user picks another.
            viewModel.MonthToList = DateTime.Now;

            customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
            customRibbon.BtnProcess.Click += Btn_Click;
            // Hides the file group as well as the individual export and report buttons.
            customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
            customRibbon.BtnReport.Visibility = Visibility.Collapsed;
            customRibbon.BtnCSV.Visibility = Visibility.Collapsed;
            customRibbon.BtnTxt.Visibility = Visibility.Collapsed;
            customRibbon.BtnPDF.Visibility = Visibility.Collapsed;
            customRibbon.BtnExcel.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Only BtnProcess is wired to this handler, so other senders fall through without action.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (NewsSheetReportPageViewModel)DataContext;
            e.Handled = true;
            // Determinar qué botón fue presionado y ejecutar la acción correspondiente
            if (sender == customRibbon.BtnProcess)
            {
                await viewModel.LoadData();
                ExportToTxt();
            }            
        }

        public void ExportToTxt()
        {
            var viewModel = (NewsSheetReportPageViewModel)DataContext;
            // ToArray hands a snapshot of Registros to the text export.
            FunctionCsv.ToExportTxt(viewModel.Registros.ToArray());
        }
    }
}
