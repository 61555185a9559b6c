using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Sis.Province
{
    public partial class ProvidenceFormPage : Page
    {
        public const string Route = "Pages/Sis/Province/ProvidenceViewPage.xaml";
        /// <summary>
        /// Code-behind for the province edit form. The constructor sets up the shared form
        /// behaviour, assigns the item and starts an open that is not awaited. Page_Loaded checks
        /// ribbon permissions using the uri passed in by the list page. The country drop-down loads
        /// its list each time it opens.
        /// </summary>
        public const int WindowHeight = 340;
        public const int WindowWidth = 620;

        /// <summary>
        /// The cast runs on each access and throws if DataContext is of another type.
        /// </summary>
        private ProvinceFormPageViewModel ViewModel => (ProvinceFormPageViewModel)DataContext;
        private readonly string uri;

        public ProvidenceFormPage(SisProvinciumViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Provincia");
            ViewModel.Item = item;
            // Item must be set before this call because OpenAsync starts immediately and is not
            // awaited.
            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        /// <summary>
        /// Loads on every open, so the list is fetched again each time the drop-down is expanded.
        /// </summary>
        private async void Parents_DropDownOpened(object sender, System.EventArgs e)
        {
            await ViewModel.LoadPaisesAsync();
        }
    }
}
