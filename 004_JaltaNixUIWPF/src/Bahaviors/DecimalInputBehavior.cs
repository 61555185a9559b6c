/*
 * TextBox behavior that accepts typed digits, never inserts a typed dot, lets a paste through only
 * when it parses as an invariant-culture decimal, and selects all text on focus. Every handler
 * added in OnAttached is removed in OnDetaching.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace JaltaNix.UI.WPF.Bahaviors;

public class DecimalInputBehavior : Behavior<TextBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.PreviewTextInput += OnPreviewTextInput;
        AssociatedObject.TextChanged += OnTextChanged;
        AssociatedObject.GotFocus += OnGotFocus;
        DataObject.AddPastingHandler(AssociatedObject, OnPaste);
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
        AssociatedObject.TextChanged -= OnTextChanged;
        AssociatedObject.GotFocus -= OnGotFocus;
        DataObject.RemovePastingHandler(AssociatedObject, OnPaste);
    }

    private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        var textBox = sender as TextBox;

        if (textBox == null)
            return;

        // A typed "." is always swallowed. If the text already holds a dot, the caret jumps just
        // past it; for example, in "12.50" with the caret at 0, it moves to index 3.
        if (e.Text == ".")
        {
            var dotIndex = textBox.Text.IndexOf('.');
            if (dotIndex >= 0)
            {
                textBox.CaretIndex = dotIndex + 1;
            }

            e.Handled = true;
            return;
        }

        // Only the first character is tested, so minus signs, commas and letters are all rejected
        // when typed.
        if (!char.IsDigit(e.Text, 0))
        {
            e.Handled = true;
        }
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = sender as TextBox;
        if (textBox == null)
            return;
    }

    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetDataPresent(DataFormats.Text))
        {
            var pastedText = e.DataObject.GetData(DataFormats.Text) as string;
            // NumberStyles.Number admits a sign, thousands separators and surrounding spaces, so
            // "1,234.5" and "-3" both pass as pastes even though they cannot be typed.
            if (!decimal.TryParse(pastedText, NumberStyles.Number, CultureInfo.InvariantCulture, out _))
            {
                e.CancelCommand();
            }
        }
        else
        {
            // Pastes carrying no text format are refused.
            e.CancelCommand();
        }
    }

    private void OnGotFocus(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            textBox.SelectAll();
        }
    }
}
