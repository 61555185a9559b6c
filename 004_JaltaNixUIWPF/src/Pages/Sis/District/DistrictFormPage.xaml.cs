/*
 * Code-behind for a form that edits one SisSectorViewModel. The constructor attaches the shared
 * form behaviour, hands the item to the view model and starts opening it. Page_Loaded checks
 * ribbon permissions against the uri passed in by the caller. The parents drop-down fetches its
 * choices each time it opens.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Sis.District
{
    public partial class DistrictFormPage : Page
    {
        public const string Route = "Pages/Sis/District/DistrictViewPage.xaml";
        public const int WindowHeight = 340;
        public const int WindowWidth = 620;

        /// <summary>
        /// Read from DataContext on every access: the cast throws if DataContext holds another
        /// type, and a null DataContext yields null.
        /// </summary>
        private DistrictFormPageViewModel ViewModel => (DistrictFormPageViewModel)DataContext;
        private readonly string uri;

        public DistrictFormPage(SisSectorViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Sector");
            ViewModel.Item = item;
            // Open is async void, so the constructor returns before OpenAsync finishes; Item is
            // assigned first so the open works on this item.
            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private async void Parents_DropDownOpened(object sender, System.EventArgs e)
        {
            await ViewModel.LoadCiudadesAsync();
        }
    }
}
