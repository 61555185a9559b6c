/*
 * Defines a loan type for a company keyed by string code, with a name, a short status value, an
 * optional account and the loans of that type.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TiposPrestamo
{
    public int TipoPrestamoId { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string TipoPrestamoNombre { get; set; } = null!;

    public short TipoPrestamoEstado { get; set; }

    public string? CuentaPrestamos { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual ICollection<NomPrestamo> NomPrestamos { get; set; } = new List<NomPrestamo>();
}
