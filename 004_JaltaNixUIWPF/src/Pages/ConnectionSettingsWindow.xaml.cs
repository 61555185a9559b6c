/*
 * Lets the user edit a grid of database connection entries and stores them as XML in App.config,
 * with host, database, username and password encrypted through EncryptionHelper. Loading reads the
 * file, decrypts complete entries and binds the list to the grid. Saving encrypts the grid's own
 * Connection objects in place before writing, so each save is followed by a load to show plain
 * values again. Deleting removes the selected row and then runs the same save-and-load pair.
 */
using JaltaNix.Utilities;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace JaltaNix.UI.WPF.Pages;
public partial class ConnectionSettingsWindow : Window
{
    public ConnectionSettingsWindow()
    {
        InitializeComponent();

        // The grid is filled as soon as the window is built, so App.config must already exist and
        // hold a serialized connection list.
        LoadConnections();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        if (sender == btnSave)
        {
            SaveConnections();
            LoadConnections();
        }
        else if (sender == btnDelete) DeleteConnection();
    }

    public void SaveConnections()
    {
        try
        {
            // Convertir a XML (usando System.Xml)
            XmlSerializer serializer = new(typeof(List<Connection>));
            List<Connection> connectionsConfig = connectionsDataGrid.ItemsSource as List<Connection>;
            foreach (var connection in connectionsConfig)
            {
                // These assignments overwrite the fields of the objects bound to the grid, so the
                // rows stay encrypted until LoadConnections runs again.
                connection.Host = EncryptionHelper.Encrypt(connection.Host);
                connection.Database = EncryptionHelper.Encrypt(connection.Database);
                connection.Username = EncryptionHelper.Encrypt(connection.Username);
                connection.Password = EncryptionHelper.Encrypt(connection.Password);
            }

            using (StreamWriter writer = new("App.config"))
            {
                serializer.Serialize(writer, connectionsConfig);
            }
            msgbar.SetSuccessAlert("Cambios aplicados", 3);
        }
        catch (Exception ex)
        {
            msgbar.SetWarningAlert("Error al guardar los cambios: " + ex.Message, 5);
        }
    }

    public void LoadConnections()
    {
        // Convertir a XML (usando System.Xml)
        XmlSerializer serializer = new(typeof(List<Connection>));
        List<Connection> connections = [];

        // Cargar desde archivo XML
        using (StreamReader reader = new("App.config"))
        {
            connections = (List<Connection>)serializer.Deserialize(reader);
        }

        foreach (Connection connection in connections)
        {
            // Only entries with all four fields non-blank are decrypted; an entry with any blank
            // field keeps its stored values as they are.
            if (!string.IsNullOrWhiteSpace(connection.Host) && !string.IsNullOrWhiteSpace(connection.Database) &&
                !string.IsNullOrWhiteSpace(connection.Username) && !string.IsNullOrWhiteSpace(connection.Password))
            {
                connection.Host = EncryptionHelper.Decrypt(connection.Host);
                connection.Database = EncryptionHelper.Decrypt(connection.Database);
                connection.Username = EncryptionHelper.Decrypt(connection.Username);
                connection.Password = EncryptionHelper.Decrypt(connection.Password);
            }
        }
        // Clearing ItemsSource first drops the old binding before the freshly read list is
        // assigned.
        connectionsDataGrid.ItemsSource = null;
        connectionsDataGrid.ItemsSource = connections;
    }

    private void DeleteConnection()
    {
        // With no row selected, nothing is removed, saved or reloaded.
        if (connectionsDataGrid.SelectedItem != null)
        {
            List<Connection> connections = connectionsDataGrid.ItemsSource as List<Connection>;
            connections.Remove(connectionsDataGrid.SelectedItem as Connection);
            SaveConnections();
            LoadConnections();
        }
    }
}
