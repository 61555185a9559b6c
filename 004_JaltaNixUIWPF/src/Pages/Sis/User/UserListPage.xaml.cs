/*
 * Code-behind for a user list page that ties its ribbon buttons and the F1, F2 and F5 keys to
 * commands on the UserListPageViewModel taken from DataContext. The view model's
 * ButtonNotification event keeps the Show button's enabled state in step with its VerBool flag.
 * While the page is loaded, it listens on the default WeakReferenceMessenger for an open-window
 * message and opens a UserMaintenanceWindow for the user that was sent. Unloading calls Dispose,
 * which drops that registration.
 */
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Sis.User;

public partial class UserListPage : Page, IDisposable
{
    public UserListPage()
    {
        InitializeComponent();

        // DataContext is read right after InitializeComponent, so the view model must come from
        // the XAML; the cast throws if it is any other type.
        BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel DC = (BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel)DataContext;
        ribbonView.btnDelete.IsEnabled = false;
        ribbonView.btnNew.Command = DC.RibbonNewCommand;
        ribbonView.btnShow.Command = DC.SelectUsuarioCommand;
        ribbonView.btnRefresh.Command = DC.RibbonRefreshCommand;
        DC.ButtonNotification += ButtonNotification;
        // Called once directly so the Show button starts with the current VerBool value instead of
        // waiting for the first notification.
        ButtonNotification(this, EventArgs.Empty);
    }
    public void Dispose()
    {
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }
    private void ButtonNotification(object sender, EventArgs e)
    {
        BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel DC = (BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel)DataContext;
        ribbonView.btnShow.IsEnabled = DC.VerBool;
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // The lambda captures the view model itself, so IsNew is read when a message arrives, not
        // at registration.
        BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel viewModel = (BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel)DataContext;
        // Registrar el mensaje para escuchar desde la ventana
        WeakReferenceMessenger.Default.Register<OpenWindowMessage<BusinessLogic.ViewModels.Models.SIS.SisUsuarioViewModel>>(this, (r, m) =>
        {
            // Messages of this type with any other WindowMessage text are ignored.
            if (m.WindowMessage == "OpenUserMaintenanceWindow")
            {
                UserMaintenanceWindow userMaintenanceWindow = new(m.Data, viewModel.IsNew);
                userMaintenanceWindow.Show();
            }
        });
    }


    private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
    {
    }

    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
        // Unregistering here means each later Loaded event registers the page again without an
        // earlier registration still in place.
        Dispose();
    }

    private void Page_KeyDown(object sender, KeyEventArgs e)
    {
        // F1, F2 and F5 are marked handled even when their command cannot run, so those keys go no
        // further; any other key is left unhandled.
        e.Handled = e.Key is Key.F1 or Key.F2 or Key.F5;
        BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel DC = (BusinessLogic.ViewModels.Pages.Sis.UserListPageViewModel)DataContext;
        if (e.OriginalSource is UIElement element)
        {
            // Verifica la combinación de teclas 
            if (e.Key == Key.F1)
            {
                if (DC.SelectUsuarioCommand.CanExecute(null))
                {
                    e.Handled = true; // Marca el evento como manejado
                    DC.SelectUsuarioCommand.Execute(null);
                }
            }
            else if (e.Key == Key.F2)
            {
                if (DC.RibbonNewCommand.CanExecute(null))
                {
                    e.Handled = true; // Marca el evento como manejado
                    DC.RibbonNewCommand.Execute(null);
                }
            }
            else if (e.Key == Key.F5)
            {
                if (DC.RibbonRefreshCommand.CanExecute(null))
                {
                    e.Handled = true; // Marca el evento como manejado
                    DC.RibbonRefreshCommand.Execute(null);
                }
            }
        }
    }
}
