/*
 * Defines InvMovItem as a data-only entity whose rows carry the same CiaCodigo, MovTransaccion and
 * MovCodigo fields as InvMovHead and InvMovHeadx. Three virtual navigations at the end link an
 * item to an InvMovHead, an InvUnidade and an InvProducto. Each one is named after a scalar in
 * this class: MovSecuencia, IdUnidad and Recno. None of them starts with an instance, so each
 * reads null until it is assigned or loaded.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class InvMovItem
{
    /// <summary>
    /// = null! marks these as non-null to the compiler but does not fill them, so new instances
    /// start with null here.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public char MovTransaccion { get; set; }

    public string MovCodigo { get; set; } = null!;

    /// <summary>
    /// ProdReferencia and the other strings with neither ? nor an initializer also start null on a
    /// new instance.
    /// </summary>
    public string ProdReferencia { get; set; }

    public string ItemGrupo { get; set; }

    public string ItemNombre { get; set; }

    /// <summary>
    /// Quantities, prices and costs are non-nullable decimals, so they read 0m until set.
    /// </summary>
    public decimal ItemCantidad { get; set; }

    public decimal ItemRebajar { get; set; }

    public decimal ItemOferta { get; set; }

    public decimal ItemPrecio { get; set; }

    public decimal ProdPrecio1 { get; set; }

    public decimal ItemCosto { get; set; }

    public decimal ItemRecibida { get; set; }

    public decimal ItemCantrma { get; set; }

    public string ItemMdgarantia { get; set; }

    public DateOnly? ItemFecha { get; set; }

    public char ItemMitbis { get; set; }

    public decimal ItemItbis { get; set; }

    public decimal ItemDescuento { get; set; }

    public decimal ItemDescuentov { get; set; }

    public decimal ItemEtiquetas { get; set; }

    public decimal ItemNetcos { get; set; }

    public decimal ItemGarantia { get; set; }

    public char ItemStatus { get; set; }

    public string AlmaCodigo { get; set; }

    public string MovPedido { get; set; }

    public decimal ItemCostous { get; set; }

    public decimal ItemNetcosus { get; set; }

    public string FactCodigo { get; set; }

    public string MovConsignacion { get; set; }

    public decimal ItemInteres { get; set; }

    public char ItemNeto { get; set; }

    public char ItemConsig { get; set; }

    public string ItemOfecod { get; set; }

    public decimal ItemConsigvta { get; set; }

    public string Numcen { get; set; }

    public decimal ItemConduce { get; set; }

    public decimal Costous { get; set; }

    public decimal Tasa { get; set; }

    public decimal ItemFacturada { get; set; }

    public char ItemOfetipo { get; set; }

    public char ItemPoferta { get; set; }

    public decimal MovEnviado { get; set; }

    public decimal? ProdPrecio { get; set; }

    public char? ItemCancelada { get; set; }

    public string ItemUnidad { get; set; }

    public decimal? ItemPreciov { get; set; }

    /// <summary>
    /// ItemSerial is a non-null long, while ItemSerialFac and ItemSerialPedido are int? and
    /// ItemSerialExpress is long?. A long ItemSerial value therefore needs a range check before it
    /// can go into one of the int? serials.
    /// </summary>
    public long ItemSerial { get; set; }

    public decimal? ItemGravamen { get; set; }

    public decimal? ItemImpuesto { get; set; }

    public string ProdOferta { get; set; }

    public int? PtosGenerados { get; set; }

    public DateOnly? ItemVence { get; set; }

    public string ItemKit { get; set; }

    public int? CodigoOferta { get; set; }

    public string NombreKit { get; set; }

    public string ItemRefprodinv { get; set; }

    public decimal? ProdEmpaque { get; set; }

    public decimal? ItemCostoprodinv { get; set; }

    /// <summary>
    /// IdUnidad is a non-null int that defaults to 0, and its name pairs it with IdUnidadNavigation
    /// below.
    /// </summary>
    public int IdUnidad { get; set; }

    public decimal? DescConfig { get; set; }

    public decimal? PorcDescConfig { get; set; }

    public char ItemTipoOferta { get; set; }

    public bool ProdConDescuento { get; set; }

    public decimal ProdBenef1 { get; set; }

    public decimal ProdBenef2 { get; set; }

    public decimal ProdBenef3 { get; set; }

    public decimal ProdBenef4 { get; set; }

    public decimal ItemItbisp { get; set; }

    public int? ItemSerialFac { get; set; }

    /// <summary>
    /// MovSecuencia is int? here but int in InvMovHead, so an item can hold null where the head
    /// always holds a number.
    /// </summary>
    public int? MovSecuencia { get; set; }

    public short CantidadCombo { get; set; }

    /// <summary>
    /// Recno is int? and shares its name with RecnoNavigation, which holds an InvProducto.
    /// </summary>
    public int? Recno { get; set; }

    public int? ClasifImpuestos { get; set; }

    public decimal? ItemRecargo { get; set; }

    public decimal? ItemPorrecargo { get; set; }

    public string AlmaCodigoOrig { get; set; }

    public decimal? PorcAumentoFactTarj { get; set; }

    public int? CodigoBonificacion { get; set; }

    public string ProdReferenciaBonificacion { get; set; }

    public decimal? ItemPorcCoberturaDev { get; set; }

    public int? MobileBoxNumber { get; set; }

    public long? ItemSerialExpress { get; set; }

    public bool? PorcLeyEnPrecio { get; set; }

    public int? MovSecuenciaPedido { get; set; }

    public int? ItemSerialPedido { get; set; }

    public int? ItemLineabonificacion { get; set; }

    public decimal? ItemDespachada { get; set; }

    public int? ItemLineaDespacho { get; set; }

    public bool? BonificacionManual { get; set; }

    public decimal? ItemImporte { get; set; }

    public int? ItemNumerolinea { get; set; }

    /// <summary>
    /// Because these navigations are virtual, EF Core lazy-loading proxies can override them when
    /// such proxies are enabled; otherwise they stay null unless loaded or set.
    /// </summary>
    public virtual InvMovHead MovSecuenciaNavigation { get; set; }

    /// <summary>
    /// The explicit = null gives the same starting value that the other two navigations get by
    /// default.
    /// </summary>
    public virtual InvUnidade IdUnidadNavigation { get; set; } = null;

    public virtual InvProducto RecnoNavigation { get; set; }
}
