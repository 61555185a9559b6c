/*
 * Records an amount discounted from an employee's balance in favor; every key and value is
 * nullable except Indice, so a row may lack any of them.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class DetalleSaldoFavor
{
    public int? IdSaldoFavor { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public decimal? MontoDescontado { get; set; }

    public int? Id { get; set; }

    public int? TipoSecuencia { get; set; }

    public DateTime? Registro { get; set; }
    public DateOnly? Fecha { get; set; }
    public Int32 Indice { get; set; }

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
