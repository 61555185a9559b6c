using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters;

/// <summary>
/// A row's height from its grid's width: the width times the parameter's first number ("0.086|..."),
/// or the remaining space (star) when the parameter starts with no number.
/// </summary>
public class RowDefinitionsConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
        value is double width && double.TryParse($"{parameter}".Split('|')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var share)
            ? new GridLength(width * share) : new GridLength(1, GridUnitType.Star);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
}
