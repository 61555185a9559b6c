/*
 * Supplies the two fixed grouping choices for the Cumpleano report, as Name and Id pairs.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
public class AgruparCumpleano
{
    public string Name { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// Built anew on every read. Id 1 leaves the report ungrouped and Id 2 groups it by employee.
    /// </summary>
    public static List<AgruparCumpleano> agruparPor
    {
        get
        {
            return new List<AgruparCumpleano>()
            {
                new AgruparCumpleano() {Name = "Sin Agrupar", Id = 1},
                new AgruparCumpleano() {Name = "Por Empleado", Id = 2},
            };
        }
    }
}
