/*
 * Holds one product row as a plain property bag: every member is an auto-property with no logic,
 * so values are stored and returned exactly as set. The class is partial, so another declaration
 * of the same class can add further members. It links to other types in two places: the
 * DevolucionDetalles collection, and the IdUnidadNavigation reference to an InvUnidade, whose
 * InvProductos collection points back. On a new instance, value-type members hold zero, '\0' or
 * false, while strings and nullable members hold null.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class InvProducto
{
    /// <summary>
    /// InvUnidadest also has string CiaCodigo and ProdReferencia members, so code can match a unit
    /// row to a product by comparing both values.
    /// </summary>
    public string? CiaCodigo { get; set; }

    public string? ProdCodigo { get; set; }

    /// <summary>
    /// ProdReferenciaPadre and ProdRefprodinv are also plain strings, and nothing in this class
    /// keeps them consistent with this value.
    /// </summary>
    public string? ProdReferencia { get; set; }

    public string? Prod2daref { get; set; }

    public string? ProdNombre { get; set; }

    public string? ProdMarca { get; set; }

    public string? ProdUso { get; set; }

    public string? ProdUnidad { get; set; }

    public string? ProdUbica { get; set; }

    /// <summary>
    /// Nothing ties this to ProdMinima. Each setter accepts any decimal, including a negative value
    /// or a minimum above the maximum.
    /// </summary>
    public decimal ProdMaxima { get; set; }

    public decimal ProdMinima { get; set; }

    public string? ProdCodbarra { get; set; }

    public string? DepaCodigo { get; set; }

    public string? SdepaCodigo { get; set; }

    public decimal ProdVtamaxima { get; set; }

    public decimal ProdVtaminima { get; set; }

    public string? ProdMdgarantia { get; set; }

    public string? ProdMgarantiav { get; set; }

    /// <summary>
    /// A non-nullable char starts as '\0', not as a letter. A fresh instance therefore matches no
    /// letter comparison until every char setting like this one is assigned.
    /// </summary>
    public char ProdItbis { get; set; }

    public char ProdInventario { get; set; }

    public char ProdSerial { get; set; }

    public char ProdStatus { get; set; }

    public char ProdScontado { get; set; }

    public char ProdDevolucion { get; set; }

    public char ProdVenta { get; set; }

    public char ProdNeto { get; set; }

    public char ProdOferta { get; set; }

    public char ProdImportacion { get; set; }

    public decimal ProdOfertad { get; set; }

    public decimal ProdOfertah { get; set; }

    public decimal ProdGarantia { get; set; }

    public decimal ProdGarantiac { get; set; }

    public decimal ProdComision { get; set; }

    public decimal ProdCosinicial { get; set; }

    public decimal ProdCospromed { get; set; }

    public decimal ProdCosultimo { get; set; }

    public decimal ProdCostofob { get; set; }

    public decimal ProdCostofobp { get; set; }

    public decimal ProdCostotasa { get; set; }

    public decimal ProdExistenciai { get; set; }

    public decimal ProdExistencia { get; set; }

    public decimal ProdExistenciar { get; set; }

    public decimal ProdExistenciae { get; set; }

    public decimal ProdPedida { get; set; }

    public decimal ProdOrdenada { get; set; }

    /// <summary>
    /// The first four price slots are non-nullable and read 0 when unset. ProdPrecio5 further down
    /// is nullable, so code covering all five must handle a missing fifth value.
    /// </summary>
    public decimal ProdPrecio1 { get; set; }

    public decimal ProdPrecio2 { get; set; }

    public decimal ProdPrecio3 { get; set; }

    public decimal ProdPrecio4 { get; set; }

    /// <summary>
    /// These four DateOnly? values keep null separate from any real date, and they carry no time of
    /// day.
    /// </summary>
    public DateOnly? ProdFecha1 { get; set; }

    public DateOnly? ProdFecha2 { get; set; }

    public DateOnly? ProdFecha3 { get; set; }

    public DateOnly? ProdFecha4 { get; set; }

    public decimal ProdReba1 { get; set; }

    public decimal ProdReba2 { get; set; }

    public decimal ProdReba3 { get; set; }

    public decimal ProdBene1 { get; set; }

    public decimal ProdBene2 { get; set; }

    public decimal ProdBene3 { get; set; }

    public decimal ProdBene4 { get; set; }

    public DateOnly? ProdFuc { get; set; }

    public DateOnly? ProdFuv { get; set; }    

    /// <summary>
    /// There are nine separate decimal properties rather than a collection, so code that totals or
    /// loops over them must name each one.
    /// </summary>
    public decimal ProdAlmacen1 { get; set; }

    public decimal ProdAlmacen2 { get; set; }

    public decimal ProdAlmacen3 { get; set; }

    public decimal ProdAlmacen4 { get; set; }

    public decimal ProdAlmacen5 { get; set; }

    public decimal ProdAlmacen6 { get; set; }

    public decimal ProdAlmacen7 { get; set; }

    public decimal ProdAlmacen8 { get; set; }

    public decimal ProdAlmacen9 { get; set; }

    /// <summary>
    /// ProdVence and ProdVencimiento are set independently. Nothing here clears or requires the
    /// date based on the char.
    /// </summary>
    public char ProdVence { get; set; }

    public DateOnly? ProdVencimiento { get; set; }

    public decimal ProdEmpaque { get; set; }

    /// <summary>
    /// These are shorts, not bools, so any value from -32768 to 32767 can be stored.
    /// </summary>
    public short ProdPagado { get; set; }

    public short ProdPapeles { get; set; }

    public short ProdConsignacion { get; set; }

    public decimal ProdConsig { get; set; }

    public decimal ProdVconsig { get; set; }

    public decimal ProdVtaconsig { get; set; }

    public decimal ProdConduce { get; set; }

    public DateOnly? ProdRobado { get; set; }

    public decimal ProdSemana { get; set; }

    public DateOnly? ProdFechasem { get; set; }

    public decimal ProdVentacons { get; set; }

    public decimal ProdPeso { get; set; }

    public string? ProdUbica2 { get; set; }

    public decimal ProdOrdencompra { get; set; }

    public decimal ProdVolumen { get; set; }

    public decimal ProdEmpacable { get; set; }

    public decimal ProdVolcont { get; set; }

    /// <summary>
    /// A nullable char has three states: null, '\0' and any letter. Code that tests it must decide
    /// how to treat null.
    /// </summary>
    public char? ProdClasificacion { get; set; }

    public decimal? ProdCosmed { get; set; }

    public decimal? ProdFactor { get; set; }

    public string? Clave { get; set; }

    public string? ProdUsuario { get; set; }

    /// <summary>
    /// The five quantity slots and the five ProdPrecan slots below are all nullable, unlike the
    /// four non-nullable ProdPrecio slots.
    /// </summary>
    public decimal? ProdCantidad1 { get; set; }

    public decimal? ProdCantidad2 { get; set; }

    public decimal? ProdCantidad3 { get; set; }

    public decimal? ProdCantidad4 { get; set; }

    public decimal? ProdCantidad5 { get; set; }

    public decimal? ProdPrecio5 { get; set; }

    public char? ProdTiposer { get; set; }

    public string? ProdMemo { get; set; }

    public char? ProdNetodetalle { get; set; }

    public decimal? ProdPrecan1 { get; set; }

    public decimal? ProdPrecan2 { get; set; }

    public decimal? ProdPrecan3 { get; set; }

    public decimal? ProdPrecan4 { get; set; }

    public decimal? ProdPrecan5 { get; set; }

    public string? ProdCompatibilidad { get; set; }

    /// <summary>
    /// These three ids are non-nullable ints, so an unset one reads 0 rather than null. IdUnidad is
    /// the value that pairs with IdUnidadNavigation at the end of the class.
    /// </summary>
    public int IdMarca { get; set; }

    public int IdUnidad { get; set; }

    public int IdUbicacion { get; set; }

    public string? ProdColor { get; set; }

    public decimal? ProdExistenciars { get; set; }

    public string? ProdFactura { get; set; }

    public string? ProdSuplidor { get; set; }

    public int? ProdPormayor { get; set; }

    public int? ProdBono { get; set; }

    public decimal? ProdVbono { get; set; }

    public int? ProdSbono { get; set; }

    public decimal? ProdDescuento { get; set; }

    public decimal? ProdCostocif { get; set; }

    public string? ProdAlmini { get; set; }

    public string? ProdNota { get; set; }

    public string? ProdImagen { get; set; }

    public string? ProdDetordenc { get; set; }

    public int Recno { get; set; }

    public string? ProdOrigen { get; set; }

    public short? PuntosTarjeta { get; set; }

    public short? ProdDigitacant { get; set; }

    public short? ProdPesado { get; set; }

    public string? ProdRefprodinv { get; set; }

    public string? SuplCodigo { get; set; }

    public string? OriCodigo { get; set; }

    public string? IdGrupo { get; set; }

    public string? IdFabricante { get; set; }

    public string? IdTipoProducto { get; set; }

    public string? ProdImagen1 { get; set; }

    public string? ProdImagen2 { get; set; }

    public string? ProdImagen3 { get; set; }

    public string? ProdImagen4 { get; set; }

    public char? ProdFraccionado { get; set; }

    public decimal? ProdApartado { get; set; }

    public decimal? ProdCosmercado { get; set; }

    public decimal? ProdReservada { get; set; }

    public short ProdXproduccion { get; set; }

    public short ProdFacturarsinprecio { get; set; }

    public int IdUndpresentacion { get; set; }

    public decimal ProdTonelaje { get; set; }

    public short ProdFactdebajocosto { get; set; }

    public int? CodTipoProducto { get; set; }

    public int? CodClasificacion { get; set; }

    public int? CodSubclas { get; set; }

    public int? CodFamilia { get; set; }

    public int CodFabricante { get; set; }

    public int CodSuplidor { get; set; }

    public int ProdPedfijo { get; set; }

    public int? CodigoAuditoria { get; set; }

    public int ProdClasifImpuesto { get; set; }

    public decimal? ProdMontoBoletas { get; set; }

    public short? ProdCantBoletas { get; set; }

    public short ProdWeb { get; set; }

    /// <summary>
    /// A bool? distinguishes unset (null) from false, so a check such as == true treats both null
    /// and false as off.
    /// </summary>
    public bool? ProdDeServicio { get; set; }

    public decimal? ProdFactorImportacion { get; set; }

    public decimal? ProdGastoImportacion { get; set; }

    public bool? ProdPagaimpuestoplaca { get; set; }

    public short ProdFormato { get; set; }

    public string? ProdReferenciaPadre { get; set; }

    public int? ColorId { get; set; }

    public int? TamanoId { get; set; }

    public bool ProdEsPadre { get; set; }

    /// <summary>
    /// This is the only DateTime here. Unlike the DateOnly members, it keeps the time of day.
    /// </summary>
    public DateTime? LastSaleDatetime { get; set; }

    public bool? ProdMandatorio { get; set; }

    public string? ProdDescripcionaduana { get; set; }

    public decimal? ProdPrecioaduana { get; set; }

    public int? IdUbicacion2 { get; set; }

    public bool? ProdImpgarantia { get; set; }

    public bool? ProdNogeneraOrdencompra { get; set; }

    public string? ProdRefsuplidor { get; set; }

    public string? ProdDescripcionsuplidor { get; set; }

    public decimal? ProdCbm { get; set; }

    public string? ProdRegistroSanitario { get; set; }

    public string? ProdRegistroIndustrial { get; set; }

    /// <summary>
    /// ProdControlarLote is nullable while ProdControlarSeriales below is a plain bool. A char
    /// ProdSerial also exists, and nothing here keeps the three aligned.
    /// </summary>
    public bool? ProdControlarLote { get; set; }

    public short ProdDiasBloqueoVencimiento { get; set; }

    public bool ProdControlarSeriales { get; set; }

    /// <summary>
    /// The partida is stored as a decimal, while ProdSubpartidaarancelaria below is a string, so
    /// the two cannot be compared without conversion.
    /// </summary>
    public decimal ProdPartidaArancelaria { get; set; }

    public decimal ProdPorcientoGravamen { get; set; }

    public string? ProdSubpartidaarancelaria { get; set; }

    /// <summary>
    /// ProdItbiscompras is a nullable char, kept apart from the non-nullable ProdItbis, and either
    /// can be set without the other.
    /// </summary>
    public char? ProdItbiscompras { get; set; }

    public int? IdUnidadCompra { get; set; }

    public int? IdUnidadInventario { get; set; }

    public int? IdUnidadDistribucion { get; set; }

    public bool ProdControlado { get; set; }

    public bool PermitirVenderDebajoMargenEstablecido { get; set; }
    /// <summary>
    /// The collection starts as an empty List, so a new product exposes an empty collection rather
    /// than null. The public setter still lets callers replace it.
    /// </summary>
    public virtual ICollection<DevolucionDetalle> DevolucionDetalles { get; set; } = new List<DevolucionDetalle>();
    /// <summary>
    /// This references the InvUnidade row, whose InvProductos collection is the other side. It
    /// starts null on a new instance, so code that reads it must handle null until it is assigned
    /// or loaded.
    /// </summary>
    public virtual InvUnidade IdUnidadNavigation { get; set; } = null;
}
