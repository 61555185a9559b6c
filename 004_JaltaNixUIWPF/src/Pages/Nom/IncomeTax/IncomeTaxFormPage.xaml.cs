/*
 * Code-behind for the SaldoFavorIsr form page. The constructor wires the ribbon, view model and
 * message bar through StandardFormPage.Attach, assigns the passed record and starts OpenAsync.
 * Employee codes typed into the text box and codes picked in the employee consultation window both
 * go through SetEmployeeAsync. The ID link shows a lookup grid and loads the chosen record by its
 * id, and Page_Loaded checks permissions against the uri that the list page supplied.
 */
using CustomControls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeTax
{
    public partial class IncomeTaxFormPage : Page
    {
        /// <summary>
        /// The list page reads these to size the tab that hosts this form.
        /// </summary>
        public const int WindowHeight = 440;
        public const int WindowWidth = 1020;
        private readonly string uri;

        /// <summary>
        /// The DataContext is cast on every access, so the XAML must set it to an
        /// IncomeTaxFormPageViewModel before the constructor runs Attach.
        /// </summary>
        private IncomeTaxFormPageViewModel ViewModel => (IncomeTaxFormPageViewModel)DataContext;

        public IncomeTaxFormPage(SaldoFavorIsrViewModel saldo, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            // This runs before Saldo is assigned and before OpenAsync starts.
            StandardFormPage.Attach<SaldoFavorIsr, SaldoFavorIsrViewModel>(
                this, customRibbon, ViewModel, msgbar, "Saldo a favor ISR");

            ViewModel.Saldo = saldo;
            // Open is async void, so the constructor returns before loading finishes, and an
            // exception from OpenAsync does not reach the caller.
            Open(isNew);
        }

        private async void Open(bool isNew) =>
            await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The uri is the list page's path, so permissions are validated against that path
            // rather than this form's.
            await customRibbon.ValidPermision(uri);
        }

        private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
        {
            // If the sender is not a TextBox, null is passed to SetEmployeeAsync.
            await ViewModel.SetEmployeeAsync(
                (sender as TextBox)?.Text);
        }

        private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
        {
            var window = new Windows.RRHH.EmployeeConsultationWindow();

            // The employee is set only if the dialog returns true and the selected employee has a
            // non-null EmpCod.
            if (window.ShowDialog() == true &&
                window.SelectedEmployee?.EmpCod is string code)
            {
                await ViewModel.SetEmployeeAsync(code);
            }
        }

        private async void IdLink_Click(object sender, RoutedEventArgs e)
        {
            // Each first argument names a property of the lookup rows.
            var columns = new List<GenericColumn>(5)
        {
            new("IdIsrSaldoFavor", "ID", true),
            new("EmpCod", "Código", true),
            new("EmpNom", "Empleado", true),
            new("Ano", "Año", true),
            new("MontoIsrFavor", "Monto", true)
        };

            var window = new GenericSearchWindow(
                "Consulta de saldos a favor de ISR",
                System.Windows.Data.CollectionViewSource.GetDefaultView(
                    await ViewModel.GetLookupAsync()),
                columns,
                800,
                450);

            // A selected row that is not an IncomeTaxLookup is ignored.
            if (window.ShowDialog() == true &&
                window.selectedItem is IncomeTaxLookup s)
            {
                await ViewModel.LoadRecordAsync(s.IdIsrSaldoFavor);
            }
        }
    }
}
