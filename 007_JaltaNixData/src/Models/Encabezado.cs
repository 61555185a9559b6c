using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;
/// <summary>
/// El encabezado de la nomina.
/// <para>
/// Dependiendo del tipo de nomina asi es la duracion de dias desde la fecha de inicio.
/// </para>
/// <para>La fecha cierre es el el dia que se cierra la nomina y genera entrada al sistema de contabilidad.</para>
/// </summary>
public partial class Encabezado
{
    /// <summary>
    /// Together with CiaCodigo and TipoSecuencia this identifies a single payroll run.
    /// </summary>
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int TipoSecuencia { get; set; }

    public int TipoDiasFrecuencia { get; set; }

    /// <summary>
    /// Held as a single character; it marks the state of the run.
    /// </summary>
    public char TipoEstado { get; set; }

    public DateOnly FechaInicio { get; set; }

    public DateOnly FechaFinal { get; set; }

    public DateOnly FechaCierre { get; set; }

    /// <summary>
    /// The header totals are stored values and must be kept in step with the detail lines.
    /// </summary>
    public decimal TotalIngresos { get; set; }

    public decimal TotalRetensiones { get; set; }

    public decimal TotalDescuentos { get; set; }

    public DateTime FechaAdd { get; set; }

    public string TipoEntradacnt { get; set; } = null!;

    /// <summary>
    /// Refers to the accounting entry produced when the run is closed.
    /// </summary>
    public string DocumentoEntradacnt { get; set; } = null!;

    public DateOnly FechaPago { get; set; }

    public bool GenerarEntrada { get; set; }

    public decimal TotalAfpPatrono { get; set; }

    public decimal TotalSfsPatrono { get; set; }

    public bool NotasdebitoGeneradas { get; set; }

    /// <summary>
    /// An exchange rate for IdMoneda; amounts in other currencies are converted with it.
    /// </summary>
    public decimal TasaMoneda { get; set; }

    public int IdMoneda { get; set; }

    public bool NominaPagadaBanco { get; set; }
    public virtual ICollection<Comisione> Comisiones { get; set; } = new List<Comisione>();

    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    /// <summary>
    /// Linked to the payroll type through Id.
    /// </summary>
    public virtual TiposNomina IdNavigation { get; set; } = null!;
}
