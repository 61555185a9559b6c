/*
 * Lets the user filter invoices by dates, cost centre, seller, client and route, search them, add
 * invoices and open one in a tab. All filter state lives in the view model taken from DataContext.
 * The constructor sets the dates and starts loading the three lookup lists. Hyperlinks open
 * selection dialogs and pass a confirmed choice back to the view model. Text boxes validate typed
 * codes when they lose focus. Double-clicking a row fetches the full invoice and passes a new tab
 * to the parent window's tab control.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable;
using JaltaNix.UI.WPF.Pages.Reusable;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Reusable
{
    /// <summary>
    /// Interaction logic for InvoiceQueryAndAssignmentControl.xaml
    /// </summary>
    public partial class InvoiceQueryAndAssignmentControl : UserControl
    {
        const bool multiItem = true;

        public InvoiceQueryAndAssignmentControl()
        {
            InitializeComponent();
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            // Both dates default to the current moment, time of day included.
            viewModel.StartDate = DateTime.Now;
            viewModel.EndDate = DateTime.Now;
            // LoadData is async void, so the lists may still be loading when the constructor
            // returns.
            LoadData();
        }
        private async void LoadData()
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            // The three lookups load one after another, and the wait cursor is cleared only after
            // the third.
            Mouse.OverrideCursor = Cursors.Wait;
            await viewModel.LoadCentroCosto();
            await viewModel.LoadVendedor();
            await viewModel.LoadCliente();
            Mouse.OverrideCursor = null;
        }
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            // Marking the event handled stops the click from bubbling to parent handlers, even
            // when no branch matches the sender.
            e.Handled = true;
            if (sender == btnProcess)
                await viewModel.SearchInvoices();
            else if (sender == centroCostoLink)
                CheckDataContent(sender, viewModel.ListCentroCosto);
            else if (sender == clientelink)
                CheckDataContent(sender, viewModel.ListCliente);
            else if (sender == vendedorelink)
                CheckDataContent(sender, viewModel.ListVendedor);
            else if (sender == rutalink)
                SearchRuta();
        }
        private void SearchRuta()
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var vm = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            CxcRuta item = SearchDialogRuta();

            // A cancelled search, or a company with no routes, leaves RutaView unchanged.
            if (item != null) vm.RutaView = mapper.Map<CxcRuta, CxcRutaViewModel>(item);
        }
        private CxcRuta SearchDialogRuta()
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            JaltanixContext context = new JaltanixContext();
            // Building the collection enumerates every route row, and all filtering below happens
            // in memory.
            ObservableCollection<CxcRuta> rutaObservableCollection = new ObservableCollection<CxcRuta>(context.CxcRutas);

            // Keeps the current company's routes with a positive code, ordered by code, projected
            // to code and trimmed name. Example: for codes 3, 0 and 1 in this company and 2 in
            // another, the view shows 1 then 3.
            var collectionview = System.Windows.Data.CollectionViewSource.GetDefaultView(System.Windows.Data.CollectionViewSource.GetDefaultView(rutaObservableCollection)
                                    .OfType<CxcRuta>().ToList()
                                    .OrderBy(x => x.RutaCodigo)
                                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.RutaCodigo > 0)
                                    .Select(cxcRuta => new
                                    {
                                        cxcRuta.RutaCodigo,
                                        RutaNombre = cxcRuta.RutaNombre.Trim(),
                                    }));

            // An empty view shows an information message and returns null instead of opening an
            // empty dialog.
            if (!collectionview.Cast<object>().Any())
            {
                MessageBox.Show("No existen rutas en esta compañía", "Info", MessageBoxButton.OK, MessageBoxImage.Information);
                return null;
            }

            GenericSearchWindow searchWindow = new GenericSearchWindow("Consulta de Rutas", collectionview);
            searchWindow.ShowDialog();

            // A DialogResult that is null or false counts as cancelled and yields null.
            if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
            {
                // Grid rows are anonymous projections rather than CxcRuta objects, so only the
                // code is read and the entity is loaded again by GetRuta.
                int Id = searchWindow?.selectedItem?.RutaCodigo;
                return GetRuta(Id);
            }
            else return null;
        }
        /// <summary>
        /// The lookup matches on route code within the current company, so it takes the first route
        /// with that code for that company.
        /// </summary>
        private CxcRuta GetRuta(int id)
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            JaltanixContext context = new JaltanixContext();
            var data = new ObservableCollection<CxcRuta>(context.CxcRutas);
            // A new context loads the whole route table again before the match.
            var ret = data.FirstOrDefault(x => x.RutaCodigo == id && x.CiaCodigo == SharedData.CiaCodigo);
            if (ret == null) return null;
            return ret;
        }
        private void CheckDataContent(object sender, List<dataCheckGrid> listDetail)
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            GenericCheckGridWindow genericWindow = new GenericCheckGridWindow(listDetail, "Consultas", false);
            if (sender is Hyperlink hyperlink)
            {
                #region SelectViewSource
                // Cases match on the control's Name, and that same name is the key passed to
                // LoadDataContext. Renaming a link in XAML therefore changes what the view model
                // receives. A sender that is not a Hyperlink opens nothing.
                switch (hyperlink)
                {
                    #region account

                    case Hyperlink linka when linka.Name == "centroCostoLink":
                        genericWindow = new GenericCheckGridWindow(listDetail, "Consulta de Centro Costo", false);
                        genericWindow.ShowDialog();
                        // LoadDataContext runs only when the dialog closes with a true result.
                        if (genericWindow.DialogResult.HasValue && genericWindow.DialogResult.Value)
                            viewModel.LoadDataContext(centroCostoLink.Name.ToString());
                        break;

                    case Hyperlink linkar when linkar.Name == "vendedorelink":
                        genericWindow = new GenericCheckGridWindow(listDetail, "Consulta de Vendedores", false);
                        genericWindow.ShowDialog();
                        if (genericWindow.DialogResult.HasValue && genericWindow.DialogResult.Value)
                            viewModel.LoadDataContext(vendedorelink.Name.ToString());
                        break;

                    case Hyperlink linkac when linkac.Name == "clientelink":
                        genericWindow = new GenericCheckGridWindow(listDetail, "Consulta de Clientes", false);
                        genericWindow.ShowDialog();
                        if (genericWindow.DialogResult.HasValue && genericWindow.DialogResult.Value)
                            viewModel.LoadDataContext(clientelink.Name.ToString());
                        break;
                        #endregion account
                }
                #endregion SelectViewSource
            }
        }
        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            if (sender is TextBox textBox)
            {
                if (textBox == centroCostoTextBox)
                {
                    if (!string.IsNullOrEmpty(centroCostoTextBox.Text))
                    {
                        viewModel.ValidationSearchCode(centroCostoTextBox.Name.ToString(), centroCostoTextBox.Text.Trim());
                    }
                }
                else if (textBox == vendedorTextBox)
                {
                    if (!string.IsNullOrEmpty(vendedorTextBox.Text))
                    {
                        viewModel.ValidationSearchCode(vendedorTextBox.Name.ToString(), vendedorTextBox.Text.Trim());
                    }
                }
                else if (textBox == clienteTextBox)
                {
                    if (!string.IsNullOrEmpty(clienteTextBox.Text))
                    {
                        viewModel.ValidationSearchCode(clienteTextBox.Name.ToString(), clienteTextBox.Text.Trim());
                    }
                }
            }
        }
        private async void facturaDatagrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // A double-click with no selected row does nothing.
            if (facturaDatagrid.SelectedItem != null)
                await OpenForm();
        }
        private async Task OpenForm()
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            InvMovHeadViewModel selectedLiquidacion = facturaDatagrid.SelectedItem as InvMovHeadViewModel;
            TabItem nuevoTab = new TabItem { Header = "Factura" };
            Frame frame = new Frame();
            // The full invoice is fetched by the row's MovSecuencia before the page is built, so
            // the tab is added only after that call completes.
            frame.Navigate(new ViewInvoiceOrderPage(await viewModel.GetFactura(selectedLiquidacion.MovSecuencia)), UriKind.Relative);
            nuevoTab.Content = frame;
            nuevoTab.Tag = new TabProperties { Height = 500, Width = 1100 };

            // Obtener la ventana padre
            Window parentWindow = Window.GetWindow(this);

            // Casting para acceder a MainWindow y SecondaryWindow
            if (parentWindow is MainWindow mainWindow)
            {
                mainWindow.tabControl.DisengageTab(nuevoTab);
            }
            else if (parentWindow is SecondaryWindow secondaryWindow)
            {
                secondaryWindow.tabSecondControl.DisengageTab(nuevoTab);
            }
        }
        private async void addFacturaTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = (InvoiceQueryAndAssignmentWindowViewModel)this.DataContext;
            // AddInvoices takes no argument and works from the view model's state. Blank or
            // whitespace-only text skips it.
            if (!string.IsNullOrWhiteSpace(addFacturaTextBox.Text))
            {
                await viewModel.AddInvoices();
            }
        }
    }
}
