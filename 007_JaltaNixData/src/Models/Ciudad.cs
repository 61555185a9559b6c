/*
 * Describes one Ciudad record with Id, Codigo and Nombre, the Provincium it belongs to, and the
 * Cliente, Compania, NomConfLiquidacionInfo and Sucursale records that refer to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Ciudad
{
    public int Id { get; set; }

    public string Codigo { get; set; } = null!;

    public string Nombre { get; set; } = null!;

    public int IdProvincia { get; set; }

    /// <summary>
    /// Collections start as empty lists, so code can add to or loop over them on a fresh instance
    /// without a null check.
    /// </summary>
    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual ICollection<Compania> Compania { get; set; } = new List<Compania>();

    public virtual Provincium IdProvinciaNavigation { get; set; } = null!;

    public virtual ICollection<NomConfLiquidacionInfo> NomConfLiquidacionInfos { get; set; } = new List<NomConfLiquidacionInfo>();

    public virtual ICollection<Sucursale> Sucursales { get; set; } = new List<Sucursale>();
}
