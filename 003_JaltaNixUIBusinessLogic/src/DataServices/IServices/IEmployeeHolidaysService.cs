/*
 * One asynchronous method that takes four OtrosIngreso lists in a single call and reports a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.DataServices.IServices;

internal interface IEmployeeHolidaysService
{
    Task<bool> UpdateIngresosAsync(
        List<OtrosIngreso> UpdateIngresos,
        List<OtrosIngreso> addList,
        List<OtrosIngreso> UpdateList,
        List<OtrosIngreso> DelIngresos);
}
