/*
 * Reads one property of an employee found by code, where the binding parameter names the property;
 * the whole employee table is loaded on every call and filtered in memory by company and trimmed
 * code.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;

using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Converters
{
    public class CodeToEmployeePropertyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            using (JaltanixContext jaltaNix = new())
            {
                NomEmpleado? nomEmpleado = jaltaNix
                    .NomEmpleados
                    .ToList()
                    .FirstOrDefault(e => e.CiaCodigo == JaltaNix.Utilities.SharedData.CiaCodigo && e.EmpCod?.Trim() == value?.ToString()?.Trim());

                // A parameter such as "EmpCod" yields that value trimmed as text; an unknown
                // property name or a missing employee gives null.
                PropertyInfo? prop = typeof(NomEmpleado).GetProperty(parameter?.ToString() ?? string.Empty);

                return nomEmpleado != null ? prop?.GetValue(nomEmpleado)?.ToString()?.Trim() : null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
