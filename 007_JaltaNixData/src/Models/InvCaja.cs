/*
 * Holds the configuration of one cash register for a company: codes, name, printers and formats,
 * serial and fiscal ports, connected card terminals, accepted payment forms, accounts and
 * electronic invoicing. Many options are short rather than bool, so their values are not limited
 * to two states by this class.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class InvCaja
{
    public string CiaCodigo { get; set; } = null!;

    public string CajaCod { get; set; } = null!;

    public string CajaNom { get; set; } = null!;

    public string CajaCodusancf { get; set; } = null!;

    public string CajaCodusanota { get; set; } = null!;

    public string CajaCodusasec { get; set; } = null!;

    public DateOnly? CajaFecha { get; set; }

    /// <summary>
    /// Single-character status; an unset char is '\0', not any active or inactive letter.
    /// </summary>
    public char CajaAct { get; set; }

    public string Impresora { get; set; } = null!;

    /// <summary>
    /// This and the following short options have no allowed values defined in this class; a new
    /// instance has them all at zero.
    /// </summary>
    public short CajaSetcajon { get; set; }

    public short CajaImprimefcr { get; set; }

    public short CajaImprimefco { get; set; }

    public short CajaFormapago { get; set; }

    public short CajaCopiasfcr { get; set; }

    public short CajaCopiasfco { get; set; }

    public short CajaConfncf { get; set; }

    public short CajaImprimencf { get; set; }

    public short CajaTiponcfdefault { get; set; }

    public short CajaConfnotapie { get; set; }

    public short CajaConfsecft { get; set; }

    public short CajaConfimpresion { get; set; }

    /// <summary>
    /// Null when no maximum is set, which differs from a maximum of zero.
    /// </summary>
    public decimal? CajaMaxventaespera { get; set; }

    public string CajaAlmacen { get; set; } = null!;

    public short? CajaTipoprinter { get; set; }

    public short? CajaFiscal { get; set; }

    public char? InvPrecioventaexpress { get; set; }

    public string Numcen { get; set; } = null!;

    public string Cuecue { get; set; } = null!;

    public string CajaClientecontado { get; set; } = null!;

    public short CajaUsadoslineas { get; set; }

    public short CajaUsapartado { get; set; }

    public short CajaColshojarollo { get; set; }

    public short CajaCajonConexion { get; set; }

    public string CajaFormatoimp { get; set; } = null!;

    public short CajaPuertoserie { get; set; }

    public int Codigo { get; set; }

    public short CajaImporteNeto { get; set; }

    public short CajaFormatoTirilla { get; set; }

    public short CajaPuertofiscal { get; set; }

    public short CajaBalanzaelectronica { get; set; }

    public short? CajaLogofiscal { get; set; }

    public short CajaPorcientosi { get; set; }

    public int CajaMarcaimpresora { get; set; }

    /// <summary>
    /// CajaIp may be null while Ip is required; both hold an address as text and nothing keeps them
    /// in step.
    /// </summary>
    public string? CajaIp { get; set; }

    public bool CajaPosConectado { get; set; }

    public bool CajaImprimirVoucherPos { get; set; }

    public string Ip { get; set; } = null!;

    public int? CajaSeccuadreexpress { get; set; }

    public bool CajaPosConectadoAzul { get; set; }

    public short CajaCopiasVoucher { get; set; }

    /// <summary>
    /// Each payment form has its own flag; all five are false on a new instance.
    /// </summary>
    public bool CajaPagoEfectivo { get; set; }

    public bool CajaPagoTarjeta { get; set; }

    public bool CajaPagoCheque { get; set; }

    public bool CajaPagoBono { get; set; }

    public bool CajaPagoDocumentos { get; set; }

    public bool CajaPosConectadoVisanet { get; set; }

    public short? CajaUsardevDevBono { get; set; }

    public bool? CajaAplicacobertura { get; set; }

    public string FormatoFacturaCr { get; set; } = null!;

    public string FormatoFacturaCo { get; set; } = null!;

    public string ImpresoraFacturaCr { get; set; } = null!;

    public string ImpresoraFacturaCo { get; set; } = null!;

    public string CajaFormatoVoucher { get; set; } = null!;

    public short TipoVentasPermitidos { get; set; }

    public string CajaCuentafaltantesobrante { get; set; } = null!;

    public int? CajaVelocidadpuerto { get; set; }

    public int? CajaNumerocajonif { get; set; }

    public bool? CajaNousarporley { get; set; }

    /// <summary>
    /// AzulApiversion is nullable while the two Azul strings that follow are required.
    /// </summary>
    public int? AzulApiversion { get; set; }

    public string AzulIncoming { get; set; } = null!;

    public string AzulOutgoing { get; set; } = null!;

    /// <summary>
    /// Nullable, so null, false and true are three states callers must handle.
    /// </summary>
    public bool? CajaFacturacionelectronica { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
