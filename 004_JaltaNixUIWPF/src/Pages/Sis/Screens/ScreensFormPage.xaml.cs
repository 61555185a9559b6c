/*
 * Edit form for one PantallaViewModel record, opened by the screens list page. The constructor
 * attaches the shared form behaviour through StandardFormPage, gives the view model its item and
 * starts the open. Ribbon permissions are checked against the caller's uri once the page loads,
 * and module and submodule lists are fetched only when their drop-downs open.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.Screens
{
    /// <summary>
    /// Interaction logic for ScreensFormPage.xaml
    /// </summary>
    public partial class ScreensFormPage : Page
    {
        public const string Route = "Pages/Sis/Screens/ScreensViewPage.xaml";
        public const int WindowHeight = 540;
        public const int WindowWidth = 720;
        private readonly string uri;

        /// <summary>
        /// DataContext must hold a ScreensFormPageViewModel once InitializeComponent returns, or
        /// the constructor's Attach and Item calls fail.
        /// </summary>
        private ScreensFormPageViewModel ViewModel => (ScreensFormPageViewModel)DataContext;

        public ScreensFormPage(PantallaViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Pantalla");
            ViewModel.Item = item;
            Open(isNew);
        }
        /// <summary>
        /// The constructor does not await this async void call, so the page can appear before
        /// OpenAsync finishes.
        /// </summary>
        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private async void Modulos_DropDownOpened(object sender, System.EventArgs e)
        {
            await ViewModel.LoadModulosAsync();
        }

        private async void SubModulos_DropDownOpened(object sender, System.EventArgs e)
        {
            await ViewModel.LoadSubModulosAsync();
        }
    }
}
