/*
 * Drives a WPF form page for viewing, creating and editing one Liquidacion record. The page sits
 * between two view models: the page's own LiquidacionFormPageViewModel and the one behind the
 * embedded InvoiceQueryAndAssignmentControl, and it copies invoices and the route between them.
 * The constructor loads the record and sets the edit state. Ribbon clicks and function keys go
 * through Btn_Click, and Save hands the selected invoices and route to the form view model. The
 * view model then raises Notification, which shows the result or closes the tab, and RefreshView,
 * which reloads any open LiquidacionsViewPage. The repartidor and ruta search helpers list
 * company-filtered rows in a GenericSearchWindow and load the chosen entity again by its key.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Logistics;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable;
using JaltaNix.UI.WPF.Pages.Reusable;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Utilities.Tutorial;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
using AutoMapper;
using Notifications.Wpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Logistics.Liquidation
{
    /// <summary>
    /// Lógica de interacción para LiquidacionFormPage.xaml
    /// </summary>
    public partial class LiquidacionFormPage : Page
    {
        private TutorialManager _tutorialManager;

        /// <summary>
        /// Permission key received by the constructor and checked by customRibbon.ValidPermision in
        /// Page_Loaded, so it has to be set before the page loads.
        /// </summary>
        private string Uri = string.Empty;

        #region Constructor
        /// <summary>
        /// The enabled flag sets the starting mode for both the form and the invoice control: true
        /// opens in edit mode, false opens read-only with the record's route shown in the invoice
        /// control.
        /// </summary>
        public LiquidacionFormPage(LiquidacionViewModel LiquidacionViewModel, bool enabled, string uri)
        {

            InitializeComponent();

            // Initialize AutoMapper
            var config = JaltaNix.UI.BusinessLogic.AutoMapperConfig.CreateMap();
            // Each method builds its own mapper from AutoMapperConfig.CreateMap instead of sharing
            // a field, so every call creates a fresh configuration.
            var mapper = new AutoMapper.Mapper(config);

            // Both DataContexts are cast directly, so a DataContext of any other type throws
            // InvalidCastException here. The embedded control has its own view model, separate
            // from the page's.
            var viewModel = (LiquidacionFormPageViewModel)DataContext;
            var invoiceViewModel = (InvoiceQueryAndAssignmentWindowViewModel)InvoiceQueryAndAssignmentControl.DataContext;


            viewModel.Enabled = enabled;
            viewModel.Liquidacion = LiquidacionViewModel;
            // These subscriptions are how the view model reports back after Save: Notification
            // shows the outcome and RefreshView reloads the list page.
            viewModel.Notification += Notification;
            viewModel.RefreshView += RefreshView;

            // Delete is hidden from the ribbon, but its Click is still wired, and F3 in
            // Page_KeyDown still reaches its branch in Btn_Click.
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
            customRibbon.btnNew.Click += Btn_Click;
            customRibbon.btnEdit.Click += Btn_Click;
            customRibbon.btnDelete.Click += Btn_Click;
            customRibbon.btnCancel.Click += Btn_Click;
            customRibbon.btnHelp.Click += Btn_Click;
            customRibbon.btnSave.Click += Btn_Click;

            // Uri for Permission
            Uri = uri;

            // LoadDetails runs before ListInvMovHead is read on the next lines. The invoice
            // control then gets the record and a List copy of the invoices, because its
            // InvMovHeadList is a List while the page view model holds an ObservableCollection.
            viewModel.LoadDetails();
            invoiceViewModel.GetLiquidacion(LiquidacionViewModel);
            invoiceViewModel.InvMovHeadList = mapper.Map<ObservableCollection<InvMovHeadViewModel>, List<InvMovHeadViewModel>>(viewModel.ListInvMovHead);



            // Edit mode uses ButtonEnabled(true, true) and read-only uses (false, false).
            // Btn_Click's Edit branch uses the third combination, (true, false).
            if (viewModel.Enabled) customRibbon.ButtonEnabled(true, true);
            else
            {
                customRibbon.ButtonEnabled(false, false);
                invoiceViewModel.RutaView = LiquidacionViewModel.RutaCodigoNavigation;
            }

            // Set ChargeQueryAndAssignmentControl Active 
            invoiceViewModel.IsEnabled = enabled;

            // When Estado renders as the string "2", the Edit button starts disabled. Page_KeyDown
            // applies the same test to block F4.
            if (viewModel.Liquidacion.Estado.ToString() == "2") customRibbon.btnEdit.IsEnabled = false;
        }
        #endregion

        #region Events

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The permission check runs at load time, using the Uri stored by the constructor.
            await customRibbon.ValidPermision(Uri);
        }

        private void NextStepButton_Click(object sender, RoutedEventArgs e)
        {
            // Moves the tutorial on by one step each time the button is clicked.
            _tutorialManager.NextStep();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Dispatches on the sender's reference, so any object not matched below does nothing.
        /// Page_KeyDown also calls this with ribbon buttons as sender and a KeyEventArgs, which
        /// derives from RoutedEventArgs. The method is async void because only Save awaits.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {

            var config = BusinessLogic.AutoMapperConfig.CreateMap();
            var mapper = new AutoMapper.Mapper(config);

            var viewModel = (LiquidacionFormPageViewModel)DataContext;
            var invoiceViewModel = (InvoiceQueryAndAssignmentWindowViewModel)InvoiceQueryAndAssignmentControl.DataContext;

            if (sender == customRibbon.btnNew)
            {
                // New replaces the record with an empty LiquidacionViewModel and turns on editing
                // for both the form and the invoice control.
                viewModel.Liquidacion = new LiquidacionViewModel();
                viewModel.Enabled = true;
                customRibbon.ButtonEnabled(true, true);

                invoiceViewModel.IsEnabled = true;
            }
            else if (sender == customRibbon.btnCancel)
            {
                // Cancel puts the form and the invoice control back into read-only mode.
                viewModel.Enabled = false;
                customRibbon.ButtonEnabled(false, false);

                invoiceViewModel.IsEnabled = false;
            }
            else if (sender == customRibbon.btnEdit)
            {
                viewModel.Enabled = true;
                // Edit passes false as the second argument, unlike New, which passes (true, true).
                customRibbon.ButtonEnabled(true, false);

                invoiceViewModel.IsEnabled = true;
            }
            else if (sender == customRibbon.btnSave)
            {

                // Only invoices with Selected set to true are copied into ListInvMovHead, as a new
                // ObservableCollection. Unselected rows in the control are left out of the saved
                // record.
                List<InvMovHeadViewModel> listInvoice = invoiceViewModel.InvMovHeadList;

                viewModel.ListInvMovHead = mapper.Map<List<InvMovHeadViewModel>, ObservableCollection<InvMovHeadViewModel>>(
                                                               listInvoice.Where(x => x.Selected == true).ToList());

                // If the invoice control has no route, RutaCodigo becomes 0. SearchDialogRuta
                // never lists codes of 0 or less, so 0 never matches a listed route.
                viewModel.Liquidacion.RutaCodigo = invoiceViewModel.RutaView?.RutaCodigo ?? 0;

                // Save runs after the invoices and route are copied into the view model. Its
                // result comes back later through the Notification and RefreshView events.
                await viewModel.Save();
            }

            else if (sender == repartidorlink)
                SearchRepartidor();
            else if (sender == customRibbon.btnDelete)
            {
                // ShowDialog returns a nullable bool, and ?? false makes a closed dialog count as
                // No, which returns at once.
                if (new CustomMessageBox(MessageType.CriticalAsk, DialogType.YesNoCancel, "¿Desea eliminar este Registro?").ShowDialog() ?? false)
                {
                }
                else
                {
                    return;
                }
            }


        }

        /// <summary>
        /// Applies the repartidor picked in the dialog to the record. It sets both the mapped
        /// CxcRepartidoreView and the IdRepartidor key, and leaves the record unchanged when
        /// nothing is chosen.
        /// </summary>
        private void SearchRepartidor()
        {
            var config = BusinessLogic.AutoMapperConfig.CreateMap();
            var mapper = new AutoMapper.Mapper(config);

            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            CxcRepartidore cxcRepartidor = SearchDialogRepartidor();

            if (cxcRepartidor != null)
            {
                viewModel.Liquidacion.CxcRepartidoreView = mapper.Map<CxcRepartidore, CxcRepartidoreViewModel>(cxcRepartidor);
                viewModel.Liquidacion.IdRepartidor = cxcRepartidor.Id;
            }
        }

        private CxcRepartidore? SearchDialogRepartidor()
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;
            JaltanixContext context = new JaltanixContext();
            // Reads every CxcRepartidores row through a new context into memory. The company
            // filter is applied afterwards in LINQ, not in the query.
            ObservableCollection<CxcRepartidore> cxcArticuloList = new ObservableCollection<CxcRepartidore>(context.CxcRepartidores);

            // Rows are ordered by RepCodigo, limited to SharedData.CiaCodigo, and projected to
            // Key/Col1/Col2 for GenericSearchWindow, with code and name trimmed (for example " R01
            // " becomes "R01"). Key holds Id, which GetRepartidor uses to reload the row.
            var view = CollectionViewSource.GetDefaultView(
                 CollectionViewSource.GetDefaultView(cxcArticuloList).OfType<CxcRepartidore>()
                   .ToList()
                   .OrderBy(x => x.RepCodigo)
                   .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                   .Select(cxcRepartidor => new
                   {
                       Key = cxcRepartidor.Id,
                       Col1 = cxcRepartidor.RepCodigo.Trim(),
                       Col2 = cxcRepartidor.RepNombre.Trim()
                   })
               );

            // When the company has no repartidores, a warning is shown and null is returned, so no
            // search window opens.
            if (!view.Cast<object>().Any())
            {
                MessageBox.Show("No existen repartidores en esta compañía", "Info", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            GenericSearchWindow search = new GenericSearchWindow("Consulta de Repartidor", view);

            search.ShowDialog();
            if (search.DialogResult == true)
            {
                // Key here is the Id projected above. Only a DialogResult of true reaches this
                // line. Cancelling or closing the window returns null.
                int selectedItemId = (int)search?.selectedItem?.Key;

                return GetRepartidor(selectedItemId);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the row again by Id from a new context. No company test is needed because the
        /// dialog only offered rows from the current company.
        /// </summary>
        private CxcRepartidore? GetRepartidor(int id)
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            JaltanixContext context = new JaltanixContext();
            ObservableCollection<CxcRepartidore> cxcArticuloList = new ObservableCollection<CxcRepartidore>(context.CxcRepartidores);

            // FirstOrDefault yields null when no row has this Id, and that null is returned as is.
            CxcRepartidore? cxcRepartidor = cxcArticuloList.FirstOrDefault(x => x.Id == id);

            if (cxcRepartidor == null) return null;
            else return cxcRepartidor;
        }

        /// <summary>
        /// Works like SearchRepartidor for routes: it sets RutaCodigoNavigation and RutaCodigo
        /// together, and only when the dialog returns a route.
        /// </summary>
        private void SearchRuta()
        {
            var config = BusinessLogic.AutoMapperConfig.CreateMap();
            var mapper = new AutoMapper.Mapper(config);

            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            CxcRuta CxcRuta = SearchDialogRuta();

            if (CxcRuta != null)
            {
                viewModel.Liquidacion.RutaCodigoNavigation = mapper.Map<CxcRuta, CxcRutaViewModel>(CxcRuta);
                viewModel.Liquidacion.RutaCodigo = CxcRuta.RutaCodigo;
            }
        }

        private CxcRuta? SearchDialogRuta()
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;
            JaltanixContext context = new JaltanixContext();
            ObservableCollection<CxcRuta> cxcArticuloList = new ObservableCollection<CxcRuta>(context.CxcRutas);

            var view = CollectionViewSource.GetDefaultView(
                 CollectionViewSource.GetDefaultView(cxcArticuloList).OfType<CxcRuta>()
                   .ToList()
                   .OrderBy(x => x.RutaCodigo)
                   .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.RutaCodigo > 0)
                   .Select(cxcRuta => new
                   {
                       Key = cxcRuta.RutaCodigo,
                       Col1 = cxcRuta.RutaNombre.Trim()
                   })
               );

            // An empty result shows a warning and returns null without opening the dialog.
            if (!view.Cast<object>().Any())
            {
                MessageBox.Show("No existen rutas en esta compañía", "Info", MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            GenericSearchWindow search = new GenericSearchWindow("Consulta de Rutas", view);

            search.ShowDialog();
            if (search.DialogResult == true)
            {
                // Key is RutaCodigo, not a row Id, so GetRuta has to match it together with the
                // company code.
                int selectedItemId = (int)search?.selectedItem?.Key;

                return GetRuta(selectedItemId);
            }
            else
            {
                return null;
            }
        }

        private CxcRuta? GetRuta(int id)
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            JaltanixContext context = new JaltanixContext();
            ObservableCollection<CxcRuta> cxcArticuloList = new ObservableCollection<CxcRuta>(context.CxcRutas);

            // Routes are keyed by RutaCodigo within the current company, matching the Key
            // projected in the search dialog.
            CxcRuta? cxcRuta = cxcArticuloList.FirstOrDefault(x => x.RutaCodigo == id && x.CiaCodigo == SharedData.CiaCodigo);

            if (cxcRuta == null) return null;
            else return cxcRuta;
        }



        #region Refrescar DataGrid Principal
        /// <summary>
        /// Obtiene el contexto de la página de vista principal.
        /// </summary>
        /// <returns>El contexto de la página de vista principal.</returns>
        private LiquidacionsViewPage? GetViewPageContext()
        {
            // Obtener la ventana secundaria actual que contiene la página Liquidaciones en la pestaña de su control de pestañas
            SecondaryWindow? secondaryObj = Application.Current.Windows.OfType<SecondaryWindow>()
                .FirstOrDefault(window => window.tabSecondControl.tabControl.Items.OfType<TabItem>().Select(tab => tab.Content)
                .OfType<Frame>().Select(frame => frame.Content)
                .OfType<LiquidacionsViewPage>().Any(s => s != null));

            // Obtén la ventana principal actual que contiene la página Liquidaciones
            MainWindow? mainObj = Application.Current.Windows.OfType<MainWindow>()
                .FirstOrDefault(window => window.tabControl.tabControl.Items.OfType<TabItem>().Select(tab => tab.Content)
                .OfType<Frame>().Select(frame => frame.Content)
                .OfType<LiquidacionsViewPage>().Any(s => s != null));

            // A SecondaryWindow that hosts a LiquidacionsViewPage takes priority over the
            // MainWindow. If neither hosts one, the method returns null.
            CustomControls.CustomTabControl? tabControl = (secondaryObj != null ? secondaryObj.tabSecondControl : mainObj?.tabControl);
            if (tabControl == null) return null; // Maneja el caso en que tabControl es null

            // Buscar la página de vista de liquidaciones
            var viewPage = tabControl.tabControl.Items.OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<LiquidacionsViewPage>()
                .FirstOrDefault();

            return viewPage;
        }

        /// <summary>
        /// Actualiza la vista del formulario y recarga los datos de la principal.
        /// </summary>
        /// <param name="sender">El objeto que desencadena el evento.</param>
        /// <param name="e">Los datos del evento.</param>
        public async void RefreshView(object sender, EventArgs e)
        {
            LiquidacionsViewPage? viewPage = GetViewPageContext();
            // The page is refreshed only when its host window is a SecondaryWindow or MainWindow
            // among the application's open windows.
            if (viewPage != null && (Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(viewPage))
                || Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(viewPage))))
            {
                // Llama al método RefreshData
                var viewModel = (LiquidacionViewPageViewModel)viewPage.DataContext;
                // LoadData runs on a thread-pool thread, and the await resumes once it finishes.
                await Task.Run(() => viewModel.LoadData());
            }
        }
        #endregion

        #region Notification
        /// <summary>
        /// IsDelete chooses between the save and delete outcomes. A failure in either case only
        /// shows a warning in msgbar.
        /// </summary>
        private void Notification(object sender, EventArgs e)
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            if (!viewModel.IsDelete)
            {
                // The message bar is cleared before a save outcome is shown. On the delete path
                // the tab is removed when the delete succeeds, so the bar is not cleared there.
                msgbar.Clear();
                if (viewModel.Result.Success)
                {
                    msgbar.SetSuccessAlert(viewModel.Result.Message, 3);

                    // After a successful save the form goes back to read-only, matching the
                    // constructor's read-only ribbon state.
                    viewModel.Enabled = false;
                    customRibbon.ButtonEnabled(false, false);
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
            else
            {
                if (viewModel.Result.Success)
                {
                    ShowDeletionNotification();
                    // The notification is async void and is not awaited, so the tab is removed
                    // while the toast is still showing.
                    RemoveSelectedItemFromTabControl();
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
        }

        /// <summary>
        /// Remueve el elemento seleccionado del TabControl de la ventana MainWindow o SecondaryWindow.
        /// </summary>
        private void RemoveSelectedItemFromTabControl()
        {
            // The host window decides which tab control is used. Its currently selected tab is the
            // one removed.
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                mainWindow.tabControl.tabControl.Items.Remove(mainWindow.tabControl.tabControl.SelectedItem);
            }
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            {
                secondaryWindow.tabSecondControl.tabControl.Items.Remove(secondaryWindow.tabSecondControl.tabControl.SelectedItem);
                // A SecondaryWindow closes once its last tab is removed. The MainWindow is never
                // closed here.
                if (secondaryWindow.tabSecondControl.tabControl.Items.Count < 1)
                    secondaryWindow.Close();
            }
        }

        /// <summary>
        /// Muestra una notificación indicando que se ha eliminado correctamente el registro.
        /// </summary>
        private async void ShowDeletionNotification()
        {
            // Shows a success toast that expires after five seconds. It does not depend on the
            // page, which may already be removed from its tab.
            NotificationManager notificationManager = new NotificationManager();
            NotificationContent notificationContent = new NotificationContent
            {
                Title = "Edit. Liquidacion",
                Message = "Se ha eliminado correctamente el registro",
                Type = NotificationType.Success
            };

            await notificationManager.ShowAsync(notificationContent, expirationTime: TimeSpan.FromSeconds(5));
        }
        #endregion Notification

        #endregion

        #region Shortcut
        /// <summary>
        /// Maneja el evento KeyDown de la página, permitiendo realizar acciones específicas según las teclas presionadas.
        /// </summary>
        /// <param name="sender">El objeto que desencadena el evento.</param>
        /// <param name="e">Los datos del evento.</param>
        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (LiquidacionFormPageViewModel)DataContext;

            // F2, F3 and F4 act only while the form is read-only, and F4 also follows the Estado
            // "2" rule from the constructor. Each sets Handled and sends the matching ribbon
            // button into Btn_Click. F5 while editing returns without setting Handled.
            if (e.Key == Key.F2 && !viewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == Key.F3 && !viewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);
            }
            else if (e.Key == Key.F4 && !viewModel.Enabled && viewModel.Liquidacion.Estado.ToString() != "2")
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if (e.Key == Key.F5 && viewModel.Enabled) { return; }
            else if (e.Key == Key.F7 && viewModel.Enabled)
            {
            }
        }
        #endregion Shortcut

    }
}
