/*
 * Bridges DateOnly properties to DateTime-based controls in both directions, keeping only year,
 * month and day on the way back; values of other types pass through untouched.
 */
using System;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    public class DateOnlyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is DateOnly dateOnly)
            {
                // An unset DateOnly.MinValue shows as the current moment, so the control opens on
                // today instead of year 1.
                if (dateOnly.Equals(DateOnly.MinValue))
                    return DateTime.Now;

                return new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is DateTime dateTime)
            {
                return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);
            }
            return value;
        }
    }
}
