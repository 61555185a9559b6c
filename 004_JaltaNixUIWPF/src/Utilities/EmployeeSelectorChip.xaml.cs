/*
 * Code-behind for a chip that displays an employee and re-raises its inner button's click as its
 * own bubbling `Click` routed event. The employee code and name are dependency properties that the
 * chip only stores. The placeholder title, placeholder subtitle and change text default to Spanish
 * labels and can be overridden per use. How they are shown is left to the XAML that the
 * constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Chip reutilizable que muestra el empleado del formulario y lanza
/// <see cref="Click"/> al pulsarlo. Cualquier formulario (pestaña/modal) que ya
/// tenga seleccionado un empleado lo incluye con sólo asignar
/// <see cref="EmployeeName"/>.
/// </summary>
public partial class EmployeeSelectorChip
{
    /// <summary>
    /// Bubble routing lets a parent form handle `Click` on any ancestor element, not only on the
    /// chip itself.
    /// </summary>
    public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
        "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EmployeeSelectorChip));
    /// <summary>
    /// The CLR event only wraps the routed event, so subscribing here or through
    /// `AddHandler(ClickEvent, ...)` registers the same handler.
    /// </summary>
    public event RoutedEventHandler Click
    {
        add { AddHandler(ClickEvent, value); }
        remove { RemoveHandler(ClickEvent, value); }
    }

    public static readonly DependencyProperty EmployeeCodeProperty = DependencyProperty.Register(
        nameof(EmployeeCode), typeof(string), typeof(EmployeeSelectorChip));
    public string EmployeeCode
    {
        get => (string)GetValue(EmployeeCodeProperty);
        set => SetValue(EmployeeCodeProperty, value);
    }

    public static readonly DependencyProperty EmployeeNameProperty = DependencyProperty.Register(
        nameof(EmployeeName), typeof(string), typeof(EmployeeSelectorChip));
    public string EmployeeName
    {
        get => (string)GetValue(EmployeeNameProperty);
        set => SetValue(EmployeeNameProperty, value);
    }

    public static readonly DependencyProperty PlaceholderTitleProperty = DependencyProperty.Register(
        nameof(PlaceholderTitle), typeof(string), typeof(EmployeeSelectorChip),
        new PropertyMetadata("Seleccionar empleado"));
    public string PlaceholderTitle
    {
        get => (string)GetValue(PlaceholderTitleProperty);
        set => SetValue(PlaceholderTitleProperty, value);
    }

    public static readonly DependencyProperty PlaceholderSubtitleProperty = DependencyProperty.Register(
        nameof(PlaceholderSubtitle), typeof(string), typeof(EmployeeSelectorChip),
        new PropertyMetadata("Click para elegir"));
    public string PlaceholderSubtitle
    {
        get => (string)GetValue(PlaceholderSubtitleProperty);
        set => SetValue(PlaceholderSubtitleProperty, value);
    }

    public static readonly DependencyProperty ChangeTextProperty = DependencyProperty.Register(
        nameof(ChangeText), typeof(string), typeof(EmployeeSelectorChip),
        new PropertyMetadata("Cambiar"));
    public string ChangeText
    {
        get => (string)GetValue(ChangeTextProperty);
        set => SetValue(ChangeTextProperty, value);
    }

    public EmployeeSelectorChip()
    {
        InitializeComponent();
    }

    private void InnerButton_Click(object sender, RoutedEventArgs e)
    {
        // The chip is passed as the source, so handlers see the chip rather than the inner button.
        // The original event is not marked handled, so ancestors listening for `Button.Click`
        // still receive it as well.
        RaiseEvent(new RoutedEventArgs(ClickEvent, this));
    }
}
