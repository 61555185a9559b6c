/*
 * Password prompt window that either accepts or rejects a typed password. The exit button or
 * Escape closes it. The authorize button, or Enter pressed in the password box, runs the check,
 * which either sets a true dialog result or shows the failure label.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using MahApps.Metro.IconPacks;

namespace JaltaNix.UI.WPF.Pages
{
    /// <summary>
    /// Interaction logic for AuthorizationWindow.xaml
    /// </summary>
    public partial class AuthorizationWindow : Window
    {
        /// <summary>
        /// This is the expected password, compared against the typed value after trimming. It is
        /// internal, so code in the same assembly can assign it.
        /// </summary>
        internal string securePassword = "";
        public AuthorizationWindow()
        {
            InitializeComponent();
            HideFailed();
            // Focus starts in the password box, so Enter reaches the check without a click.
            passPasswordBox.Focus();
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (sender == btnExit)
                Close();
            else if (sender == btnAuth) 
                Autorizacion(); 
        }

        private void Handle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
            else if (e.Key == Key.Enter)
            {
                // Enter only authorizes while the password box has focus; elsewhere the key is
                // left unhandled.
                object element = FocusManager.GetFocusedElement(this);
                if (element == passPasswordBox)
                {
                    e.Handled = true;
                    Autorizacion();
                }
            }
        }

        private void Autorizacion()
        {
            // Blank or whitespace-only input fails without comparing. Otherwise " abc " is trimmed
            // to "abc" and must equal securePassword exactly, including case. Setting DialogResult
            // to true closes a window shown with ShowDialog.
            if (!string.IsNullOrWhiteSpace(passPasswordBox.Password))
            {
                if(passPasswordBox.Password.Trim().Equals(securePassword))
                    DialogResult = true;
                else
                     ShowFailed();
            }
            else
                ShowFailed();
        }

        private void ShowFailed()
        {
            failedLabel.Visibility = Visibility.Visible;
        }

        private void HideFailed()
        {
            failedLabel.Visibility = Visibility.Collapsed;
        }
    }
}
