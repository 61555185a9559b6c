/*
 * Holds one branch record keyed by string company and center codes, with descriptive and contact
 * text, an optional creation date, a one-character status and a non-nullable link to its Cntrecen
 * record.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Sucursal
{
    public string CiaCodigo { get; set; } = null!;

    public string Numecen { get; set; } = null!;

    public string CodigoSucursal { get; set; } = null!;

    public string Dessuc { get; set; } = null!;

    public string Encasuc { get; set; } = null!;

    public DateOnly? Fcresuc { get; set; }

    /// <summary>
    /// A new instance holds '\0' here until a status is assigned.
    /// </summary>
    public char Estasuc { get; set; }

    public string SucursalLogo { get; set; } = null!;

    public string SucursalDireccion { get; set; } = null!;

    public string SucursalSlogan { get; set; } = null!;

    public string SucursalTelefonos { get; set; } = null!;

    public string SucursalAmbiental { get; set; } = null!;

    public virtual Cntrecen Cntrecen { get; set; } = null!;
}
