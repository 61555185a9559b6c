/*
 * Defines InvMovHeadx as a data-only entity with no methods and no navigation properties, so it
 * links to other rows only through values that its users match themselves. It opens with the same
 * CiaCodigo, MovTransaccion and MovCodigo fields as InvMovHead and shares many other names with
 * it. Several of those shared names have different types here, so moving values between the two
 * classes needs a conversion for each such field.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class InvMovHeadx
{
    /// <summary>
    /// As in InvMovHead, = null! only silences nullability checks, and a new instance holds null
    /// here until the value is set.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public char MovTransaccion { get; set; }

    public string MovCodigo { get; set; } = null!;

    public DateOnly? MovFecha { get; set; }

    public string? MovCliesupl { get; set; }

    public string? MovCliesupln { get; set; }

    public string? MovCliesupld { get; set; }

    public string? MovCliesuplt { get; set; }

    public string? MovCliesuplc { get; set; }

    public DateOnly? MovFechaf { get; set; }

    public decimal MovBruto { get; set; }

    public decimal MovItbis { get; set; }

    public decimal MovItbisp { get; set; }

    public decimal MovDescuento { get; set; }

    public decimal MovDescuentop { get; set; }

    public decimal MovFlete { get; set; }

    public decimal MovTasa { get; set; }

    public char MovTipoben { get; set; }

    public decimal MovMonto { get; set; }

    public string? MovAtencion { get; set; }

    public string? MovNotas1 { get; set; }

    public string? MovNotas2 { get; set; }

    public char MovCrecon { get; set; }

    public decimal MovCondiciones { get; set; }

    public char MovStatus { get; set; }

    public string? VendCodigo { get; set; }

    public string? ProyCodigo { get; set; }

    public string? MovPedido { get; set; }

    public decimal MovAnticipo { get; set; }

    public char MovPrecio { get; set; }

    public string? MovDestino { get; set; }

    public string? MovUsuario { get; set; }

    public string? MovFechah { get; set; }

    public string? MovAlmacen1 { get; set; }

    public string? FactCodigo { get; set; }

    public string? Numcen { get; set; }

    public char MovEtapa { get; set; }

    public string? MovAlmorigen { get; set; }

    public string? MovAlmdestino { get; set; }

    public char MovAutoriza { get; set; }

    /// <summary>
    /// MovReferenciacnt is string? here but a non-nullable string in InvMovHead.
    /// </summary>
    public string? MovReferenciacnt { get; set; }

    public decimal MovEnviado { get; set; }

    public string? MovCliesuple { get; set; }

    public string? VehPlaca { get; set; }

    public string? VehFicha { get; set; }

    public short? MovProcede { get; set; }

    public string? MovProforma { get; set; }

    public string? MovPagfactura { get; set; }

    public short? MovFormapago { get; set; }

    public string TconCodigo { get; set; }

    public decimal? MovMontoAbono { get; set; }

    public char? MovPormayor { get; set; }

    public char? MovEstado { get; set; }

    public string? MovNcf { get; set; }

    /// <summary>
    /// MovAutorizado is bool? here, while InvMovHead declares a char with the same name; a char
    /// flag and a three-state bool cannot be assigned to each other directly.
    /// </summary>
    public bool? MovAutorizado { get; set; }

    /// <summary>
    /// MovNcftp is char? here but a plain char in InvMovHead, so a null here has no direct
    /// counterpart there.
    /// </summary>
    public char? MovNcftp { get; set; }

    public string? MovChequen { get; set; }

    /// <summary>
    /// MovBalance is a non-null decimal that defaults to 0m, the reverse of InvMovHead, where it is
    /// decimal?.
    /// </summary>
    public decimal MovBalance { get; set; }

    public bool? MovConfirmada { get; set; }

    public string? CodigoRepartidor { get; set; }

    public string? MovTarjetaNumero { get; set; }

    public short MovTipoItbis { get; set; }

    public int MovSecuencia { get; set; }

    /// <summary>
    /// TipoServicio, TipoVehiculo, IdMarca, IdModelo and IdColor are non-nullable ints, so an unset
    /// one reads as 0 rather than null.
    /// </summary>
    public int TipoServicio { get; set; }

    public int TipoVehiculo { get; set; }

    public int IdMarca { get; set; }

    public int IdModelo { get; set; }

    public int IdColor { get; set; }

    public decimal VehKilometraje { get; set; }

    /// <summary>
    /// Year is nullable, unlike the ints just above it.
    /// </summary>
    public int? Year { get; set; }

    public string CuneroId { get; set; }

    public string MovBanco { get; set; }

    public DateOnly? MovFechacarta { get; set; }

    public int? CodigoTarpref { get; set; }

    public short DiasGarantia { get; set; }

    public decimal MovCheque { get; set; }

    public decimal MovEfectivo { get; set; }

    public string MovBancoc { get; set; }

    /// <summary>
    /// The MovFechaHora fields are DateTime? and keep a time of day, unlike the DateOnly? MovFecha
    /// and MovFechaf. This type does not fix DateTime's Kind, so whether a value is local or UTC
    /// depends on the code that fills it.
    /// </summary>
    public DateTime? MovFechaHoraCreado { get; set; }

    public DateTime? MovFechaHoraInicio { get; set; }

    public DateTime? MovFechaHoraFinal { get; set; }

    public DateTime? MovFechaHoraWebservice { get; set; }

    public DateTime? MovFechaHoraRecibido { get; set; }

    /// <summary>
    /// MovLongitud and MovLatitud are strings, so any numeric use needs parsing and a check for
    /// empty or non-numeric text.
    /// </summary>
    public string MovLongitud { get; set; }

    public string MovLatitud { get; set; }

    public int SerialPda { get; set; }

    public string DespaCodigo { get; set; }

    public short? MovCargado { get; set; }

    /// <summary>
    /// CargadoFecha and EntregadoFecha are strings rather than dates and need parsing before they
    /// can be compared.
    /// </summary>
    public string CargadoFecha { get; set; }

    public string EntregadoFecha { get; set; }

    public string Cedula { get; set; }

    public string MovCliesuplr { get; set; }

    public string MovNota { get; set; }

    public int IdTransportista { get; set; }

    public decimal MovTarjeta { get; set; }

    public string MovTarjetaBanco { get; set; }

    public bool? ItbisExonerado { get; set; }

    public int? IdMoneda { get; set; }

    public int? IdRequisicion { get; set; }

    public int? IdOrdenTrabajo { get; set; }

    /// <summary>
    /// IdClasificacionVentas differs in both spelling and nullability from InvMovHead's
    /// IdClasificacionVenta.
    /// </summary>
    public int? IdClasificacionVentas { get; set; }

    public string Placa { get; set; }

    public string EmpCodPlaca { get; set; }

    public string NombreChoferPlaca { get; set; }

    public string CodigoSuplidorPlaca { get; set; }

    public string PermisoAmbiental { get; set; }

    public bool? MovActualizando { get; set; }

    public string CodigoTransferencia { get; set; }

    public int IdWebservices { get; set; }

    public string CiaOrigen { get; set; }

    public int? IdEvento { get; set; }

    public int? IdSdm { get; set; }

    public int? CantidadDetalle { get; set; }

    public int? IdLicitacion { get; set; }

    public bool? MovHasidoimprimida { get; set; }
}
