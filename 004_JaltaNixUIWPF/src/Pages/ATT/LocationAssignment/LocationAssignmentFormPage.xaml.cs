/*
 * Edits a location assignment in a page that wires itself to a shared form ribbon and message bar,
 * then opens its view model for a new record as soon as it is built. On load it finds the hosting
 * Frame, checks ribbon permissions against that frame's source, and hides the delete button. Its
 * link opens a blank location form in a separate tab.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Pages.ATT.LocationAttendanceControll;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.ATT.LocationAssignment
{
    public partial class LocationAssignmentFormPage : Page
    {
        /// <summary>
        /// Permission key used when no enclosing Frame is found or the frame has no current source.
        /// </summary>
        private const string FallbackUri = "Pages/ATT/LocationAssignment/LocationAssignmentFormPage.xaml";

        /// <summary>
        /// Casts DataContext on every access, so DataContext must already hold this view model type
        /// when the constructor runs, or the cast throws.
        /// </summary>
        private LocationAssignmentFormPageViewModel ViewModel =>
            (LocationAssignmentFormPageViewModel)DataContext;

        private string uri = "Pages/ATT/LocationAssignment/LocationAssignmentFormPage.xaml";

        public LocationAssignmentFormPage()
        {
            InitializeComponent();
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Asignación de localización");

            Open();
        }

        /// <summary>
        /// The async void call returns at its first await, so the constructor finishes before
        /// OpenAsync completes.
        /// </summary>
        private async void Open() => await ViewModel.OpenAsync(true);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            uri = FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri;
            await customRibbon.ValidPermision(uri);

            // Set after the permission check, so the delete button ends collapsed whatever that
            // check did to it.
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        private Frame? FindFrame()
        {
            // Climbs the visual tree and falls back to the logical tree when an element has no
            // visual parent; returns null if the root is reached without meeting a Frame.
            DependencyObject? parent = this;
            while (parent is not null && parent is not Frame)
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent)
                    ?? LogicalTreeHelper.GetParent(parent);
            return parent as Frame;
        }

        // Recargar las opciones de localización al abrir el combo.
        private async void Opciones_DropDownOpened(object sender, System.EventArgs e) =>
            await ViewModel.LoadOpcionesAsync();

        /// <summary>
        /// Opens an empty location form (fresh view model, isNew true) keyed to the list page route
        /// rather than this page's own route.
        /// </summary>
        private void LocationLink_Click(object sender, RoutedEventArgs e) =>
            RecordActions.OpenTab(this, "Nueva localización",
                new LocationAttendanceControllFormPage(
                    new PoncheLocalizacionViewModel(),
                    true,
                    LocationAttendanceControllFormPage.Route),
                LocationAttendanceControllFormPage.WindowHeight,
                LocationAttendanceControllFormPage.WindowWidth);
    }
}
