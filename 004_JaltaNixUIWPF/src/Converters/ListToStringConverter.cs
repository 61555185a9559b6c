/*
 * Turns a list of checked grid items into a label. When exactly one code is checked, its center
 * description for the current company is fetched from the database; otherwise the codes are joined
 * with commas.
 */
using System.Globalization;
using System.Windows.Data;
using JaltaNix.Data.Data;
using JaltaNix.Utilities;
using ListModule = JaltaNix.Utilities.ListModule;

namespace JaltaNix.UI.WPF.Converters;

public class ListToStringConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        List<ListModule.dataCheckGrid> selectedCentros = (List<ListModule.dataCheckGrid>)value;
        // Unchecked items and null codes are dropped; a null list yields null.
        var list = selectedCentros?.Where(ele => ele.codigo != null && ele.check).Select(x => x.codigo);

        // With one code the result is the trimmed Desccen, or null when no row matches; with codes
        // "01" and "05" it is "01, 05"; with none it is an empty string.
        if (list?.Count() == 1)
        {
            // A new context is opened and disposed for every single-code conversion.
            using (JaltanixContext context = new JaltanixContext())
            {
                return context.Cntrecens
                    .FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.Numecen == list.FirstOrDefault())?
                    .Desccen?.Trim();
            }
        }

        return list == null ? null : string.Join(", ", list.ToArray());
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
