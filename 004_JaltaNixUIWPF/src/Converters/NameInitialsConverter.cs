/*
 * Builds up to two uppercase initials from a name: the first letters of the first two words, for
 * example "ana maría pérez" gives "AM" and "Luis" gives "L". Null, non-string or blank input gives
 * "?".
 */
using System.Globalization;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

public class NameInitialsConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not string s || string.IsNullOrWhiteSpace(s))
            return "?";

        // Splits only on spaces, so a tab stays inside a word.
        var parts = s.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "?";

        var initials = parts[0][0].ToString();
        if (parts.Length > 1) initials += parts[1][0];
        return initials.ToUpperInvariant();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotImplementedException();
}
