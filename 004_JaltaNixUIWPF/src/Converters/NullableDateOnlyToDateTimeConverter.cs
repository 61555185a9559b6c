/*
 * Converts DateOnly to a midnight DateTime for date controls and back again; any other value,
 * including null, converts to null.
 */
using System.Globalization;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

public class NullableDateOnlyToDateTimeConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is DateOnly dateOnly)
            return new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day);

        return null;
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The time of day and the Kind are dropped.
        if (value is DateTime dateTime)
            return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);

        return null;
    }
}
