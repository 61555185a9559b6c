/*
 * Works as the same two-way DateOnly to DateTime bridge as DateOnlyConverter, except that
 * DateOnly.MinValue stays visible as DateTime.MinValue.
 */
using System;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    public class DateOnlyConverterAcceptMinValue : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is DateOnly dateOnly)
            {
                if (dateOnly.Equals(DateOnly.MinValue))
                    return DateTime.MinValue;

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
