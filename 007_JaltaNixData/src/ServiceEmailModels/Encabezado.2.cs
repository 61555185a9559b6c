using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class Encabezado
{
    public string CiaCodigo { get; set; } = null!;

    public int Id { get; set; }

    public int TipoSecuencia { get; set; }

    public string? DocumentoEntradacnt { get; set; }

    /// <summary>
    /// Maps to timestamp without time zone, so the value must not carry Kind Utc.
    /// </summary>
    public DateTime FechaAdd { get; set; }

    public DateOnly FechaCierre { get; set; }

    public DateOnly FechaFinal { get; set; }

    public DateOnly FechaInicio { get; set; }

    public DateOnly FechaPago { get; set; }

    public bool GenerarEntrada { get; set; }

    public int IdMoneda { get; set; }
    
    
    public bool NominaPagadaBanco { get; set; }

    public bool NotasdebitoGeneradas { get; set; }

    public decimal TasaMoneda { get; set; }

    public int TipoDiasFrecuencia { get; set; }

    public string? TipoEntradacnt { get; set; }

    /// <summary>
    /// A single-character state; the database default 'A' applies when left as '\0' on insert.
    /// </summary>
    public char TipoEstado { get; set; }

    /// <summary>
    /// total_afp_patrono
    /// </summary>
    public decimal TotalAfpPatrono { get; set; }

    public decimal TotalDescuentos { get; set; }

    public decimal TotalIngresos { get; set; }

    public decimal TotalRetensiones { get; set; }

    /// <summary>
    /// total_sfs_patrono
    /// </summary>
    public decimal TotalSfsPatrono { get; set; }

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
