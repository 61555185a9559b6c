using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using AlertBarWpf;

namespace JaltaNix.UI.WPF.Utilities
{
    public static class StandardListPage
    {
        /// <summary>
        /// Engancha a una página de listado todo lo común: los atajos de teclado, la alerta,
        /// los filtros, la exportación, la impresión y la información de auditoría. El formulario
        /// de mantenimiento lo abre el <paramref name="openForm"/>.
        /// </summary>
        public static void Attach<TEntity, TModel>(
            Page page,
            CustomControls.CustomRibbonView ribbon,
            ListPageViewModel<TEntity, TModel> viewModel,
            DataGrid grid,
            AlertBarWpf.AlertBarWpf msgbar,
            Action<TModel, bool> openForm)
            where TEntity : class
            where TModel : class
        {
            // Atajos del ribbon: se ejecutan sólo si su botón está visible y habilitado.
            var shortcuts = new Dictionary<Key, CustomControls.NavButton>
            {
                [Key.F1]  = ribbon.btnShow,
                [Key.F2]  = ribbon.btnNew,
                [Key.F3]  = ribbon.btnDelete,
                [Key.F5]  = ribbon.btnRefresh,
                [Key.F11] = ribbon.BtnPrint,
            };
            // Los botones del ribbon ejecutan los comandos del ViewModel base.
            ribbon.btnNew.Command = viewModel.RibbonNewCommand;
            ribbon.btnShow.Command = viewModel.RibbonShowCommand;
            ribbon.btnDelete.Command = viewModel.RibbonDeleteCommand;
            ribbon.btnRefresh.Command = viewModel.LoadCommand;
            ribbon.btnExportExcel.Command = viewModel.RibbonExportExcelCommand;
            ribbon.btnExportCsv.Command = viewModel.RibbonExportCsvCommand;
            ribbon.BtnPrint.Command = viewModel.RibbonPrintCommand;
            ribbon.btnHistory.Command = viewModel.RibbonHistoryCommand;

            // The grid shows the view model's rows and its selection is the view model's.
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding(nameof(viewModel.Items)) { Source = viewModel });
            grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
                new System.Windows.Data.Binding(nameof(viewModel.SelectedItem)) { Source = viewModel, Mode = System.Windows.Data.BindingMode.TwoWay });

            // Preview (tunnelling) event, so the shortcut is seen before focused controls such as
            // the grid can consume F-keys.
            page.PreviewKeyDown += (s, e) =>
            {
                if (!shortcuts.TryGetValue(e.Key, out var nav)) return;
                if (!nav.IsVisible || !(nav.Command?.CanExecute(null) ?? false)) return;

                e.Handled = true;
                nav.Command!.Execute(null);
            };

            page.MouseDown += (s, e) =>
            {
                // Un clic izquierdo fuera de la tabla quita la selección.
                if (e.ChangedButton == MouseButton.Left && FindAncestor<DataGrid>(e.OriginalSource as DependencyObject) != grid)
                    grid.SelectedItem = null;
            };

            // Filtros: el panel se coloca en el ribbon del listado y el botón de filtros lo abre;
            // los filtros activos se muestran en la tooltip del botón.
            if (viewModel.SupportsFilters)
            {
                ribbon.FilterHost.Content = new FilterPanel.FilterPanelControl
                {
                    DataContext = viewModel.Filters,
                    ShowToggle = false,
                    ShowChips = false,
                    PopupTarget = ribbon.btnFilters,
                };
                ribbon.GrupoFiltros.Visibility = Visibility.Visible;
                ribbon.btnFilters.Click += (s, e) => viewModel.Filters.IsOpen = true;

                // The tooltip present before any filter is applied is captured once and restored
                // when the last active filter is removed.
                string? idleTip = ribbon.btnFilters.ToolTip as string;
                viewModel.Filters.ActiveChips.CollectionChanged += (_, _) =>
                    ribbon.btnFilters.ToolTip = viewModel.Filters.ActiveChips.Count == 0
                        ? idleTip
                        : string.Join(Environment.NewLine, viewModel.Filters.ActiveChips.Select(f => f.Description));
            }

            viewModel.Notification += (s, e) => ShowResult(msgbar, viewModel.Result);
            viewModel.OpenFormRequested += (s, request) => openForm(request.Item, request.IsNew);
            viewModel.ExportRequested += (s, kind) => Export(viewModel, grid, kind);

