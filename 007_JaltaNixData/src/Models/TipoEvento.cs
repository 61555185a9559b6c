using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TipoEvento
{
    /// <summary>
    /// Identificador unico PK
    /// </summary>
    public int Codigo { get; set; }

    /// <summary>
    /// (Ausencias, Tardanzas, Programar Salida, Programar Horaes Extras)
    /// </summary>
    public string Nombre { get; set; } = null!;

    /// <summary>
    /// Events of the kinds listed in Nombre point back here by Codigo.
    /// </summary>
    public virtual ICollection<EmpleadoEvento> EmpleadoEventos { get; set; } = new List<EmpleadoEvento>();
}
