/*
 * Carries one customer row under CiaCodigo and ClieCodigo, with identity and contact text,
 * location, pricing and credit terms, balances and counts, route order, coordinates and currency.
 * It has no navigation references, so related records are held only as codes such as ZonaCodigo,
 * VendCodigo, CobrCodigo, TermCodigo and PrecCodigo. Several facts appear twice, as text and as an
 * int id, and this type does not keep the two in step.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class CxcCliente
{
    public string? CiaCodigo { get; set; }

    public string? ClieCodigo { get; set; }

    public string? ClieNombre { get; set; }

    public string? CliePropietario { get; set; }

    public string? ClieCedula { get; set; }

    public string? CliePais { get; set; }

    public string? ClieDireccion { get; set; }

    public string? ClieCiudad { get; set; }

    public string? CliePostal { get; set; }

    public string? ClieMail { get; set; }

    public string? ClieTelefonos { get; set; }

    public string? ClieFax { get; set; }

    public string? ClieBeeper { get; set; }

    public string? ClieCelular { get; set; }

    /// <summary>
    /// CliePrecio, ClieCredito, ClieItbis, ClieStatus and the other non-nullable char fields hold
    /// '\0' on a new instance, so an unset flag is neither a letter nor a blank.
    /// </summary>
    public char CliePrecio { get; set; }

    public decimal ClieLimite { get; set; }

    public decimal ClieDescuento { get; set; }

    public string? TipoCxc { get; set; }

    public string? ZonaCodigo { get; set; }

    public string? ClieSubzon { get; set; }

    public string? VendCodigo { get; set; }

    public string? CobrCodigo { get; set; }

    public decimal ClieCondiciones { get; set; }

    public char ClieCredito { get; set; }

    public char ClieItbis { get; set; }

    public char ClieStatus { get; set; }

    public string? ClieContacto { get; set; }

    public string? ClieCuecue { get; set; }

    public decimal ClieBalance { get; set; }

    public string? Usuario { get; set; }

    /// <summary>
    /// UsuaFecha is a DateOnly? here but a string in CxcBanco and CxcCobradore, so the same name
    /// needs different handling in each type.
    /// </summary>
    public DateOnly? UsuaFecha { get; set; }

    public string? ClieNotas { get; set; }

    public string? ClieBuscar { get; set; }

    public string? ClieInuse { get; set; }

    public string? ClieDia { get; set; }

    public string? TermCodigo { get; set; }

    public DateOnly? ClieFuf { get; set; }

    public DateOnly? ClieFup { get; set; }

    public decimal? ClieMup { get; set; }

    public char ClieCheque { get; set; }

    public string? ClieIpintel { get; set; }

    public string? ClieObs4 { get; set; }

    public string? ClieObs5 { get; set; }

    public DateOnly? ClieFupm { get; set; }

    public decimal? ClieMupm { get; set; }

    public decimal ClieUnica { get; set; }

    public decimal ClieAutoriza { get; set; }

    public string? ClieObs1 { get; set; }

    public string? ClieObs2 { get; set; }

    public string? ClieObs3 { get; set; }

    public string? ClieProvincia { get; set; }

    public string? ClieSector { get; set; }

    public string? ClieCuenta1 { get; set; }

    public string? ClieCuenta2 { get; set; }

    public string? ClieCuenta3 { get; set; }

    public string? ClieCuenta4 { get; set; }

    public char Status { get; set; }

    public decimal ClieDistancia { get; set; }

    public decimal ClieFormapago { get; set; }

    public decimal ClieDatacredito { get; set; }

    public decimal ClieNumlocal { get; set; }

    public char ClieTpncf { get; set; }

    public decimal ClieFactpen { get; set; }

    public decimal ClieRebotack { get; set; }

    public decimal ClieContado { get; set; }

    public decimal ClieFrecuepago { get; set; }

    public string? ClieEmpcod { get; set; }

    public DateOnly? ClieFauto { get; set; }

    public short? ClieNcftp { get; set; }

    public string? ClieVisita { get; set; }

    /// <summary>
    /// IdPais, IdProvincia, IdCiudad and IdSector are nullable ints kept beside the text CliePais,
    /// ClieProvincia, ClieCiudad and ClieSector, and either form may be set without the other.
    /// </summary>
    public int? IdPais { get; set; }

    public int? IdProvincia { get; set; }

    public int? IdCiudad { get; set; }

    public int? IdSector { get; set; }

    public string? ClieIdcalle { get; set; }

    /// <summary>
    /// IdTipoCliente, IdClasificacion and IdCategoria are strings despite the Id prefix, while
    /// CodTipoCliente, CodTipoCxc and CodCategoria further down hold int? forms.
    /// </summary>
    public string? IdTipoCliente { get; set; }

    public string? IdClasificacion { get; set; }

    public string? IdCategoria { get; set; }

    public short? ClieTpcliente { get; set; }

    public char? ClieModventas { get; set; }

    public char? ClieFechaueval { get; set; }

    public int? RutaCodigo { get; set; }

    /// <summary>
    /// Orden del cliente en la ruta de cobro
    /// </summary>
    public int ClieOrden { get; set; }

    public int? CodigoTarjeta { get; set; }

    /// <summary>
    /// ClieLatitud and ClieLongitud are strings, so callers must parse them before any numeric use,
    /// and this type enforces no number format.
    /// </summary>
    public string? ClieLatitud { get; set; }

    public string? ClieLongitud { get; set; }

    public int? CantCkDevuelto { get; set; }

    public int? CantFactPendiente { get; set; }

    public string? PrecCodigo { get; set; }

    /// <summary>
    /// OrdenRuta is a required int apart from ClieOrden and defaults to 0, so every customer where
    /// it has not been set shares the same value.
    /// </summary>
    public int OrdenRuta { get; set; }

    public int? CodTipoCliente { get; set; }

    public int? CodTipoCxc { get; set; }

    public int? CodCategoria { get; set; }

    public int IdDescuento { get; set; }

    public int? ClieOferta { get; set; }

    public string? MovAttachmentFile { get; set; }

    public decimal ClieCobertura { get; set; }

    /// <summary>
    /// ClieAseguradora is a required bool, while nearby flags such as ClieInternacional and
    /// ClieSinrestricciones are nullable and need a null case.
    /// </summary>
    public bool ClieAseguradora { get; set; }

    public string? ClieRazonsocial { get; set; }

    public bool? ClieInternacional { get; set; }

    public bool ClieCkfuturista { get; set; }

    public short ClieTipoVenta { get; set; }

    public bool ClieNocomision { get; set; }

    public string? CliePosicion { get; set; }

    public bool? UsaControlContenedores { get; set; }

    public decimal? CliePorcomision { get; set; }

    public int? ClieDatacreditoestado { get; set; }

    public int? ClieFrecuenciavisita { get; set; }

    public string? CliePasaporte { get; set; }

    public bool? ClieAplicarmoraporatraso { get; set; }

    /// <summary>
    /// Required, so a new instance holds currency id 0 until it is set, just as IdDescuento does.
    /// </summary>
    public int IdMoneda { get; set; }

    public DateOnly? ClieFechanacimiento { get; set; }

    public DateOnly? ClieFechaCarnetRegimenEspecial { get; set; }

    public bool? ClieSinrestricciones { get; set; }

    public int? IdMercadista { get; set; }
}
