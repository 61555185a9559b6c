/*
 * One method that takes NomEmpsueldo records with a NomEmpleado list and returns a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

internal interface IEmployeeSalaryService
{
    Task<bool> UpdateEmployeeSalaryAsync(List<NomEmpsueldo> newSalary, List<NomEmpleado> employees);
}
