/*
 * Strips edited text down to digits, dots and minus signs when writing back to the source, and
 * passes values to the view unchanged.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    class AcceptNumberNegativeConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(value?.ToString()))
            {
                // If filtering leaves nothing, as with "abc", the boxed int 0 is returned;
                // otherwise the filtered string is returned, not a parsed number.
                var valueProcess = RemoveSpecialCharacters(value.ToString());
                return string.IsNullOrWhiteSpace(valueProcess) ? 0 : valueProcess;
            }
            return value;
        }

        public static string RemoveSpecialCharacters(string input)
        {
            var result = Regex.Replace(input, @"[^0-9.-]", string.Empty);
            // A minus sign anywhere but the first position drops every minus sign, so "5-3"
            // becomes "53" while "-1,200.50" becomes "-1200.50".
            if (result.IndexOf('-') > 0)
            {
                result = result.Replace("-", "");
            }

            return result;
        }
    }
}
