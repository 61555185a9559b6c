/*
 * Turns a department code into its department name for WPF bindings. Each call opens a new
 * database context, loads every department, and returns the trimmed name matching the current
 * shared company code. Converting back is not supported.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public class convertDepartments : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            using (JaltanixContext context = new())
            {
                ObservableCollection<NomDepartamento> departaments = new ObservableCollection<NomDepartamento>(context.NomDepartamentos);

                // Only the stored company code is left untrimmed, while both department codes are
                // trimmed. A null value or no match returns null.
                var department = departaments.FirstOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo.Trim() && a.DepCodigo.Trim() == (value?.ToString().Trim()));
                return department?.DepNombre.Trim();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must not push values back to the source.
            throw new NotSupportedException();
        }
    }
}
