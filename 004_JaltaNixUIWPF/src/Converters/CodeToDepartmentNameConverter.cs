/*
 * Looks up a department's name for the bound code: each call opens a new context, loads the whole
 * department table, and matches in memory on the current company and the trimmed code.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Converters
{
    public class CodeToDepartmentNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            using (JaltanixContext jaltaNix = new())
            {
                ObservableCollection<NomDepartamento> departments = new(jaltaNix.NomDepartamentos.ToList());
                // Returns the trimmed name, or null when no row matches; on the company side only
                // the shared company code is trimmed.
                return departments.FirstOrDefault(d => d.CiaCodigo == SharedData.CiaCodigo.Trim() && d.DepCodigo.Trim() == value?.ToString().Trim())?.DepNombre.Trim();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