            // Sin informe asociado se oculta el botón de imprimir.
            if (viewModel.Report == null) ribbon.BtnPrint.Visibility = Visibility.Collapsed;
            viewModel.PrintRequested += (s, report) =>
            {
                if (report == null) return;
                // The grid is written to a CSV under the report file name before the report is
                // launched.
                FunctionCsv.ToExportCsv(grid, report.FileName);
                ReportLauncher.Print(report.ReportPath, report.DataSetName, report.FileName, Array.Empty<string>());
            };
            viewModel.AuditRequested += (s, e) =>
            {
                if (viewModel.SelectedItem is { } item)
                    OpenAuditWindow(viewModel.AuditTitle(item), viewModel.AuditoriumList);
            };

            grid.MouseDoubleClick += (s, e) =>
            {
                // Double clicks on headers or empty space are ignored; only a click inside a row
                // opens the selected record.
                if (FindAncestor<DataGridRow>(e.OriginalSource as DependencyObject) == null) return;

                e.Handled = true;
                if (viewModel.RibbonShowCommand.CanExecute(null))
                    viewModel.RibbonShowCommand.Execute(null);
            };

            // El clic derecho sobre una fila la selecciona.
            grid.PreviewMouseRightButtonDown += (s, e) =>
            {
                if (FindAncestor<DataGridRow>(e.OriginalSource as DependencyObject) is { } row)
                    row.IsSelected = true;
            };

            // Loading runs last, after every handler is attached, so the first Notification or
            // request raised by loading is not missed.
            viewModel.LoadCommand.Execute(null);
        }

        /// <summary>
        /// Escribe el resultado en la alerta; "sin resultado" (ViewModel de solo envío) no escribe
        /// nada y deja la alerta como estaba.
        /// </summary>
        public static void ShowResult(AlertBarWpf.AlertBarWpf msgbar, JaltaNix.Utilities.Result? result)
        {
            // An empty or whitespace message also leaves the alert untouched.
            if (result == null || string.IsNullOrWhiteSpace(result.Message)) return;

            msgbar.Clear();
            // Success stays visible for 3 and warnings for 5, so failures are on screen longer.
            if (result.Success) msgbar.SetSuccessAlert(result.Message, 3);
            else msgbar.SetWarningAlert(result.Message, 5);
        }

        private static void Export<TEntity, TModel>(ListPageViewModel<TEntity, TModel> viewModel, DataGrid grid, ListExportKind kind)
            where TEntity : class where TModel : class
        {
            if (kind == ListExportKind.Csv)
            {
                FunctionCsv.ToExportCsv(grid);
                return;
            }

            // Si el ViewModel no da filas de exportación se toma lo visible de la tabla.
            var items = grid.SelectedItems.Count > 0
                ? grid.SelectedItems.OfType<TModel>().ToList()
                : viewModel.Items;
            // A null from ToExportRows means the view model gives no export rows, and the visible
            // grid columns are used instead.
            var rows = (List<Dictionary<string, object>>)viewModel.ToExportRows(items) ?? VisibleColumnRows(grid, items);
            new FunctionExcel().ToExcelResource(rows);
        }

        /// Filas con las cabeceras y valores visibles de la tabla, para las páginas cuyo TModel
        /// no se puede volcar tal cual (nombres aplanados, anidados, valores de catálogo
        /// traducidos: lo que el usuario ve en pantalla).
        private static List<Dictionary<string, object>> VisibleColumnRows(DataGrid grid, IEnumerable<object> rows)
        {
            // Columns whose header is not a plain string, such as template headers, are left out
            // because the header becomes the dictionary key; two columns with the same header text
            // would make ToDictionary throw.
            var columns = grid.Columns.Where(c => c.Visibility == Visibility.Visible && c.Header is string).ToList();
            return rows.Select(row => columns.ToDictionary(c => (string)c.Header, c => c.OnCopyingCellClipboardContent(row))).ToList();
        }

        /// Abre el historial de auditoría en una ventana secundaria propia con una sola pestaña.
        private static void OpenAuditWindow(string title, System.Collections.IEnumerable? entries)
        {
            var panel = new System.Windows.Controls.StackPanel();
            panel.Children.Add(new TextBlock { Text = title, FontSize = 16, HorizontalAlignment = HorizontalAlignment.Center });
            panel.Children.Add(new AuditHistoryPanel { Items = entries });

            var tab = new TabItem { Header = title, Content = panel };

            var window = new SecondaryWindow();
            // The audit window is a fresh SecondaryWindow, so closing its only tab through
            // CloseHostTab also closes the window.
            window.tabSecondControl.AddTab(tab, false, null);
            window.Show();
        }

        private static T? FindAncestor<T>(DependencyObject? current) where T : DependencyObject
        {
            while (current != null && current is not T)
            {
                // Visual parents are followed where possible; non-visual elements such as Run
                // inside text fall back to the logical parent so the walk does not stop early.
                current = current is System.Windows.Media.Visual
                    ? System.Windows.Media.VisualTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
            }
            return current as T;
        }
    }
}
