/*
 * Holds one record tied to a company and a branch. IdCompania and IdSucursal sit beside the
 * Compania and Sucursale navigations. The flags and audit fields are nullable, so an unset value
 * stays null instead of false or zero.
 */
namespace JaltaNix.Data.Models;

public partial class Almacene
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public int IdSucursal { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public string? Direccion { get; set; }

    public string? Telefonos { get; set; }

    public string? Encargado { get; set; }

    public bool? Activo { get; set; }

    public bool? PermiteCompras { get; set; }

    public bool? PermiteVentas { get; set; }

    public bool? PermiteTransferencias { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    /// <summary>
    /// Null until loaded or included; the null! only silences nullable warnings and marks the
    /// relationship as required.
    /// </summary>
    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Sucursale IdSucursalNavigation { get; set; } = null!;
}
