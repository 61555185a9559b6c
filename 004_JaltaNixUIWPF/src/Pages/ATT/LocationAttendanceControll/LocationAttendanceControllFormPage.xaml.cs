/*
 * Edits a single attendance location record shown in a tab sized by WindowHeight and WindowWidth.
 * The caller supplies the record, whether it is new, and the route used for the ribbon permission
 * check on load. The constructor attaches the ribbon and message bar, hands the record to the view
 * model and starts opening it. Image buttons either load a chosen file's bytes into the view model
 * or clear the image with null.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.ATT.LocationAttendanceControll
{
    /// <summary>
    /// Lógica de interacción para LocationAttendanceControllFormPage.xaml
    /// </summary>
    public partial class LocationAttendanceControllFormPage : Page
    {
        /// <summary>
        /// Points at the list page, not this form, so forms opened from elsewhere check permissions
        /// against the list page.
        /// </summary>
        public const string Route = "Pages/ATT/LocationAttendanceControll/LocationAttendanceControllViewPage.xaml";
        public const int WindowHeight = 400;
        public const int WindowWidth = 760;

        /// <summary>
        /// Set once from the constructor and read only in Page_Loaded for the permission check.
        /// </summary>
        private readonly string uri;

        private LocationAttendanceControllFormpageViewModel ViewModel =>
        (LocationAttendanceControllFormpageViewModel)DataContext;

        public LocationAttendanceControllFormPage(PoncheLocalizacionViewModel localizacion, bool isNew, string uri)
        {
            InitializeComponent();

            this.uri = uri;

            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Localización");

            // Assigned before Open so OpenAsync works on the caller's record.
            ViewModel.PoncheLocalizacionView = localizacion;

            Open(isNew);
        }

        /// <summary>
        /// Async void: the constructor does not wait for OpenAsync to finish.
        /// </summary>
        private async void Open(bool isNew) =>  await ViewModel.OpenAsync(isNew);
        
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private void LoadImage_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Imágenes (*.png;*.jpg;*.jpeg;*.bmp)|*.png;*.jpg;*.jpeg;*.bmp|Todos los archivos (*.*)|*.*",
                Multiselect = false
            };

            // ShowDialog returns a nullable bool; both false (cancelled) and null leave the image
            // untouched.
            if (dialog.ShowDialog() != true)
                return;

            // IOException and access-denied errors are caught; an unreadable or locked file shows a warning for 5
            // seconds and leaves the current image as it was.
            try
            {
                // The whole file is read into memory before the view model sees it, so a failed
                // read never reaches SetImage.
                var bytes = File.ReadAllBytes(dialog.FileName);
                ViewModel.SetImage(bytes);
            }
            catch (System.Exception ex) when (ex is IOException || ex is System.UnauthorizedAccessException)
            {
                msgbar.Clear();
                msgbar.SetWarningAlert("No se pudo leer la imagen: " + ex.Message, 5);
            }
        }

        private void DeleteImage_Click(object sender, RoutedEventArgs e)
        {
            // Passing null clears the current image.
            ViewModel.SetImage(null);
        }
    }
}
