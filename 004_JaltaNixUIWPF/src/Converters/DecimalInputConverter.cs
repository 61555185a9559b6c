/*
 * Formats decimals as text with two decimals and parses edited text back, both using the binding's
 * culture.
 */
using System;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    public class DecimalInputConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is decimal decimalValue)
            {
                // With en-US, 1234.5 shows as "1,234.50"; null shows as "0.00".
                return decimalValue.ToString("N2", culture);
            }
            return value?.ToString() ?? "0.00";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string stringValue)
            {
                // NumberStyles.Number accepts the group separators that N2 writes; unparsable text
                // or a non-string value falls back to 0m.
                if (decimal.TryParse(stringValue, System.Globalization.NumberStyles.Number, culture, out decimal result))
                {
                    return result;
                }
            }
            return 0m;
        }
    }
}
