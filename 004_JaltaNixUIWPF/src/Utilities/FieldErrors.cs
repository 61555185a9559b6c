using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Conecta los errores de servidor que trae el resultado de una operación
/// (clave = nombre de propiedad) con el control visual correspondiente y enfoca
/// el primero. Cada campo del formulario se identifica con el attached property
/// <see cref="KeyProperty"/> (<c>Entity.Field</c>, igual que en el backend:
/// <c>nameof(ViewModel) + "." + nameof(property)</c>).
/// </summary>
public static class FieldErrors
{
    /// <summary>
    /// Controls without a key are never marked. The key must match the dictionary keys passed to
    /// Show exactly.
    /// </summary>
    public static readonly DependencyProperty KeyProperty =
        DependencyProperty.RegisterAttached(
            "Key",
            typeof(string),
            typeof(FieldErrors));

    /// <summary>
    /// Compact controls use the compact error template and also carry the message as a tooltip,
    /// which is cleared again with the error.
    /// </summary>
    public static readonly DependencyProperty CompactProperty =
        DependencyProperty.RegisterAttached(
            "Compact",
            typeof(bool),
            typeof(FieldErrors),
            new PropertyMetadata(false));

    /// <summary>
    /// This is a per-control flag, so the clear-on-edit handlers are attached once, however many
    /// times Show or Clear runs.
    /// </summary>
    private static readonly DependencyProperty HookedProperty =
        DependencyProperty.RegisterAttached(
            "Hooked",
            typeof(bool),
            typeof(FieldErrors),
            new PropertyMetadata(false));

    public static string GetKey(DependencyObject d) => (string)d.GetValue(KeyProperty);
    public static void SetKey(DependencyObject d, string value) => d.SetValue(KeyProperty, value);

    public static bool GetCompact(DependencyObject d) => (bool)d.GetValue(CompactProperty);
    public static void SetCompact(DependencyObject d, bool value) => d.SetValue(CompactProperty, value);

    /// <summary>
    /// Limpia errores previos y marca inválido cada control cuya llave aparezca en
    /// <paramref name="errors"/>. Enfoca el primero.
    /// </summary>
    public static void Show(DependencyObject root, IReadOnlyDictionary<string, string> errors)
    {
        // Clearing first means errors from a previous attempt disappear even when the new result
        // has none.
        Clear(root);
        if (errors == null || errors.Count == 0) return;

        Control first = null;
        foreach (var control in KeyedControls(root))
        {
            if (!errors.TryGetValue(GetKey(control), out var message)) continue;

            var binding = MainBinding(control);
            // A keyed control of an unsupported type, or one with no binding on its main property,
            // is skipped and takes no focus.
            if (binding == null) continue;

            var compact = GetCompact(control);
            Validation.SetErrorTemplate(control, (ControlTemplate)Application.Current.FindResource(
                compact ? "StandardErrorCompactTemplate" : "StandardErrorTemplate"));
            Validation.MarkInvalid(binding, new ValidationError(new ExceptionValidationRule(), binding, message, null));
            if (compact) control.ToolTip = message;

            // The first marked control in logical-tree order gets focus, not the first key in the
            // dictionary.
            first ??= control;
        }

        first?.Focus();
    }

    /// <summary>Quita todas las marcas de error de los campos con llave bajo
    /// <paramref name="root"/> (el "on demand": al re-ejecutar una operación o al
    /// editar el campo).</summary>
    public static void Clear(DependencyObject root)
    {
        foreach (var control in KeyedControls(root))
            ClearControl(control);
    }

    private static void ClearControl(Control control)
    {
        var binding = MainBinding(control);
        if (binding != null) Validation.ClearInvalid(binding);
        // The tooltip is removed only for compact controls, because only they received one in
        // Show.
        if (GetCompact(control)) control.ClearValue(FrameworkElement.ToolTipProperty);
    }

    /// <summary>
    /// The handlers stay attached for the control's lifetime. Editing a field clears only that
    /// field's mark. A toggle button clears only when checked, not when unchecked.
    /// </summary>
    private static void ClearOnChange(Control control)
    {
        switch (control)
        {
            case TextBox textBox:
                textBox.TextChanged += (sender, e) => ClearControl(control);
                break;
            case PasswordBox passwordBox:
                passwordBox.PasswordChanged += (sender, e) => ClearControl(control);
                break;
            case DatePicker datePicker:
                datePicker.SelectedDateChanged += (sender, e) => ClearControl(control);
                break;
            case Selector selector:
                selector.SelectionChanged += (sender, e) => ClearControl(control);
                break;
            case ToggleButton toggleButton:
                toggleButton.Checked += (sender, e) => ClearControl(control);
                break;
        }
    }

    /// <summary>Binding que gobierna la validación del control. PasswordBox no
    /// tiene una propiedad de contraseña bindeable: se crea un binding OneWay de
    /// Tag sobre un string fijo ("") para que WPF sepa que el control está
    /// "bound" y pueda poner/limpiar el tinte de error. El resto de controles
    /// usan el DP real.</summary>
    private static BindingExpressionBase MainBinding(Control control)
    {
        // Hooking happens lazily, the first time either Show or Clear visits the control.
        if (!(bool)control.GetValue(HookedProperty))
        {
            control.SetValue(HookedProperty, true);
            ClearOnChange(control);
        }

        if (control is PasswordBox passwordBox)
        {
            // The Tag binding is created only if Tag is not already bound, so repeated calls reuse
            // one expression and never replace a binding set elsewhere.
            if (!BindingOperations.IsDataBound(passwordBox, FrameworkElement.TagProperty))
                BindingOperations.SetBinding(passwordBox, FrameworkElement.TagProperty, new Binding
                {
                    Source = string.Empty,
                    Mode = BindingMode.OneWay,
                });
            return BindingOperations.GetBindingExpressionBase(passwordBox, FrameworkElement.TagProperty);
        }

        // A Selector whose SelectedValue is bound is validated there; otherwise SelectedItem is
        // used. If the chosen property has no binding, the result is null and the control is
        // skipped.
        DependencyProperty dp = control switch
        {
            TextBox => TextBox.TextProperty,
            DatePicker => DatePicker.SelectedDateProperty,
            Selector s when BindingOperations.IsDataBound(s, Selector.SelectedValueProperty) => Selector.SelectedValueProperty,
            Selector => Selector.SelectedItemProperty,
            ToggleButton => ToggleButton.IsCheckedProperty,
            _ => null,
        };

        return dp == null ? null : BindingOperations.GetBindingExpressionBase(control, dp);
    }

    private static IEnumerable<Control> KeyedControls(DependencyObject root)
    {
        if (root is Control control && !string.IsNullOrEmpty(GetKey(control)))
            yield return control;

        // The walk follows the logical tree. Elements reachable only through the visual tree, such
        // as template parts, are not visited.
        foreach (var child in LogicalTreeHelper.GetChildren(root))
        {
            if (child is DependencyObject element)
                foreach (var keyed in KeyedControls(element))
                    yield return keyed;
        }
    }
}
