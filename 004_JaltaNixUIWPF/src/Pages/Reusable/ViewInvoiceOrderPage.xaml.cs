/*
 * Shows the invoice header passed in by setting it on the page's view model. The query control
 * creates this page when a grid row is double-clicked.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Reusable
{
    /// <summary>
    /// Interaction logic for ViewInvoiceOrderPage.xaml
    /// </summary>
    public partial class ViewInvoiceOrderPage: Page
    {
        public ViewInvoiceOrderPage(InvMovHeadViewModel invMovHead)
        {
            InitializeComponent();
            // The view model exists only after InitializeComponent.
            var viewModel = (ViewInvoiceOrderPageViewModel)this.DataContext;
            viewModel.InvMovHeadView = invMovHead;
        }
    }
}
