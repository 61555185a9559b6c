/*
 * Holds one configuration row tied to a company and a branch: device switches with their names,
 * ports and speeds, payment-type flags, permission flags and audit fields. Every flag is a
 * nullable bool, so readers must decide how null compares with false, and nothing here supplies a
 * default.
 */
namespace JaltaNix.Data.Models;

public partial class Caja
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public int IdSucursal { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    /// <summary>
    /// Only the id is stored; no navigation to the row it refers to is declared in this class.
    /// </summary>
    public int? IdSecuenciadocumento { get; set; }

    public bool? UsaCajonfisico { get; set; }

    public bool? ConexionSerial { get; set; }

    /// <summary>
    /// Stored as a short, while the printer port below is an int, so copying a value between them
    /// needs a cast.
    /// </summary>
    public short? PuertoSerialcajon { get; set; }

    public int? LimiteFacturasespera { get; set; }

    public bool? UsaLectorhuella { get; set; }

    public string? NombreLectorhuella { get; set; }

    public bool? UsaBalanzaelectronica { get; set; }

    public string? NombreBalanzaelectronica { get; set; }

    public bool? UsaScannerelectronico { get; set; }

    public string? NombreScannerelectronico { get; set; }

    public bool? UsaImpresorafiscal { get; set; }

    public string? MarcaImpresorafiscal { get; set; }

    public int? PuertoImpresorafiscal { get; set; }

    public int? VelocidadImpresorafiscal { get; set; }

    public int? LogoImpresorafiscal { get; set; }

    public short? CajonImpresorafiscal { get; set; }

    public bool? UsaPorleyimpresorafiscal { get; set; }

    public bool? UsaPinpadcardnet { get; set; }

    public bool? UsaPinpadazul { get; set; }

    /// <summary>
    /// Each payment flag stands alone; nothing in this class requires at least one of them to be
    /// true.
    /// </summary>
    public bool? PagoEfectivo { get; set; }

    public bool? PagoCheque { get; set; }

    public bool? PagoTarjeta { get; set; }

    public bool? PagoGiftcard { get; set; }

    public bool? PagoNotacredito { get; set; }

    public bool? PagoAnticipo { get; set; }

    public bool? PagoBonoempresarial { get; set; }

    public bool? PagoTransferencia { get; set; }

    public bool? PermiteAbrircajon { get; set; }

    public bool? PermitePesarproducto { get; set; }

    public bool? PermiteCambiartipocf { get; set; }

    public bool? PermiteReimprimirfactura { get; set; }

    public bool? PermiteAnularfactura { get; set; }

    public bool? PermiteModificarfactura { get; set; }

    public bool? PermiteDevoluciones { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    /// <summary>
    /// The active flag comes after the audit fields and is nullable like the other flags, so null
    /// is a third state.
    /// </summary>
    public bool? Activa { get; set; }

    /// <summary>
    /// Required navigation, null until loaded or included.
    /// </summary>
    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Sucursale IdSucursalNavigation { get; set; } = null!;
}
