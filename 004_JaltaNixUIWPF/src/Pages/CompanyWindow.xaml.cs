/*
 * Window whose view model starts loading data during construction and raises initMainWindow when
 * accepted. The handler for that event opens MainWindow and closes every other window, this one
 * included. Closing this window any other way shuts down the application, so a flag marks the
 * closes done by that handler.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages
{
    /// <summary>
    /// Interaction logic for CompanyWindow.xaml
    /// </summary>
    public partial class CompanyWindow : Window
    {
        // Para distinguir el cierre manual del subyacente
        private bool _isManualClose = false;
        public CompanyWindow()
        {
            InitializeComponent();
            // After InitializeComponent the DataContext must already be a CompanyWindowViewModel,
            // or this cast throws.
            CompanyWindowViewModel viewModel = (CompanyWindowViewModel)DataContext;
            viewModel.initMainWindow += OpenMainWindow;
            LoadData(viewModel);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// This is async void because the constructor cannot await, so loading continues after
        /// construction returns.
        /// </summary>
        private async void LoadData(CompanyWindowViewModel viewModel)
        {
            await viewModel.LoadData();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CompanyWindowViewModel viewModel = (CompanyWindowViewModel)DataContext;

            if (sender == acceptButton)
                viewModel.btnAccept();

        }

        private void OpenMainWindow(object sender, EventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            mainWindow.Show();
            // The new window becomes the application's main window before the other windows are
            // closed.
            Application.Current.MainWindow = mainWindow;

            // Cerrar todo menos MainWindow
            try
            {
                // ToList takes a snapshot first, so the loop does not enumerate the live
                // collection while windows close. Each Close is bracketed by the flag so
                // Window_Closing skips its Shutdown. Any exception while closing is swallowed.
                foreach (var w in Application.Current.Windows.Cast<Window>().Where(w => w is not MainWindow).ToList())
                {
                    _isManualClose = true;
                    w.Close();
                    _isManualClose = false;
                }
            }
            catch { }
        }

        private void CloseApplicationButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only closes that OpenMainWindow did not start end the application.
            if (!_isManualClose)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
