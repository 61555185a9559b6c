using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class Encabezado
{
    /// <summary>
    /// Run header. Detalle rows hang off it, and IdNavigation links it to the pay-run type.
    /// </summary>
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int TipoSecuencia { get; set; }

    public int TipoDiasFrecuencia { get; set; }

    /// <summary>
    /// TipoEstado is a single character, and its allowed values are not set in this class.
    /// A single-character state; the database default 'A' applies when left as '\0' on insert.
    /// </summary>
    public char TipoEstado { get; set; }

    /// <summary>
    /// FechaInicio and FechaFinal give the period, while FechaPago is the date the run pays out.
    /// Nothing here forces them into any order.
    /// </summary>
    public DateOnly FechaInicio { get; set; }

    public DateOnly FechaFinal { get; set; }

    public DateOnly FechaCierre { get; set; }

    public decimal TotalIngresos { get; set; }

    public decimal TotalRetensiones { get; set; }

    public decimal TotalDescuentos { get; set; }

    /// <summary>
    /// Maps to timestamp without time zone, so the value must not carry Kind Utc.
    /// </summary>
    public DateTime FechaAdd { get; set; }

    public DateOnly FechaPago { get; set; }

    public bool GenerarEntrada { get; set; }

    /// <summary>
    /// total_afp_patrono
    /// </summary>
    public decimal TotalAfpPatrono { get; set; }

    /// <summary>
    /// total_sfs_patrono
    /// </summary>
    public decimal TotalSfsPatrono { get; set; }

    public bool NotasdebitoGeneradas { get; set; }

    /// <summary>
    /// TasaMoneda is the exchange rate that goes with IdMoneda. Run totals are stored as they are,
    /// with no conversion.
    /// </summary>
    public decimal TasaMoneda { get; set; }

    public int IdMoneda { get; set; }

    public bool NominaPagadaBanco { get; set; }

    public string? TipoEntradacnt { get; set; }

    public string? DocumentoEntradacnt { get; set; }

    /// <summary>
    /// Starts as an empty list, so code can add lines before the header is saved without a null
    /// check.
    /// </summary>
    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    /// <summary>
    /// The payroll type this header belongs to, through Id.
    /// </summary>
    public virtual TiposNomina IdNavigation { get; set; } = null!;
}
