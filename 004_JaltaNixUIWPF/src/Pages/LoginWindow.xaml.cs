/*
 * Runs the login window. When it loads, it subscribes to the view model's login events, reads the
 * stored connections from an XML file and fills the connection combo box, then queries the
 * database once in the background. Choosing a connection copies it into SharedData and saves its
 * name to a launcher.json file under the user's AppData folder. A successful login opens a company
 * window, a failed one returns focus to the password box, and Escape or the close button ends the
 * application.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Dps;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml.Serialization;

namespace JaltaNix.UI.WPF.Pages;

public partial class LoginWindow : Window
{
    public LoginWindow()
    {
        InitializeComponent();
        // This is subscribed here, before Loaded fills the combo, so the automatic first selection
        // in FillConnectionsCombo is also copied and saved.
        connectionComboBox.SelectionChanged += connectionComboBox_SelectionChanged;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        // DataContext must already be a LoginViewModel; the handlers below cast it the same way
        // and use it without checking.
        LoginViewModel DC = DataContext as LoginViewModel;
        DC.SuccessfulLogin += OnSuccessfulLogin;
        DC.FailLogin += OnFailLogin;
        DC.IsAccessDenied = false;
        DC.ShowProgressBar = false;
        userTextBox.Focus();
        FillConnectionsCombo();
        // This is read after FillConnectionsCombo, so it stays false if the settings dialog was
        // declined and no connection exists.
        DC.HasConnections = connectionComboBox.Items.Count > 0;
        // Enter is not awaited, so the window stays responsive while the query runs.
        Enter();
    }

    /// <summary>
    /// Verifica base de datos conexion
    /// </summary>
    public async void Enter()
    {
        await Task.Run(PerformInit);
    }

    /// <summary>
    /// Inicializar
    /// </summary>
    private async Task PerformInit()
    {
        try
        {
            // Builds a context and sends one query so the database connection is opened before the
            // user logs in. Any exception is discarded, so an unreachable server does not stop the
            // window from loading.
            await new Data.Data.JaltanixContext().SisUsuarios.FirstOrDefaultAsync();
        }
        catch { }
    }

    /// <summary>
    /// Si es exitoso
    /// </summary>
    private void OnSuccessfulLogin(object sender, EventArgs e)
    {
        // The login window is not closed here and stays open behind the company window.
        CompanyWindow CW = new();
        CW.Show();
    }

    /// <summary>
    /// Al hacer click y arrastrar
    /// </summary>
    private void Window_MouseDown(object sender, MouseButtonEventArgs e)
    {
        if (e.ChangedButton == MouseButton.Left)
            DragMove();
    }


    /// <summary>
    /// Cerrar 
    /// </summary>
    private async void Handle_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            CloseApp();
        }
        else if (e.Key == Key.Enter)
        {
            IInputElement focusedControl = FocusManager.GetFocusedElement(this);
            if (focusedControl == userTextBox)
            {
                passTextBox.Focus();
            }
            else if (focusedControl == passTextBox)
            {
                // Enter in the password box only logs in when the login button is enabled,
                // matching the button's own rule.
                if (!loginBtn.IsEnabled)
                    return;
                // Executes login
                LoginViewModel DC = DataContext as LoginViewModel;
                await DC.Login();
            }
        }
    }

    /// <summary>
    /// Si el usuario cambia
    /// </summary>
    private void userTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        LoginViewModel DC = DataContext as LoginViewModel;
        DC.IsAccessDenied = false;
    }

    /// <summary>
    /// Si la contraseña cambia
    /// </summary>
    private void passTextBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        LoginViewModel DC = DataContext as LoginViewModel;
        PasswordBox Password = (PasswordBox)sender;
        if (DataContext != null)
        {
            DC.Password = Password.Password;
        }
        DC.IsAccessDenied = false;
    }

    private void Handle_Click(object sender, RoutedEventArgs e)
    {
        CloseApp();
    }

    /// <summary>
    /// Cerrar la aplicación
    /// </summary>
    private void CloseApp()
    {
        // Shutdown ends the whole application, not just this window.
        Application.Current.Shutdown();
    }


    private void OpenMainWindow()
    {
        MainWindow AC = new();
        Application.Current.MainWindow = AC;
        AC.Show();
        Close();
    }

    /// <summary>
    /// Abre el enlace web en el sitio de soporte
    /// </summary>
    private void OpenCompanyUrl()
    {
        string hyp = cyvinixHyperlink.NavigateUri.ToString();
        ProcessStartInfo start = new(hyp);
        Process.Start(start);
    }
    private void btnSettings_Click(object sender, RoutedEventArgs e) => ShowSettings();

    private void ShowSettings()
    {
        AuthorizationWindow authorizationWindow = new() { securePassword = $"Cyvinix{DateTime.Now:yyyyMMdd}**" };
        authorizationWindow.ShowDialog();
        // DialogResult is null if the dialog was closed without a result, so only an explicit true
        // opens the settings.
        if (authorizationWindow.DialogResult.HasValue && authorizationWindow.DialogResult.Value)
        {
            ConnectionSettingsWindow connectionSettingsWindow = new();
            connectionSettingsWindow.ShowDialog();
            // The combo is reloaded so that connections added in the settings window appear.
            FillConnectionsCombo();
        }
    }

    private void FillConnectionsCombo()
    {
        // Convertir a XML (usando System.Xml)
        XmlSerializer serializer = new(typeof(List<Connection>));
        List<Connection> connections = [];

        // Cargar desde archivo XML
        using (StreamReader reader = new("App.config"))
        {
            // XmlSerializer throws an exception if the file is missing or is not a serialized
            // List<Connection>.
            connections = (List<Connection>)serializer.Deserialize(reader);
        }

        foreach (Connection connection in connections)
        {
            // Only entries with all four fields filled are decrypted; an entry with any blank
            // field keeps its stored text.
            if (!string.IsNullOrWhiteSpace(connection.Host) && !string.IsNullOrWhiteSpace(connection.Database) && !string.IsNullOrWhiteSpace(connection.Username) && !string.IsNullOrWhiteSpace(connection.Password))
            {
                connection.Host = EncryptionHelper.Decrypt(connection.Host);
                connection.Database = EncryptionHelper.Decrypt(connection.Database);
                connection.Username = EncryptionHelper.Decrypt(connection.Username);
                connection.Password = EncryptionHelper.Decrypt(connection.Password);
            }
        }

        // The old list is cleared before the filtered, ordered query is bound.
        connectionComboBox.ItemsSource = null;
        // Example: active entries with Order 2 and 1 plus one inactive entry give two items, with
        // the Order 1 entry listed first.
        connectionComboBox.ItemsSource = connections.Where(x => x.Active).OrderBy(x => x.Order);
        // With no active connection, the settings window opens, and it calls this method again
        // after it closes. This repeats until a connection exists or authorization is declined.
        if (connectionComboBox.Items.Count == 0) ShowSettings();
        else
        {
            // Setting SelectedIndex raises SelectionChanged, which stores and saves the first
            // connection.
            connectionComboBox.SelectedIndex = 0;
            // With exactly one connection, the label and combo box are hidden because there is
            // nothing to choose.
            connectionLabel.Visibility = connectionComboBox.Items.Count == 1 ? Visibility.Collapsed : Visibility.Visible;
            connectionComboBox.Visibility = connectionComboBox.Items.Count == 1 ? Visibility.Collapsed : Visibility.Visible;
        }

    }

    private void connectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        Connection connection = (Connection)connectionComboBox.SelectedItem;
        if (connection != null)
        {
            // A separate copy goes to SharedData, so changes made there do not touch the object
            // bound to the combo box.
            Connection newConnection = new()
            {
                Name = connection.Name,
                Host = connection.Host,
                Port = connection.Port,
                Database = connection.Database,
                Username = connection.Username,
                Password = connection.Password,
                Order = connection.Order,
                Active = connection.Active,
            };
            SharedData.Connection = newConnection;
            SaveSelectedConnectionName(newConnection.Name);
        }
    }

    private void OnFailLogin(object sender, EventArgs e)
    {
        passTextBox.Focus();
    }

    private void cyvinixHyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
    {
        // UseShellExecute lets the operating system open the address with its default handler;
        // Handled stops WPF from trying to navigate as well.
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        e.Handled = true;
    }

    private static void SaveSelectedConnectionName(string connectionName)
    {
        try
        {
            // Carpeta %AppData%\CYVINIXSystems\JaltaNix
            string configDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "CyneVia", "JaltaNix");

            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(configDir);

            string launcherPath = Path.Combine(configDir, "launcher.json");
            var settings = new
            {
                SelectedConnection = connectionName
            };

            string json = JsonSerializer.Serialize(settings, new JsonSerializerOptions { WriteIndented = true });
            // The file is overwritten on each selection with {"SelectedConnection": name}; any I/O
            // error is ignored.
            File.WriteAllText(launcherPath, json);
        }
        catch
        {
        }
    }
}
