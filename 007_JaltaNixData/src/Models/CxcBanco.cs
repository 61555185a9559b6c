/*
 * Describes one bank under CiaCodigo with both a text BancCodigo and an int IdBanco, a nullable
 * BancComision, a char BancDigito and its linked NomConfarchbanco records.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class CxcBanco
{
    public string? CiaCodigo { get; set; }

    public string? BancCodigo { get; set; }

    public string? BancNombre { get; set; }

    public decimal? BancComision { get; set; }

    public string? Usuario { get; set; }

    public string? UsuaFecha { get; set; }

    public int IdBanco { get; set; }

    public char BancDigito { get; set; }

    public virtual ICollection<NomConfarchbanco> NomConfarchbancos { get; set; } = new List<NomConfarchbanco>();
}
