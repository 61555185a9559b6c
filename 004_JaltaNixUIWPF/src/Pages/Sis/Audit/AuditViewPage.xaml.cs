/*
 * Code-behind for the audit page. It takes the view model from DataContext, wires the ribbon and
 * pager buttons to its commands, starts the first load from the constructor and turns the view
 * model's notifications into message bar alerts. Both exports flatten Transacciones, then
 * Detalles, then Cambios into one row per changed field, sending them to Excel or into a DataTable
 * written as CSV. Every cast assumes InitializeComponent has set DataContext to an
 * AuditViewPageViewModel.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Sis.Audit
{
    /// <summary>
    /// Vista de auditoría. Cada página usa su propio ViewModel.
    /// </summary>
    public partial class AuditViewPage : Page
    {
        /// <summary>
        /// Frame returned by the ribbon's permission check when the page loads.
        /// </summary>
        private Frame pageUri;
        public AuditViewPage()
        {
            InitializeComponent();

            // The cast relies on the XAML having set DataContext during InitializeComponent; the
            // handler subscribed here shows each result in the message bar.
            var viewModel = (AuditViewPageViewModel)DataContext;
            viewModel.Notification += Notification;

            customRibbon.btnRefresh.Command = viewModel.LoadDataCommand;
            // Both export buttons share Btn_Click, which tells them apart by sender.
            customRibbon.btnExportExcel.Click += Btn_Click;
            customRibbon.btnExportCsv.Click += Btn_Click;
            // Record-level ribbon buttons stay disabled here; only refresh and the two exports are
            // wired.
            customRibbon.btnNew.IsEnabled = false;
            customRibbon.btnDelete.IsEnabled = false;
            customRibbon.btnShow.IsEnabled = false;
            customRibbon.btnHistory.IsEnabled = false;

            // Search is run from a Click handler rather than bound as a Command, so the button's
            // enabled state does not follow CanExecute and Execute is called without checking it.
            buscarBtn.Click += (s, e) => viewModel.BuscarCommand.Execute(null);

            inicioBtn.Command = viewModel.FirstPageCommand;
            anteriorBtn.Command = viewModel.PreviousPageCommand;
            siguienteBtn.Command = viewModel.NextPageCommand;
            ultimoBtn.Command = viewModel.LastPageCommand;

            // Not awaited: the constructor returns before the first load finishes.
            PerformLoadData(viewModel);
        }

        /// <summary>
        /// Being async void, any exception from LoadData is raised on the UI dispatcher instead of
        /// returning to the constructor.
        /// </summary>
        private async void PerformLoadData(AuditViewPageViewModel viewModel) => await viewModel.LoadData();

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            pageUri = await customRibbon.ValidPermision(this);
        }

        // ---------------------------------------------------------------
        // Export & Filtros
        // ---------------------------------------------------------------
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed event handled so it stops bubbling past this page.
            e.Handled = true;

            if (sender == customRibbon.btnExportExcel) ExportToExcel();
            else if (sender == customRibbon.btnExportCsv) ExportToCsv();
        }

        /// <summary>
        /// Any selection change in a filter reruns the search at once through the view model.
        /// </summary>
        private async void Filtro_Changed(object sender, SelectionChangedEventArgs e) => await ((AuditViewPageViewModel)DataContext).Buscar();

        /// <summary>
        /// Genera las filas para exportar: una por cada campo cambiado.
        /// </summary>
        private List<Dictionary<string, object>> BuildExportRows()
        {
            var viewModel = (AuditViewPageViewModel)DataContext;
            var rows = new List<Dictionary<string, object>>();

            // Example: one transaction with two details of three changes each yields six rows,
            // each repeating the transaction and detail values. A transaction or detail with no
            // changes adds no row.
            foreach (var tx in viewModel.Transacciones)
                foreach (var det in tx.Detalles)
                    foreach (var cambio in det.Cambios)
                        rows.Add(new Dictionary<string, object>
                        {
                            ["Proceso"] = tx.Proceso,
                            ["Fecha"] = tx.FechaHora,
                            ["Usuario"] = tx.Usuario?.Login,
                            ["Tabla"] = det.Tabla,
                            ["Accion"] = det.TipoAccionTexto,
                            ["Campo"] = cambio.Campo,
                            ["Antes"] = cambio.Antes,
                            ["Despues"] = cambio.Despues
                        });

            return rows;
        }

        private void ExportToExcel()
        {
            // The Excel export receives the rows as built, nulls included; only the CSV path
            // replaces them.
            var rows = BuildExportRows();
            FunctionExcel excel = new();
            excel.ToExcelResource(rows);
        }

        private void ExportToCsv()
        {
            var rows = BuildExportRows();
            var dt = new DataTable();

            // With no rows, the table still gets the same eight columns so the export keeps its
            // header.
            if (rows.Count == 0)
            {
                foreach (var c in new[] { "Proceso", "Fecha", "Usuario", "Tabla", "Accion", "Campo", "Antes", "Despues" })
                    dt.Columns.Add(c);
            }
            else
            {
                // Columns follow the first row's keys; every row comes from the same initializer,
                // so all share those keys.
                foreach (var key in rows[0].Keys) dt.Columns.Add(key);
                // Values are matched to columns by position, and nulls become empty strings.
                foreach (var r in rows) dt.Rows.Add(r.Values.Select(v => v ?? string.Empty).ToArray());
            }

            FunctionCsv.ToExportCsv(dt, "AuditViewPage");
        }

        // ---------------------------------------------------------------
        // Notificaciones
        // ---------------------------------------------------------------
        private void Notification(object? sender, EventArgs e)
        {
            AuditViewPageViewModel viewModel = (AuditViewPageViewModel)DataContext;

            // Clearing first leaves only the latest result on the bar.
            msgbar.Clear();

            // Success and failure use different alert styles and a different numeric argument.
            if (viewModel.Result.Success)
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            else
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (AuditViewPageViewModel)DataContext;

            // F5 reloads only when the command can execute; otherwise the key stays unhandled for
            // other handlers.
            if (e.Key == Key.F5 && viewModel.LoadDataCommand.CanExecute(null))
            {
                e.Handled = true;
                viewModel.LoadDataCommand.Execute(null);
            }
        }
    }
}
