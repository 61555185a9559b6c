/*
 * Supplies fixed grouping options for an absence report, each a display Name paired with an Id.
 */
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
public class AgruparAbsence
{
    public string Name { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// Each read builds a fresh list with Ids 1 to 3, so a caller's edits never carry over to later
    /// reads.
    /// </summary>
    public static List<AgruparAbsence> agruparPor
    {
        get
        {
            return new List<AgruparAbsence>()
            {
                new AgruparAbsence() {Name = "Sin Agrupar", Id = 1},
                new AgruparAbsence() {Name = "Por Empleado", Id = 2},
                new AgruparAbsence() {Name = "Por Tipo de Ausencia", Id = 3},
            };
        }
    }
}
