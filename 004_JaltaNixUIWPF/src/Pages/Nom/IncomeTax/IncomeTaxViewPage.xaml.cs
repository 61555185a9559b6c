/*
 * List page for SaldoFavorIsr records. StandardListPage.Attach binds the ribbon, view model, grid
 * and message bar, and receives OpenForm as the callback that opens a new or existing record.
 * Page_Loaded checks permissions and stores the hosting frame's source as pageUri, which OpenForm
 * hands to each form it creates. OpenForm hosts the form in a new Frame inside a TabItem and adds
 * that tab to the containing window.
 */
using CustomControls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeTax
{
    public partial class IncomeTaxViewPage : Page
    {
        /// <summary>
        /// This value is used until Page_Loaded replaces it, and also when no frame or source comes
        /// back.
        /// </summary>
        private const string FallbackUri = "Pages/Nom/IncomeTax/IncomeTaxViewPage.xaml";

        private IncomeTaxViewPageViewModel ViewModel => (IncomeTaxViewPageViewModel)DataContext;
        private string pageUri = FallbackUri;

        public IncomeTaxViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<SaldoFavorIsr, SaldoFavorIsrViewModel>(
                this,
                customRibbon,
                ViewModel,
                FilterDataGrid,
                msgbar,
                OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // A form opened before this line runs receives FallbackUri.
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }

        private void OpenForm(SaldoFavorIsrViewModel saldo, bool isNew)
        {
            var frame = new Frame();
            frame.Navigate(new IncomeTaxFormPage(saldo, isNew, pageUri), UriKind.Relative);

            // For example, an existing record with IdIsrSaldoFavor 15 gives the title "Saldo a
            // favor ISR 15".
            string title = isNew
                ? "Nuevo saldo a favor ISR"
                : $"Saldo a favor ISR {saldo.IdIsrSaldoFavor}";

            // The Tag carries the form's size constants, with the title as Path.
            var tabItem = new TabItem
            {
                Header = title,
                Content = frame,
                Tag = new TabProperties
                {
                    Height = IncomeTaxFormPage.WindowHeight,
                    Width = IncomeTaxFormPage.WindowWidth,
                    Path = title
                }
            };

            // A MainWindow receives the tab through DisengageTab and a SecondaryWindow through
            // AddTab; in any other host the tab is never added.
            if (Window.GetWindow(this) is MainWindow main)
                main.tabControl.DisengageTab(tabItem, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondary)
                secondary.tabSecondControl.AddTab(tabItem, false);
        }
        private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
        {
            // Only senders bound to a SaldoFavorIsrViewModel row open the employee; anything else
            // is ignored.
            if (sender is FrameworkElement element &&
                element.DataContext is SaldoFavorIsrViewModel row)
            {
                EmployeeActions.OpenEmployee(this, row.EmpCod);
            }
        }
    }
}
