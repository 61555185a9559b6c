/*
 * Maps DateOnly.MinValue and any non-DateOnly value to null for display, and a cleared control
 * back to DateOnly.MinValue, so a missing date is stored as MinValue.
 */
using System;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    public class DateOnlyMinValueToNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is DateOnly dateOnly && dateOnly != DateOnly.MinValue ? dateOnly.ToDateTime(TimeOnly.MinValue) : null;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is DateTime dateTime ? DateOnly.FromDateTime(dateTime) : DateOnly.MinValue;
    }
}
