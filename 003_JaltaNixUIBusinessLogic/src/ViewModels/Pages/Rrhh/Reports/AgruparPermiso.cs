/*
 * Supplies six fixed grouping choices for the Permiso report, the widest set among these lists,
 * each a display Name with an Id.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
public class AgruparPermiso
{
    public string Name { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// Each read builds a fresh list numbered 1 to 6 in display order, so an Id of 6 selects "Por
    /// Centro de Costo".
    /// </summary>
    public static List<AgruparPermiso> agruparPor
    {
        get
        {
            return new List<AgruparPermiso>()
            {
                new AgruparPermiso() {Name = "Sin Agrupar", Id = 1},
                new AgruparPermiso() {Name = "Por Empleado", Id = 2},
                new AgruparPermiso() {Name = "Por Tipo de Permiso", Id = 3},
                new AgruparPermiso() {Name = "Por Departamento", Id = 4},
                new AgruparPermiso() {Name = "Por Cargo", Id = 5},
                new AgruparPermiso() {Name = "Por Centro de Costo", Id = 6},
            };
        }
    }
}
