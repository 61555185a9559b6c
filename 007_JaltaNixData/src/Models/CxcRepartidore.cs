/*
 * Holds one CxcRepartidore record per company and RepCodigo, with a name, three Ayudante strings,
 * an int Id and optional codes. Its ProductAuditHead collection starts as an empty List rather
 * than null.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class CxcRepartidore
{
    public string CiaCodigo { get; set; } = null!;

    public string RepCodigo { get; set; } = null!;

    public string RepNombre { get; set; } = null!;

    public string Ayudante1 { get; set; } = null!;

    public string Ayudante2 { get; set; } = null!;

    public string Ayudante3 { get; set; } = null!;

    public short? RepEstado { get; set; }

    public int Id { get; set; }

    public string? CobradorCodigo { get; set; }

    public string? EmpCod { get; set; }

    public decimal? UsuarioId { get; set; }

    public virtual ICollection<ProductAuditHead> ProductAuditHeads { get; set; } = new List<ProductAuditHead>();
}
