/*
 * Code-behind for a page of outstanding receivable invoices, wired to the shared form behaviour
 * through StandardFormPage.Attach. It opens its view model when constructed and checks ribbon
 * permissions once loaded, keyed by the hosting Frame's source URI. The employee can be set by
 * typing a code or by choosing one in a consultation dialog.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Windows.RRHH;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Pages.Nom.OutstandingInvoicesAccountsReceivable
{
    /// <summary>
    /// Vista de detalle de las facturas pendientes de cobro. Está montada en una pestaña
    /// individual (por Frame) y abre un registro al cargarse.
    /// </summary>
    public partial class OutstandingInvoicesAccountsReceivableViewPage : Page
    {
        /// <summary>
        /// Permission key used when no hosting Frame or source URI can be resolved.
        /// </summary>
        private const string FallbackUri = "Pages/Nom/OutstandingInvoicesAccountsReceivable/OutstandingInvoicesAccountsReceivableViewPage.xaml";

        private OutstandingInvoicesAccountsReceivableViewPageViewModel ViewModel => (OutstandingInvoicesAccountsReceivableViewPageViewModel)DataContext;

        public OutstandingInvoicesAccountsReceivableViewPage()
        {
            InitializeComponent();
            Utilities.StandardFormPage.Attach<Data.Models.FacturasNomina, CxcFacturaViewModel>(
                this, customRibbon, ViewModel, msgbar, "Facturas pendientes");
            // Open is async void, so the constructor returns without waiting for OpenAsync to
            // finish.
            Open();
        }

        private async void Open() => await ViewModel.OpenAsync(true);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // FindFrame returns null if no Frame encloses the page, and then FallbackUri is used.
            await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri);
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        // Se resuelve el Frame que aloja esta página.
        private Frame FindFrame()
        {
            DependencyObject parent = this;
            // Tries the visual parent first and the logical parent when that is null; reaching the
            // root ends the loop with null.
            while (parent is not null && parent is not Frame)
                parent = VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent);

            return parent as Frame;
        }

        /// <summary>
        /// The typed text is passed unchanged, even when empty.
        /// </summary>
        private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
            => await ViewModel.SetEmployeeAsync(((TextBox)sender).Text);

        // Buscador de empleado: el código elegido se pasa al ViewModel.
        private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
        {
            string code = default;
            EmployeeConsultationWindow window = new EmployeeConsultationWindow();
            // Only a confirmed dialog with a non-null EmpCod yields a code; cancelling leaves the
            // employee as it was.
            if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is { } selected)
                code = selected;

            if (code is not null)
                await ViewModel.SetEmployeeAsync(code);
        }
    }
}
