namespace JaltaNix.Data.Models;

/// <summary>
/// Tabla que establece relación con Vendedores y Sucursales
/// </summary>
public partial class VendedoresSucursal
{
    /// <summary>
    /// Each row ties one seller to one branch within a company.
    /// </summary>
    public int IdCompania { get; set; }

    public int IdSucursal { get; set; }

    public int IdVendedor { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    /// <summary>
    /// Required navigations, so seller and branch must both exist.
    /// </summary>
    public virtual Sucursale IdSucursalNavigation { get; set; } = null!;

    public virtual Vendedore IdVendedorNavigation { get; set; } = null!;
}
