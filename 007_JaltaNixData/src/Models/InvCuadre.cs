/*
 * Stores one cash count for a cashier at a register: per-denomination fields, totals per payment
 * form, a parallel set of fields ending in c, the difference, and opening and closing details.
 * Short and nullable bool flags mark processing, balancing, passing to accounting and
 * synchronization.
 */
using System;

namespace JaltaNix.Data.Models;

/// <summary>
/// Aqui se guarda el margen de cada operacion que se le hace a la caja
/// </summary>
public partial class InvCuadre
{
    public string CiaCodigo { get; set; } = null!;

    public string CajeCodigo { get; set; } = null!;

    public string CajaCod { get; set; } = null!;

    public string CuadCodigo { get; set; } = null!;

    public string CajeNombre { get; set; } = null!;

    public string Numcen { get; set; } = null!;

    public DateOnly? CuadFecha { get; set; }

    public char CuadCierre { get; set; }

    public decimal CuadSecuencia { get; set; }

    public string CuadNotas { get; set; } = null!;

    /// <summary>
    /// One field per denomination from 2000 down to 1; whether each holds a count or an amount is
    /// not defined here.
    /// </summary>
    public decimal Cuad2000 { get; set; }

    public decimal Cuad1000 { get; set; }

    public decimal Cuad500 { get; set; }

    public decimal Cuad100 { get; set; }

    public decimal Cuad50 { get; set; }

    public decimal Cuad25 { get; set; }

    public decimal Cuad20 { get; set; }

    public decimal Cuad10 { get; set; }

    public decimal Cuad5 { get; set; }

    public decimal Cuad1 { get; set; }

    public decimal CuadEfectivo { get; set; }

    public decimal CuadTarjeta { get; set; }

    public decimal CuadBonos { get; set; }

    public decimal CuadDevolucion { get; set; }

    public decimal CuadRma { get; set; }

    public decimal CuadCheque { get; set; }

    public decimal CuadFondos { get; set; }

    public decimal CuadEfectivoc { get; set; }

    public decimal CuadTarjetac { get; set; }

    public decimal CuadBonosc { get; set; }

    public decimal CuadDevolucionc { get; set; }

    public decimal CuadChequec { get; set; }

    public decimal CuadIngresosc { get; set; }

    public decimal CuadEgresosc { get; set; }

    public decimal CuadCreditoc { get; set; }

    public decimal CuadRmac { get; set; }

    /// <summary>
    /// Stored rather than computed here, so it can disagree with the other fields if they change
    /// after it is set.
    /// </summary>
    public decimal CuadDiferencia { get; set; }

    public decimal CuadVtaconno { get; set; }

    public decimal CuadVtaconsi { get; set; }

    public decimal? CuadOtrmone { get; set; }

    /// <summary>
    /// Short flags, unlike CuadPasadoContabilidad and CuadSincronizado, which are nullable bool.
    /// </summary>
    public short CuadProcesado { get; set; }

    public short CuadCuadrado { get; set; }

    public decimal CuadVentarecarga { get; set; }

    public bool? CuadPasadoContabilidad { get; set; }

    public decimal CuadBonosEmpresariales { get; set; }

    public decimal CuadBonosEmpresarialesc { get; set; }

    public short? CuadClasificacion { get; set; }

    public int? CuadIdcuadreexpress { get; set; }

    /// <summary>
    /// These opening and closing strings have no null! initializer, so a new instance holds null in
    /// them; hours are stored as text.
    /// </summary>
    public string CuadIpcajaexpress { get; set; }

    public bool? CuadSincronizado { get; set; }

    public string CuadPcApertura { get; set; }

    public string CuadAperturaHora { get; set; }

    public string CuadAperturaUsuario { get; set; }

    public int CuadAperturamanualCaja { get; set; }

    public string CuadCierrePc { get; set; }
    public string CuadCierreUsuario { get; set; }

    public string CuadCierreHora { get; set; }

    public decimal? CuadTransfbancarias { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntrecen Cntrecen { get; set; } = null!;

    public virtual InvCajero InvCajero { get; set; } = null!;
}
