/*
 * Passes values through unchanged on display; on write-back, it strips every match of the regex in
 * ConverterParameter from the string, so pattern "[^0-9]" turns "809-555" into "809555".
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

internal class ValidatorRegex : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string? val = value as string;
        string? pat = parameter as string;

        // An empty string, or a missing or empty pattern, goes back unchanged.
        if (string.IsNullOrEmpty(val) || string.IsNullOrEmpty(pat))
            return value;


        if (!string.IsNullOrEmpty(value?.ToString()))
        {
            // Usa el patrón desde el parámetro
            val = RemoveSpecialCharacters(value.ToString(), pat);
            return val;
        }

        return value;
    }

    /// <summary>
    /// Regex.Replace throws ArgumentException when the pattern is invalid.
    /// </summary>
    public static string RemoveSpecialCharacters(string input, string pattern)
    {
        return Regex.Replace(input, pattern, string.Empty);
    }
}
