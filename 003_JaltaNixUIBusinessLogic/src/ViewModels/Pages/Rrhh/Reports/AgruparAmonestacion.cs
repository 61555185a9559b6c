/*
 * Supplies the fixed grouping choices for the Amonestacion report as Name and Id pairs.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
public class AgruparAmonestacion
{
    public string Name { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// A new three-item list is built on each read, so edits by one caller stay local. Id 1 means
    /// no grouping.
    /// </summary>
    public static List<AgruparAmonestacion> agruparPor
    {
        get
        {
            return new List<AgruparAmonestacion>()
            {
                new AgruparAmonestacion() {Name = "Sin Agrupar", Id = 1},
                new AgruparAmonestacion() {Name = "Por Empleado", Id = 2},
                new AgruparAmonestacion() {Name = "Por Tipo de Amonestacion", Id = 3},
            };
        }
    }
}
