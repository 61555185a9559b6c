/*
 * Holds one set of flags for an IdUsuario, company code and Pantalla, with an optional assigning
 * id and time.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class PermisosUsuario
{
    /// <summary>
    /// Decimal here, while IdUsuarioAsignacion is int?.
    /// </summary>
    public decimal IdUsuario { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int IdPantalla { get; set; }

    /// <summary>
    /// Each flag is bool?, so null stays distinct from false.
    /// </summary>
    public bool? Visualizar { get; set; }

    public bool? Editar { get; set; }

    public bool? Borrar { get; set; }

    public bool? Imprimir { get; set; }

    public int? IdUsuarioAsignacion { get; set; }

    public DateTime? FechaAsignacion { get; set; }

    public virtual Pantalla IdPantallaNavigation { get; set; } = null!;

    public virtual SisUsuario IdUsuarioNavigation { get; set; } = null!;
}
