using System.Collections.Generic;

namespace JaltaNix.Data.Models;

/// <summary>
/// VARIOS MOTIVOS DE DEVOLUCION
/// </summary>
public partial class TipoMotivoDevolucion
{
    /// <summary>
    /// ID PARA IDENTIFICAR MOTIVOS DE DEVOLUCIÓN
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// TIPO DE MOTIVO DE DEVOLUCION
    /// </summary>
    public string Descripcion { get; set; } = null!;

    /// <summary>
    /// ESTADO DE MOTIVO DE DEVOLUCION
    /// </summary>
    public bool Estado { get; set; }

    /// <summary>
    /// Reasons hang off this type; Estado switches the type on or off without deleting it.
    /// </summary>
    public virtual ICollection<MotivoDevolucion> MotivoDevolucions { get; set; } = new List<MotivoDevolucion>();
}
