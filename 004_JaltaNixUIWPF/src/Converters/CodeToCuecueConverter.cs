using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

using JaltaNix.Data.Data;
using JaltaNix.Data.Models;

using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Converters
{
    /// <summary>
    /// Convierte el código de cuenta a su descripción con una
    /// consulta a la BD (y una carga <b>completa</b> de la tabla) por celda,
    /// lo que en un grid virtualizado provoca cientos de <c>SELECT</c>.
    /// <see cref="AccountNameConverter"/> resuelve lo mismo con un lookup en memoria.
    /// </summary>
    public class CodeToCuecueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string code = value?.ToString();
            using (JaltanixContext jaltaNix = new())
            {
                ObservableCollection<Cntrecue> cntrecue = new(jaltaNix.Cntrecues.ToList());
                // Rows are matched in memory on the current company and the trimmed code. No
                // match, or a null code with no matching row, returns null.
                return cntrecue.FirstOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.Cuecue.Trim() == code?.Trim())?.Descue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
