/*
 * Code-behind for a page that loads and saves a configuration record through its view model. The
 * constructor wires the ribbon, the F5/F11 keys and the view model's Notification event, then
 * starts loading. A successful save shows a message bar alert and a toast, and closes the hosting
 * window unless that window is the MainWindow.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using Notifications.Wpf.Core;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.Configurations;
public partial class ConfigurationsPage : Page
{
    /// <summary>
    /// The view model comes from DataContext, so the XAML must set it during InitializeComponent,
    /// before the constructor subscribes to its event.
    /// </summary>
    private ConfigurationsPageViewModel ViewModel =>
        (ConfigurationsPageViewModel)DataContext;

    public ConfigurationsPage()
    {
        this.InitializeComponent();
        this.ViewModel.Notification += this.Notification;

        // Only save and cancel stay usable, because this page edits a single existing
        // configuration.
        this.customRibbon.btnNew.IsEnabled = false;
        this.customRibbon.btnEdit.IsEnabled = false;
        this.customRibbon.btnDelete.IsEnabled = false;

        this.customRibbon.btnSave.Click += async (_,  e) =>
        {
            await SaveAsync();
        };

        this.customRibbon.btnCancel.Command = this.ViewModel.CancelProcessCommand;

        // Load is async void, so the constructor returns before loading finishes.
        this.Load();
    }

    private async void Load()
    {
        await this.ViewModel.Load();
    }

    private async Task SaveAsync()
    {
        await this.ViewModel.Save();

        if (ViewModel.Result?.Success ?? false)
        {
            var _window = Window.GetWindow(this);

            // The window is closed only when the page sits in a separate dialog window, so the
            // main shell stays open.
            if (_window is not null and not MainWindow)
                _window.Close();
        }
    }

    private void Notification(object? sender, EventArgs e)
    {
        this.msgbar.Clear();

        if (this.ViewModel.Result.Success)
        {
            msgbar.SetSuccessAlert(ViewModel.Result.Message, 3);

            ShowSaveNotification();
        }
        else
            msgbar.SetWarningAlert(ViewModel.Result.Message, 5);
    }

    private async void ShowSaveNotification()
    {
        var notificationManager = new NotificationManager();

        var content = new NotificationContent
        {
            Title = "Configuración",
            Message = "Se ha guardado correctamente el registro",
            Type = NotificationType.Success
        };

        await notificationManager.ShowAsync(content, null, TimeSpan.FromSeconds(5));
    }

    private async void Page_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.F5)
        {
            // Handled is set before awaiting so that other handlers do not act on the same key
            // press.
            e.Handled = true;
            await this.SaveAsync();
        }
        else if (e.Key == Key.F11)
        {
            e.Handled = true;
            await this.ViewModel.CancelProcess();
        }
    }

    private async void AccountLink_Click(object sender, RoutedEventArgs e)
    {
        var code = await JaltaNix.UI.WPF.Utilities.AccountSearch.PickAsync();
        // A null code means nothing was picked, and the current account value is kept.
        if (code is not null)
            ViewModel.ConfiguracionView.CuentaContableVacaciones = code;
    }
}
