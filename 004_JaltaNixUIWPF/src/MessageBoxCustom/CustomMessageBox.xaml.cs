// The pages use the dialog and its enums without importing them.
global using JaltaNix.UI.WPF.MessageBoxCustom;
global using JaltaNix.Utilities.Enums;
using System.Windows;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.MessageBoxCustom;

/// <summary>
/// Cuadro de mensaje de la aplicación. ShowDialog() devuelve true con Sí/Aceptar y false con
/// No/Cancelar o al cerrar la ventana.
/// </summary>
public partial class CustomMessageBox : Window
{
    public CustomMessageBox(MessageType type, DialogType dialog, string message, string? title = null, string? yesText = null, string? noText = null)
    {
        InitializeComponent();
        // An unknown MessageType gets no icon, black text and the caption "JaltaNix".
        var (icon, color, caption) = type switch
        {
            MessageType.Error => ("✖", Brushes.Firebrick, "Error"),
            MessageType.Success => ("✔", Brushes.SeaGreen, "Éxito"),
            MessageType.Alert => ("⚠", Brushes.DarkOrange, "Advertencia"),
            MessageType.Info => ("ℹ", Brushes.SteelBlue, "Información"),
            MessageType.Question => ("?", Brushes.SteelBlue, "Confirmación"),
            _ => ("", Brushes.Black, "JaltaNix"),
        };
        // A given title overrides the caption chosen by type.
        Title = title ?? caption;
        IconText.Text = icon;
        IconText.Foreground = color;
        MessageText.Text = message;

        // YesNo and YesNoCancel label the accept button Sí and show No; the other types label it
        // Aceptar.
        bool yesNo = dialog is DialogType.YesNo or DialogType.YesNoCancel;
        YesButton.Content = yesText ?? (yesNo ? "Sí" : "Aceptar");
        NoButton.Visibility = yesNo ? Visibility.Visible : Visibility.Collapsed;
        // Cancel shows only for OkCancel and YesNoCancel, so YesNoCancel shows all three buttons
        // and the remaining types show only the accept button.
        CancelButton.Visibility = dialog is DialogType.OkCancel or DialogType.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
        // noText relabels No in yes/no dialogs and Cancel otherwise.
        if (noText != null) (yesNo ? NoButton : CancelButton).Content = noText;
    }

    /// <summary>
    /// Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog return that
    /// value.
    /// </summary>
    private void Accept_Click(object sender, RoutedEventArgs e) => DialogResult = true;

    private void Reject_Click(object sender, RoutedEventArgs e) => DialogResult = false;
}
