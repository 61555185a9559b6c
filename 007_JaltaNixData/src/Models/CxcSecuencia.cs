/*
 * Holds one row of numeric values per company, almost all decimal, plus a char, a string Numcen
 * and a required SisCompania reference. Nothing here changes these values, so any advance of them
 * happens in code that updates the row.
 */
namespace JaltaNix.Data.Models;

public class CxcSecuencia
{
    public string CiaCodigo { get; set; } = null!;

    public decimal SecClientesOld { get; set; }

    public string SecComision { get; set; } = null!;

    public decimal SecOtroscobros { get; set; }

    public decimal SecRingresos { get; set; }

    public decimal SecNcreditos { get; set; }

    public decimal SecNdebitos { get; set; }

    public decimal SecDepositos { get; set; }

    public decimal SecEgresos { get; set; }

    public decimal SecSolicitud { get; set; }

    public decimal SecAsignarcob { get; set; }

    public decimal SecCobfuturos { get; set; }

    public decimal SecLetra { get; set; }

    public char BackUni { get; set; }

    public decimal Descmax { get; set; }

    public decimal Diasmax { get; set; }

    public decimal Ncfdescri { get; set; }

    public decimal SecRingresos5 { get; set; }

    public decimal SecLetras5 { get; set; }

    public string Numcen { get; set; } = null!;

    /// <summary>
    /// SecEndorso is a non-nullable decimal and SecEndoso is a separate decimal?. They are distinct
    /// properties with nearly the same name, so a change must target the intended one.
    /// </summary>
    public decimal SecEndorso { get; set; }

    public decimal? SecEndoso { get; set; }

    public int? SecAdelantos { get; set; }

    public decimal SecSolicitudp { get; set; }

    public decimal? SecBonosTarpref { get; set; }

    public decimal? SecTransfTarpref { get; set; }

    public decimal SecEntregack { get; set; }

    public decimal SecAplanticipos { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
