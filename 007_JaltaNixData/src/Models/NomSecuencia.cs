/*
 * Per-company settings record: three string sequence fields, a run of decimal counters, bank and
 * account strings, and many short-typed switches and decimal factors, with an optional company
 * reference; nothing here applies the settings.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomSecuencia
{
    public string? CiaCodigo { get; set; }

    public string? SecSem { get; set; }

    public string? SecQuin { get; set; }

    public string? SecMen { get; set; }

    /// <summary>
    /// The counters are decimal, not int, so values past int.MaxValue still fit.
    /// </summary>
    public decimal SecEmp { get; set; }

    public decimal SecIsr { get; set; }

    public decimal SecPrest { get; set; }

    public decimal SecPagp { get; set; }

    public decimal SecFact { get; set; }

    public decimal SecPagf { get; set; }

    public decimal SecPagcoop { get; set; }

    public decimal SecPcoop { get; set; }

    public decimal SecAhod { get; set; }

    public decimal SecRaho { get; set; }

    public decimal SecAfp { get; set; }

    public decimal DesgMax { get; set; }

    public string? TipNom { get; set; }

    public string? CueBanco { get; set; }

    public string? NomBanco { get; set; }

    public string? CueGrupo { get; set; }

    public string? BancCodigo { get; set; }

    public string? TiptracntNomina { get; set; }

    public bool? ImpEstadoCuenta { get; set; }

    public decimal SalarioMinimoCotizable { get; set; }

    public decimal CantPagosSalcotizable { get; set; }

    /// <summary>
    /// Switches are short, not bool, so values beyond the ones callers test for are possible, and
    /// the unset value is 0.
    /// </summary>
    public short LiqManual { get; set; }

    /// <summary>
    /// Inside this class the bare name Decimal refers to this short property, not System.Decimal;
    /// the lowercase decimal keyword is unaffected, which is why the other fields still compile.
    /// </summary>
    public short Decimal { get; set; }

    public int FormatoVolantes { get; set; }

    public int ImpresionVolantes { get; set; }

    public int DiasOcioVac { get; set; }

    public short PagoVacaciones { get; set; }

    public short MostrarEmpVacNomina { get; set; }

    public short AplicarComision { get; set; }

    public short AplicarHorasExtras { get; set; }

    /// <summary>
    /// These factors default to 0 on a new instance, so any code dividing by one of them must
    /// handle 0.
    /// </summary>
    public decimal CalculoSalarioDiario { get; set; }

    public decimal CalculoSalarioHora { get; set; }

    public decimal CalculoSalarioHoraExtra { get; set; }

    public decimal CalculoSalarioHoraNoct { get; set; }

    public decimal CalculoSalarioHoraExtraord { get; set; }

    public short AplicarAfp { get; set; }

    public short AplicarHorasNocturnas { get; set; }

    public short MostrarDecimales { get; set; }

    public short FormatoEntrada { get; set; }

    public short AplicarSfs { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }
}
