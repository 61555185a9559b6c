using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Utilities
{
    /// <summary>
    /// Contains methods used to for special TextBox behaviors 
    /// </summary>
    internal static class TextBoxHelper
    {
        /// <summary>
        /// Validates the input of a TextBox to only allow numbers and colon symbol in the correct format to be a time.
        /// </summary>
        internal static void TimeValidation(TextBox textBox, TextCompositionEventArgs e)
        {
            // Check if the input character is a number
            if (!char.IsDigit(e.Text[0]))
            {
                // The colon is also refused here because it is inserted automatically after the
                // hour digits.
                e.Handled = true;
            }
            else
            {
                // Check if the text box is empty and set it to an empty string if it is
                if (string.IsNullOrWhiteSpace(textBox.Text))
                {
                    textBox.Text = string.Empty;
                }

                // Typed text is always appended at the end, whatever the caret position or
                // selection.
                var newText = textBox.Text + e.Text;

                // Check if the first two digits are less than or equal to 24
                if (newText.Length == 1)
                {
                    // Only 0, 1 or 2 can start the hour.
                    if (int.Parse(newText) > 2)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (newText.Length == 2)
                {
                    if (int.Parse(newText) > 24)
                    {
                        e.Handled = true;
                        return;
                    }

                    // The user never types the colon, so "1" then "7" becomes "17:" and the next
                    // digit lands at index 3.
                    newText += ":";
                }
                // Check if the first digit of the minutes is less than or equal to 5
                else if (newText.Length == 4)
                {
                    // At length 4 the text is "HH:M", so Substring(3) is the first minute digit
                    // and 6 to 9 are refused.
                    if (int.Parse(newText.Substring(3)) > 5)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (newText.Length == 5)
                {
                    if (int.Parse(newText.Substring(3)) > 59)
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (newText.Length > 5)
                {
                    e.Handled = true;
                    return;
                }

                textBox.Text = newText;

                // Move the cursor to the end of the text box
                textBox.CaretIndex = textBox.Text.Length;

                // Prevents the character from being added again since I'm handling the input manually
                e.Handled = true;
            }
        }


        /// <summary>
        /// Completes the time format of a string in a TextBox with zeros and colon characters
        /// </summary>
        internal static void TimeAutocomplete(TextBox textBox)
        {
            if (string.IsNullOrWhiteSpace(textBox.Text))
                return;

            // Lengths below refer to the trimmed text, for example "1" becomes "10:00", "12:"
            // becomes "12:00" and "12:3" becomes "12:30".
            var newText = textBox.Text.Trim();

            if (newText.Length == 1)
            {
                newText += "0:00";
            }
            else if (newText.Length == 2)
            {
                newText += ":00";
            }
            else if (newText.Length == 3)
            {
                newText += "00";
            }
            else if (newText.Length == 4)
            {
                newText += "0";
            }
            else if (newText.Length > 5)
            {
                newText += "00:00";
            }

            textBox.Text = newText;
        }
        internal static void SpecialCharacters(TextBox textBox, TextCompositionEventArgs e)
        {
            // Only ASCII letters and digits pass, and an empty input also fails because of the
            // plus.
            var regex = new Regex("^[a-zA-Z0-9]+$");
            e.Handled = !regex.IsMatch(e.Text);
        }
    }
}
