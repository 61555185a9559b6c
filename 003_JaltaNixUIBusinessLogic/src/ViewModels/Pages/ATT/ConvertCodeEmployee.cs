/*
 * Turns an employee code bound in the UI into that employee's trimmed name, looking it up among
 * the employees of the company code held in SharedData.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Linq;
using System.Collections.ObjectModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT
{
    public class convertCodeEmployee : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            using JaltanixContext dbContext = new();
            ObservableCollection<NomEmpleado> ListOfEmployees = new(dbContext.NomEmpleados);
            // Both sides of the code are trimmed, so a code such as " 42 " matches "42"; the
            // result is null when value is null or nothing matches.
            NomEmpleado? Empleado = ListOfEmployees.FirstOrDefault(e => e.CiaCodigo == SharedData.CiaCodigo.Trim() && e.EmpCod.Trim() == value?.ToString()?.Trim());
            return Empleado?.EmpNom.Trim();
        }
             
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back from a name to a code throws, so only one-way bindings can use this
            // converter.
            throw new System.NotImplementedException();
        }
    }
}
