/*
 * Code-behind for a change-password form. The three PasswordBox values are copied into the view
 * model as the user types. A view-model event clears the boxes again, because the view model has
 * no binding to them. Permissions are checked against the hosting frame's current URI, and the New
 * and Delete ribbon buttons are hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Sis.Password
{
    public partial class PasswordFormPage : Page
    {
        private const string FallbackUri = "Pages/Sis/Password/PasswordFormPage.xaml";


        private PasswordFormPageViewModel ViewModel => (PasswordFormPageViewModel)DataContext;

        public PasswordFormPage()
        {
            InitializeComponent();
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Contraseña");
            // This handler lets the view model reset the password fields it cannot reach through
            // bindings.
            ViewModel.PasswordsCleared += (_, _) =>
            {
                actualBox.Clear();
                nuevaBox.Clear();
                confirmacionBox.Clear();
            };
            // Always opened as a new entry, since there is no existing record to load.
            Open();
        }

        private async void Open() => await ViewModel.OpenAsync(true);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // If no enclosing frame is found or it has no CurrentSource, the fixed fallback URI is
            // used for the permission check.
            await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri);
            // Hidden after the permission check completes, so these two buttons end up collapsed
            // once loading has run.
            customRibbon.btnNew.Visibility = Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
            actualBox.Focus();
        }

        /// <summary>La página vive incrustada en un <see cref="Frame"/> (pestaña o ventana ligera).</summary>
        private Frame? FindFrame()
        {
            DependencyObject? obj = this;
            // Climbs the visual tree and uses the logical parent only where there is no visual
            // parent; it returns null after reaching a root without finding a Frame.
            while (obj != null && obj is not Frame)
                obj = VisualTreeHelper.GetParent(obj) ?? LogicalTreeHelper.GetParent(obj);
            return obj as Frame;
        }

        /// <summary>PasswordBox no soporta enlace directo: se copia al ViewModel al escribir.</summary>
        private void Actual_PasswordChanged(object sender, RoutedEventArgs e) => ViewModel.Actual = actualBox.Password;
        private void Nueva_PasswordChanged(object sender, RoutedEventArgs e) => ViewModel.Nueva = nuevaBox.Password;
        private void Confirmacion_PasswordChanged(object sender, RoutedEventArgs e) => ViewModel.Confirmacion = confirmacionBox.Password;
    }
}
