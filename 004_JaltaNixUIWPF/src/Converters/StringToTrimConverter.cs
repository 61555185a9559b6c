using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

/// <summary>
/// Trims padding for display only. The source keeps its padding until the field is edited; then
/// ConvertBack writes the displayed, already trimmed text plus whatever was typed.
/// </summary>
public class StringToTrimConverter:IValueConverter
   {
    #region IValueConverter Members
    /// <summary>
    /// Converts a value. The data binding engine calls this method when it propagates the value from the binding source to the binding target.
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    public object? Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Non-string values, including null, pass through unchanged, so this converter can sit on
        // any binding.
        return value is string { } s ? s.Trim() : value;
    }

    /// <summary>
    /// Converts a value. The data binding engine calls this method when it propagates the value from the binding target to the binding source.
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    public object? ConvertBack(object value, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        => value == null ? null : value.ToString();
    #endregion
}
