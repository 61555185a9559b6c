/*
 * Lists liquidations in a filterable, paged grid and sends ribbon clicks, grid double-clicks and
 * function keys to one dispatcher, Btn_Click. The view model raises Notification to show result
 * messages and ButtonNotification to set the ribbon buttons from its VerBool and IsClose flags.
 * Page_Loaded stores the frame returned by the permission check. OpenForm reads that frame's
 * Source to pass the permission URI to the form page, so opening a form depends on the page having
 * loaded. Each form opens in a new tab of the hosting main or secondary window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Controls.Primitives;
using FilterDataGrid;
using CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Logistics;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.Utilities.Enums;

namespace JaltaNix.UI.WPF.Pages.Logistics.Liquidation
{
    /// <summary>
    /// Interaction logic for LiquidacionsViewPage.xaml
    /// </summary>
    public partial class LiquidacionsViewPage : Page
    {
        /// <summary>
        /// Set in Page_Loaded. Its Source supplies the permission URI that OpenForm hands to each
        /// LiquidacionFormPage.
        /// </summary>
        Frame pageUri;
        /// <summary>
        /// Created in code rather than in XAML. Its Click goes to Btn_Click, which calls
        /// ChangeStstus on the view model.
        /// </summary>
        RibbonButton ActivarButton = new RibbonButton();

        public LiquidacionsViewPage()
        {
            this.InitializeComponent();

            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            viewModel.Notification += Notification;
            viewModel.ButtonNotification += ButtonNotification;

            // A direct first call, so the ribbon buttons match the view model's flags before the
            // view model raises the event itself.
            ButtonNotification(this, EventArgs.Empty);

            customRibbon.btnHistory.Click += OpenAuditWindow;

            //Enlace entre el RibbonButtons y los Commands del ViewModel.
            customRibbon.btnRefresh.Command = viewModel.LoadDataCommand;

            //Enlace sobre los eventos click de los RibbonButtons y respectivas funciones locales.
            customRibbon.btnNew.Click += Btn_Click;
            // These buttons share Btn_Click, which tells them apart by comparing the sender with
            // each button reference.
            customRibbon.btnDelete.Click += Btn_Click;
            customRibbon.btnShow.Click += Btn_Click;
            customRibbon.btnExportExcel.Click += Btn_Click;
            customRibbon.btnExportCsv.Click += Btn_Click;
            customRibbon.BtnPrint.Click += Btn_Click;
            ActivarButton.Click += Btn_Click;

            // This overrides the IsClose-based state set by the ButtonNotification call above,
            // until the view model next raises ButtonNotification.
            customRibbon.btnExportExcel.IsEnabled = false;
            customRibbon.btnExportExcel.Label = "Recibos";

            //Comandos de Navegacion de paginacion.
            selectPage.SelectionChanged += ComboBox_SelectionChanged;
            inicioBtn.Command = viewModel.FirstPageCommand;
            anteriorBtn.Command = viewModel.PreviousPageCommand;
            siguienteBtn.Command = viewModel.NextPageCommand;
            ultimoBtn.Command = viewModel.LastPageCommand;

            // PerformLoad is async void, so the constructor returns before the first load
            // finishes.
            PerformLoad(viewModel);

        }

        private void ButtonNotification(object? sender, EventArgs e)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            // Show and delete both follow VerBool, which is the same flag Page_KeyDown checks
            // before F1 and F3 act.
            customRibbon.btnShow.IsEnabled = viewModel.VerBool;
            customRibbon.btnExportExcel.IsEnabled = viewModel.IsClose;
            customRibbon.btnDelete.IsEnabled = viewModel.VerBool;
        }

        private async void PerformLoad(LiquidacionViewPageViewModel viewModel)
        {
            await viewModel.LoadData();
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            pageUri = await customRibbon.ValidPermision(this);
            // This runs after the awaited permission check, so the delete button ends up hidden.
            // F3 can still reach the delete branch of Btn_Click.
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;

        }

        private async void OpenForm(LiquidacionViewModel liquidacionViewModel, bool isNew = false)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;

            TabItem nuevoTab = new TabItem { Header = "Edit. Liquidacion" };

            Frame frameContent = new Frame();
            // The record is fetched again by Id. If GetLiquidation returns null, an empty
            // LiquidacionViewModel is passed instead.
            frameContent.Navigate(new LiquidacionFormPage((await viewModel.GetLiquidation(liquidacionViewModel.Id)) ?? new LiquidacionViewModel(), isNew, pageUri.Source.OriginalString), UriKind.Relative);
            nuevoTab.Content = frameContent;
            nuevoTab.Tag = new TabProperties { Height = 800, Width = 1047 };

            // In a main window the tab goes through DisengageTab, in a secondary window through
            // AddTab. In any other host the tab is not shown.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(nuevoTab);
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                secondaryWindow.tabSecondControl.AddTab(nuevoTab);
        }

        private void OpenAuditWindow(object sender, EventArgs e)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            if (viewModel.SelectedLiquidaciones is not null)
            {
                // The filter string takes the form "Id=<id>", so an Id of 42 gives "Id=42".
                BinnacleWindow binnacleWindow = new("Liquidacion", $"Id={viewModel.SelectedLiquidacion.Id}", "");
                binnacleWindow.Show();
            }
            else msgbar.SetWarningAlert("No has seleccionado un registro", 5);
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled so the click does not bubble further up.
            e.Handled = true;

            var viewModel = (LiquidacionViewPageViewModel)DataContext;

            if (sender == customRibbon.btnNew)
            {
                OpenForm(new(), isNew: true);
            }
            else if (sender == customRibbon.btnShow && this.FilterDataGrid.SelectedItem is LiquidacionViewModel selection)
            {
                OpenForm(selection);

            }
            else if (sender == customRibbon.btnExportExcel)
            {
                ExportToExcel();
            }
            else if (sender == customRibbon.btnExportCsv)
            {
                ExportToCsv();
            }
            else if (sender == customRibbon.BtnPrint)
            {
                Print();
            }
            else if (sender == customRibbon.btnDelete)
            {
                // ShowDialog returns null if the box closes without an answer. Only an explicit
                // true runs DeleteCommand.
                bool? Result = new CustomMessageBox(MessageType.Question, DialogType.YesNo, "¿Desea eliminar este Registro?").ShowDialog();

                if (Result.HasValue && Result.Value) viewModel.DeleteCommand.Execute(viewModel);
                else return;
            }
            else if (sender == ActivarButton)
            {
                 viewModel.ChangeStstus();
               
            }

        }

        private async void Print()
        {
        }

        private void ExportToExcel()
        {
        }

        private void ExportToCsv()
        {

            // The CSV is built from the grid itself through FunctionCsv.
            FunctionCsv.ToExportCsv(FilterDataGrid);
        }

        private void FilterDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // A double-click opens a form only when a LiquidacionViewModel is selected.
            if (FilterDataGrid.SelectedItem is LiquidacionViewModel selection)
                OpenForm(selection);


        }

        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Deselecciona el elemento actual en el DataGrid
            FilterDataGrid.SelectedItem = null;
        }

        private void Notification(object sender, EventArgs e)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;

            msgbar.Clear();

            // Success is shown with 3 and failure with 5 as the second argument. The bar is
            // cleared first so messages do not stack.
            if (viewModel.Result.Success) msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            else msgbar.SetWarningAlert(viewModel.Result.Message, 5);


        }

        private async void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            // Any change in selectPage goes back to page 1 before reloading.
            viewModel.CurrentPage = 1;

            await viewModel.LoadData();
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {

            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            // This runs on every keystroke in the search box.
            viewModel.VerificationSearch();

        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            LiquidacionViewPageViewModel viewModel = (LiquidacionViewPageViewModel)DataContext;
            // F1 and F3 need VerBool, F2 always opens a new form, F5 runs only when
            // LoadDataCommand can execute, and F11 prints. Passing KeyEventArgs to Btn_Click works
            // because it derives from RoutedEventArgs.
            if (e.Key == Key.F1 && viewModel.VerBool)
            {
                e.Handled = true; // Detener la propagación del evento KeyDown
                Btn_Click(customRibbon.btnShow, e);
            }
            else if (e.Key == Key.F2)
            {
                e.Handled = true; // Detener la propagación del evento KeyDown
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == Key.F3 && viewModel.VerBool)
            {
                e.Handled = true; // Detener la propagación del evento KeyDown
                Btn_Click(customRibbon.btnDelete, e);
            }
            else if (e.Key == Key.F5)
            {
                if (viewModel.LoadDataCommand.CanExecute(null))
                {
                    e.Handled = true; // Detener la propagación del evento KeyDown
                    viewModel.LoadDataCommand.Execute(null);
                }

            }
            else if (e.Key == Key.F11)
            {
                e.Handled = true; // Detener la propagación del evento KeyDown
                Btn_Click(customRibbon.BtnPrint, e);
            }
        }
    }
}
