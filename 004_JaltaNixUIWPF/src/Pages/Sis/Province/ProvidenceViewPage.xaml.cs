/*
 * Code-behind for the province list page. StandardListPage wires the grid, filter, ribbon and
 * message bar and calls OpenForm for new or selected records. Page_Loaded stores the hosting
 * frame's source URI. OpenForm passes that URI to each form so the form checks permissions against
 * this page.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Sis.Province
{
    public partial class ProvidenceViewPage : Page
    {
        private ProvinceViewPageViewModel ViewModel => (ProvinceViewPageViewModel)DataContext;
        /// <summary>
        /// Kept until Page_Loaded finishes; a form opened earlier receives this default.
        /// </summary>
        private string pageUri = "Pages/Sis/Province/ProvidenceViewPage.xaml";

        public ProvidenceViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame? frame = await customRibbon.ValidPermision(this);
            // A missing frame or Source falls back to the same default literal.
            pageUri = frame?.Source?.OriginalString ?? "Pages/Sis/Province/ProvidenceViewPage.xaml";
        }

        private void OpenForm(SisProvinciumViewModel item, bool isNew)
        {
            // Existing records show ProvNombre in the tab title, for example "Provincia Norte".
            string title = isNew ? "Nueva provincia" : $"Provincia {item.ProvNombre}";
            RecordActions.OpenTab(this, title, new ProvidenceFormPage(item, isNew, pageUri), ProvidenceFormPage.WindowHeight, ProvidenceFormPage.WindowWidth);
        }
    }
}
