/*
 * List page for screen records. StandardListPage wires the ribbon, filter grid and message bar,
 * and calls OpenForm to create or edit a record in a new tab. On load, permission validation
 * returns a frame whose source uri is passed to every form opened afterwards.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.Screens
{
    /// <summary>
    /// Interaction logic for ScreensViewPage.xaml
    /// </summary>
    public partial class ScreensViewPage : Page
    {
        private ScreensViewPageViewModel ViewModel => (ScreensViewPageViewModel)DataContext;

        private string pageUri = ScreensFormPage.Route;

        public ScreensViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame frame = await customRibbon.ValidPermision(this);
            // With no frame or source, the uri falls back to ScreensFormPage.Route, which is also
            // the value before Page_Loaded runs.
            pageUri = frame?.Source?.OriginalString ?? ScreensFormPage.Route;
        }

        private void OpenForm(PantallaViewModel item, bool isNew)
        {
            // For a new record the item's Nombre is never read, so only existing records need a
            // name.
            string title = isNew ? "Nueva pantalla" : "Pantalla " + item.Nombre;
            RecordActions.OpenTab(this, title, new ScreensFormPage(item, isNew, pageUri), ScreensFormPage.WindowHeight, ScreensFormPage.WindowWidth);
        }
    }
}
