/*
 * Form page for one discount type record, which DiscountTypeViewPage opens in its own tab sized by
 * WindowHeight and WindowWidth. The caller passes the record, whether it is new, and the URI used
 * for the permission check on load. The constructor attaches the standard form behaviour, assigns
 * the record to the view model and then opens it. The Code link lets the user pick another type
 * from a search window and loads that type in place of the current one. The Account link sets the
 * account from the shared account picker.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.DiscountAndType
{
    public partial class DiscountTypeFormPage : Page
    {
        /// <summary>
        /// The list page copies these sizes into the TabProperties of the tab that hosts this form.
        /// </summary>
        public const int WindowHeight = 380;
        public const int WindowWidth = 640;
        private readonly string uri;
        // Acceso tipado al ViewModel del page.
        private DiscountTypeFormPageViewModel ViewModel => (DiscountTypeFormPageViewModel)DataContext;

        public DiscountTypeFormPage(TiposDescuentoViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach<TiposDescuento, TiposDescuentoViewModel>(this, customRibbon, ViewModel, msgbar, "Tipo de descuento");
            // Item is assigned before OpenAsync runs, because OpenAsync receives only the isNew
            // flag.
            ViewModel.Item = tipo;
            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        // Validación de permiso al cargar la página.
        private async void Page_Loaded(object sender, RoutedEventArgs e) =>
            await customRibbon.ValidPermision(uri);

        // Enlace [Código]: consulta del catálogo y reemplazo del código actual.
        private async void CodeLink_Click(object sender, RoutedEventArgs e)
        {
            // These are the columns shown in the search window: code, description and status.
            List<GenericColumn> columns = new()
            {
                new GenericColumn(nameof(TiposDescuentoViewModel.IdTipo), "Código", true),
                new GenericColumn(nameof(TiposDescuentoViewModel.TipoNombre), "Descripción", true),
                new GenericColumn("estado", "Estado", true)
            };
            // The lookup list is awaited first and wrapped in its default collection view. The
            // search window is 800 by 450.
            GenericSearchWindow window = new("Consulta de tipos de descuento", System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);
            // The record is replaced only when the dialog is confirmed and the chosen item is a
            // TiposDescuentoViewModel. It is loaded by its IdTipo.
            if (window.ShowDialog() == true && window.selectedItem is TiposDescuentoViewModel selected)
                await ViewModel.LoadRecordAsync(selected.IdTipo);
        }

        // Enlace [Cuenta PZ]: selector de catálogo de cuentas por enlace (compartido).
        private async void AccountLink_Click(object sender, RoutedEventArgs e)
        {
            string? code = await AccountSearch.PickAsync();
            // A null code means no account was picked, so the current account is kept.
            if (code != null) ViewModel.SetAccount(code);
        }
    }
}
