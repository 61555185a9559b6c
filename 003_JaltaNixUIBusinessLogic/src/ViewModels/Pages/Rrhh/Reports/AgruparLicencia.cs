/*
 * Supplies four fixed grouping choices for the Licencia report, each a display Name with an Id.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
public class AgruparLicencia
{
    public string Name { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// Built anew on each read. Unlike the other option lists, these Ids start at 0, so "Sin
    /// Agrupar" is 0 and "Por Departamento" is 3.
    /// </summary>
    public static List<AgruparLicencia> agruparPor
    {
        get
        {
            return new List<AgruparLicencia>()
            {
                new AgruparLicencia() {Name = "Sin Agrupar", Id = 0},
                new AgruparLicencia() {Name = "Por Empleado", Id = 1},
                new AgruparLicencia() {Name = "Por Tipo de Licencia", Id = 2},
                new AgruparLicencia() {Name = "Por Departamento", Id = 3},
            };
        }
    }
}
