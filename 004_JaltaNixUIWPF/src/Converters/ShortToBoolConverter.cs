/*
 * Radio-button style binding: true when the value and ConverterParameter are equal after both are
 * converted to Int16, so a value of 2 with parameter "2" gives true.
 */
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

public class ShortToBoolConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
        value != null && parameter != null && System.Convert.ToInt16(value) == System.Convert.ToInt16(parameter);

    /// <summary>
    /// Checking writes the parameter back to the source. Unchecking returns Binding.DoNothing, so
    /// the value set by the newly checked sibling is not overwritten.
    /// </summary>
    public object? ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture) =>
        value is not null && parameter is not null
            ? (((bool)value) ? System.Convert.ToInt16(parameter) : Binding.DoNothing)
            : null;
}
