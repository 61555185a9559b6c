/*
 * Dialog window for creating or editing one system user and the user's per-module screen
 * permissions. The constructor builds its own view model around the given user and uses isNew to
 * decide whether fields start editable. It routes the ribbon's New, Edit and Cancel buttons to
 * Btn_Click, while Save goes straight to the view model's command. Function keys mirror those
 * buttons. While loaded, the window shows error messages sent to it through the messenger.
 */
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis.User;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.User;

/// <summary>
/// Interaction logic for UserMaintenanceWindow.xaml
/// </summary>
public partial class UserMaintenanceWindow : Window, IDisposable
{
    public UserMaintenanceWindow(SisUsuarioViewModel Usuario, bool isNew)
    {
        InitializeComponent();

        UserMaintenanceWindowViewModel ViewModel = new() { Usuario = Usuario };

        DataContext = ViewModel;
        ViewModel.IsEnabled = isNew;
        // Runs after Usuario and IsEnabled are set, so the command sees the passed-in user.
        ViewModel.ChangeUserTypeCommand.Execute(null);

        ribbonForm.btnNew.Click += Btn_Click;
        ribbonForm.btnSave.Command = ViewModel.RibbonSaveCommand;
        ribbonForm.btnEdit.Click += Btn_Click;
        ribbonForm.btnCancel.Click += Btn_Click;

        // ButtonEnabled gets (true, true) for new users and (false, false) otherwise, the same
        // pairs the New and Cancel paths use; Delete stays disabled in both cases.
        if (ViewModel.IsEnabled)
            ribbonForm.ButtonEnabled(true, true);
        else
            ribbonForm.ButtonEnabled(false, false);

        ribbonForm.btnDelete.IsEnabled = false;
    }

    /// <summary>
    /// Shared handler for the New, Edit and Cancel buttons and the F2, F4 and F5 keys, chosen by
    /// reference comparison of the sender; any other sender does nothing. New swaps in an empty
    /// SisUsuarioViewModel, Edit only unlocks the fields, and Cancel locks them again.
    /// </summary>
    private void Btn_Click(object sender, RoutedEventArgs e)
    {
        UserMaintenanceWindowViewModel ViewModel = (UserMaintenanceWindowViewModel)DataContext;

        if (sender == ribbonForm.btnNew)
        {
            ViewModel.Usuario = new SisUsuarioViewModel();
            ViewModel.IsEnabled = true;
            ribbonForm.ButtonEnabled(true, true);
        }
        else if (sender == ribbonForm.btnCancel)
        {
            ViewModel.IsEnabled = false;
            ribbonForm.ButtonEnabled(false, false);
            ribbonForm.btnDelete.IsEnabled = false;
        }
        else if (sender == ribbonForm.btnEdit)
        {
            ViewModel.IsEnabled = true;
            ribbonForm.ButtonEnabled(true, false);
        }
    }

    public void Dispose()
    {
        // Called from Window_Unloaded, so the message handler registered in Window_Loaded does not
        // outlive the window.
        WeakReferenceMessenger.Default.UnregisterAll(this);
    }

    #region WINDOW

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // CONTROL EVENTS
        WeakReferenceMessenger.Default.Register<UserMaintenanceWindow, DialogWindowStringMessage>(this, (r, m) =>
        {

            // Only messages addressed to "UserMaintenanceWindow" open a modal error box with an OK
            // button; others are ignored.
            if (m.Window.Equals("UserMaintenanceWindow"))
            {
                CustomMessageBox customMessageBox = new(JaltaNix.Utilities.Enums.MessageType.Error, JaltaNix.Utilities.Enums.DialogType.OK, m.Message);
                _ = customMessageBox.ShowDialog();
            }
        });

    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
        Dispose();
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        UserMaintenanceWindowViewModel viewModel = DataContext as UserMaintenanceWindowViewModel;
        PasswordBox passwordBox = (PasswordBox)sender;
        // PasswordBox.Password cannot be data-bound in WPF, so every change passes the full
        // current text to EncryptPassword.
        if (DataContext != null)
        {
            viewModel!.EncryptPassword(passwordBox.Password);
        }
    }

    private void CheckBox_Click(object sender, RoutedEventArgs e)
    {
        UserMaintenanceWindowViewModel viewModel = DataContext as UserMaintenanceWindowViewModel;
        if (sender is CheckBox checkBox)
        {
            // The Tag names the permission to set ("Ver", "Editar", "Borrar" or "Imprimir"). An
            // unchecked or indeterminate box counts as false, and the change applies to the module
            // selected in the view model.
            string action = checkBox.Tag as string;
            bool value = checkBox.IsChecked ?? false;
            ModuloViewModel modulo = viewModel.SelectedModulos;

            VerificarPermiso(action, modulo, value);

        }
    }

    /// <summary>
    /// Sets one flag on every permission entry of every screen in the module; an unrecognised
    /// action changes nothing. Example: "Borrar" with true on a module of 3 screens with 2 entries
    /// each sets Borrar on all 6.
    /// </summary>
    private void VerificarPermiso(string action, ModuloViewModel modulo, bool value)
    {

        foreach (var pantalla in modulo.Pantallas)
        {
            foreach (var permiso in pantalla.PermisosUsuarios)
            {
                switch (action)
                {
                    case "Ver":
                        permiso.Visualizar = value;
                        break;
                    case "Editar":
                        permiso.Editar = value;
                        break;
                    case "Borrar":
                        permiso.Borrar = value;
                        break;
                    case "Imprimir":
                        permiso.Imprimir = value;
                        break;
                }
            }
        }
    }

    #endregion

    private void tabControlModulos_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        UserMaintenanceWindowViewModel viewModel = DataContext as UserMaintenanceWindowViewModel;
        viewModel.SeeBool = false;
        viewModel.EditBool = false;
        viewModel.DeleteBool = false;
        viewModel.PrintBool = false;
    }

    /// <summary>
    /// F2 always starts a new user. F4 unlocks the form only while it is locked. F5 and F7 act only
    /// while editing and when their command can execute. F5 reloads data, then takes the Cancel
    /// path to lock the form again. F7 saves through the same command as the Save button.
    /// </summary>
    private void Page_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        UserMaintenanceWindowViewModel ViewModel = (UserMaintenanceWindowViewModel)DataContext;

        if (e.Key == System.Windows.Input.Key.F2)
            Btn_Click(ribbonForm.btnNew, e);

        else if (e.Key == System.Windows.Input.Key.F4 && !ViewModel.IsEnabled)
        {
            e.Handled = true;
            Btn_Click(ribbonForm.btnEdit, e);
        }

        else if (e.Key == System.Windows.Input.Key.F5 && ViewModel.IsEnabled)
        {
            if (ViewModel.LoadDataCommand.CanExecute(null))
            {
                e.Handled = true;
                ViewModel.LoadDataCommand.Execute(null);
                Btn_Click(ribbonForm.btnCancel, e);
            }
        }

        else if (e.Key == System.Windows.Input.Key.F7 && ViewModel.IsEnabled)
        {
            if (ViewModel.RibbonSaveCommand.CanExecute(null))
            {
                e.Handled = true;
                ViewModel.RibbonSaveCommand.Execute(null);
            }

        }
    }
}
