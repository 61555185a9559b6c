/*
 * Lists attendance locations through the shared list page helper, which calls OpenForm for new or
 * existing records. Each form opens in its own tab and receives the permission route held in
 * pageUri. pageUri starts as the form's Route constant and is replaced on load by the source of
 * the frame returned from the permission check.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.ATT.LocationAttendanceControll
{
    /// <summary>
    /// Lógica de interacción para LocationAttendanceControllViewPage.xaml
    /// </summary>
    public partial class LocationAttendanceControllViewPage : Page
    {
        private LocationAttendanceControllViewPageViewModel ViewModel =>
            (LocationAttendanceControllViewPageViewModel)DataContext;

        /// <summary>
        /// Read by OpenForm; stays at Route if a form opens before Page_Loaded completes.
        /// </summary>
        private string pageUri = LocationAttendanceControllFormPage.Route;

        public LocationAttendanceControllViewPage()
        {
            InitializeComponent();

            // OpenForm is the callback the list helper uses for both new and existing rows.
            StandardListPage.Attach<PoncheLocalizacion, PoncheLocalizacionViewModel>(this, customRibbon, ViewModel, this.FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // Falls back to Route when the permission check returns no frame or the frame has no
            // Source.
            pageUri = frame?.Source?.OriginalString ?? LocationAttendanceControllFormPage.Route;
        }

        private void OpenForm(PoncheLocalizacionViewModel localizacion, bool isNew)
        {
            // For a location named Norte the header is "Localización Norte"; new records get a
            // fixed header.
            string header = isNew ? "Nueva localización" : $"Localización {localizacion.LocationName}";

            RecordActions.OpenTab(this, header,
                new LocationAttendanceControllFormPage(localizacion, isNew, pageUri),
                LocationAttendanceControllFormPage.WindowHeight,
                LocationAttendanceControllFormPage.WindowWidth);
        }
    }
}
