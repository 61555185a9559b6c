/*
 * Form page for creating or editing a payroll type: StandardFormPage.Attach wires the ribbon, view
 * model and message bar, then the record is assigned and the view model opens in new or edit mode.
 * On load, the ribbon checks permissions for the stored uri. The code link opens a search window
 * and loads the chosen record.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.PayrollType
{
    /// <summary>
    /// Interaction logic for PayrollTypeFormPage.xaml
    /// </summary>
    public partial class PayrollTypeFormPage : Page
    {
        public const int WindowHeight = 760;
        public const int WindowWidth = 720;
        private readonly string uri;
        private PayrollTypeFormPageViewModel ViewModel => (PayrollTypeFormPageViewModel)DataContext;

        public PayrollTypeFormPage(TiposNominaViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Tipo de nómina");
            // Tipo is set before Open so that OpenAsync sees it. Open is async void, so the
            // constructor doesn't wait for it to finish.
            ViewModel.Tipo = tipo;
            Open(isNew);
        }

        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private async void CodeLink_Click(object sender, RoutedEventArgs e)
        {
            // Four lookup columns, each given a property name, a caption and a flag.
            var columns = new List<GenericColumn>(4)
            {
                new("Id", "Núm.", true),
                new("TipoCodigo", "Identificador", true),
                new("TipoDescripcion", "Descripción", true),
                new("FrecuenciaTexto", "Frecuencia", true),
            };

            var window = new GenericSearchWindow(
                title: "Consulta de tipos de nómina",
                collectionView: System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()),
                columns: columns,
                windowWidth: 800, windowHeight: 450);

            // A record loads by Id only when the dialog returns true and the selection is a
            // TiposNominaViewModel. Cancelling leaves the form as it was.
            if (window.ShowDialog() == true && window.selectedItem is TiposNominaViewModel selected)
                await ViewModel.LoadRecordAsync(selected.Id);
        }
    }
}
