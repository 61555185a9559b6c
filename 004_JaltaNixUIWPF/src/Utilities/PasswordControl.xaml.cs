/*
 * Wraps a PasswordBox so that its text can be bound through a Password dependency property, and
 * keeps the two in sync in both directions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Lógica de interacción para PasswordControl.xaml
/// </summary>
public partial class PasswordControl : UserControl
{
    /// <summary>
    /// Binds two-way by default, pushes each change to the source at once, and starts as an empty
    /// string.
    /// </summary>
    public static readonly DependencyProperty PasswordProperty =
        DependencyProperty.Register(
            "Password",
            typeof(string),
            typeof(PasswordControl),
            new FrameworkPropertyMetadata(
                string.Empty,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                PasswordPropertyChanged,
                null,
                false,
                UpdateSourceTrigger.PropertyChanged));

    /// <summary>
    /// Set only while a change typed into the box is being copied into Password, so that the change
    /// callback does not write the same value back into the box.
    /// </summary>
    private bool _isPasswordChanging;

    public PasswordControl()
    {
        InitializeComponent();
    }

    public string Password
    {
       
        get
        {
            return (string)GetValue(PasswordProperty);
        }

        set
        {
            SetValue(PasswordProperty, value);
        }
    }

    /// <summary>
    /// Static callback for every Password change; it forwards to the instance whose value changed.
    /// </summary>
    private static void PasswordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is PasswordControl passwordControl)
        {
            passwordControl.UpdatePassword();
        }
    }

    private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
    {
        _isPasswordChanging = true;
        Password = passwordBox.Password;
        _isPasswordChanging = false;
    }

    /// <summary>
    /// Writes Password into the box only when the change came from outside, such as a binding
    /// update.
    /// </summary>
    private void UpdatePassword()
    {
        if (!_isPasswordChanging)
        {
            passwordBox.Password = Password;
        }
    }
}
