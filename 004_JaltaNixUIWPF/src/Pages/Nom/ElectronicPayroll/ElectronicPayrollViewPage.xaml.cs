/*
 * Code-behind for the electronic payroll page: it takes its ElectronicPayrollFormPageViewModel
 * from the DataContext, reloads it, and repurposes the ribbon's New button to run the view model's
 * ProcessCommand. Cost centers can be checked by typing a code or by picking them in a check grid.
 * The view model raises Notification to show the outcome and OpenDialog to export the generated
 * file and offer to mark the payroll as paid.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using JaltaNix.Utilities.ListModule;

namespace JaltaNix.UI.WPF.Pages.Nom.ElectronicPayroll
{
    public partial class ElectronicPayrollViewPage : Page
    {
        public ElectronicPayrollViewPage()
        {
            InitializeComponent();
            // The DataContext must already be this view model once InitializeComponent has run, or
            // the cast throws.
            var page = (ElectronicPayrollFormPageViewModel)DataContext;

            //fields and behaviors required
            page.Reload();
            page.Notification += Notification;
            // Removing before adding keeps OpenDialogBox attached only once.
            page.OpenDialog -= OpenDialogBox;
            page.OpenDialog += OpenDialogBox;
            customRibbon.btnNew.Command = page.ProcessCommand;
            customRibbon.btnNew.Label="Generar Nómina";
            customRibbon.btnNew.ToolTip="Generar archivo de nómina electrónica";
            customRibbon.btnNew.SetIcon(MahApps.Metro.IconPacks.PackIconMaterialKind.FileExport,"AppInfoBrush");
            
            //COnfiguramos campos que no aplican
            customRibbon.btnShow.Visibility = Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
            customRibbon.GrupoPag.Visibility = Visibility.Collapsed;
            customRibbon.GrupoExportar.Visibility = Visibility.Collapsed;
            customRibbon.GrupoAuditar.Visibility = Visibility.Collapsed;
        }

        private void centro_costoTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var page = (ElectronicPayrollFormPageViewModel)DataContext;
            // Empty or whitespace input leaves every cost center unchanged.
            if (sender is not TextBox tb || string.IsNullOrWhiteSpace(tb.Text)) return;

            // Codes are compared after trimming both sides, so " 01 " matches "01"; only the first
            // match is checked.
            var item = page.Centros?.FirstOrDefault(x => x.codigo?.Trim() == tb.Text.Trim());
            if (item == null) return;

            item.check = true;
            var updated = page.Centros;
            // Setting null and then the same list gives bindings a new value, so the grid redraws
            // the changed check flag.
            page.Centros = null; // Forzar actualización
            page.Centros = updated;
        }

        private void costolink_Click(object sender, RoutedEventArgs e)
        {
            var page = (ElectronicPayrollFormPageViewModel)DataContext;

            if (sender is Hyperlink link)
            {
                var centros = page.Centros;
                // An empty list returns without opening the selection window.
                if(centros?.Count==0)return;

                var window = new GenericCheckGridWindow(centros, headers: "Consulta de centros de costo", ExcludeBottons: false);
                window.ShowDialog();

                //Actualizamos el grid
                page.Centros=null;
                // ShowDialog blocks until the window closes, so this refresh shows the choices
                // made there.
                page.Centros=centros;
            }
        }

        private void Notification(object sender, EventArgs e)
        {
            var page = (ElectronicPayrollFormPageViewModel)DataContext;
            msgbar.Clear();
            if (page.Result.Success)
            {
                msgbar.SetSuccessAlert(page.Result.Message, 3);
                // A successful run disables the page.
                page.IsEnabled=false;
            }
            else
            {
                msgbar.SetWarningAlert(page.Result.Message, 5);
            }
        }

        private async void OpenDialogBox(object sender, EventArgs e)
        {
            var viewModel = (ElectronicPayrollFormPageViewModel)DataContext;

            // The file is written with the name and content the view model built.
            FunctionCsv.ToExportTxt(viewModel.finalFile?.fileName, viewModel.finalFile.fileContent);
            new CustomMessageBox(MessageType.Information, DialogType.OK, $"Monto total a pagar: {viewModel.TotalNomina:N2}").ShowDialog();
            // When the state is already 'P' or 'C', the question is not asked.
            if (viewModel.SelectedEncabezado.TipoEstado != 'P' && viewModel.SelectedEncabezado.TipoEstado != 'C')
                if (new CustomMessageBox(MessageType.Question, DialogType.YesNo, "Desea marcar la nomina como pagada a banco").ShowDialog().Value)
                    await viewModel.ChangedStatePayroll();
        }
    }
}
