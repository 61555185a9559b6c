/*
 * Mutable per-employee record of an amount, an optional date, a balance and notes; Ano is a string
 * here, so it compares as text, not as a number.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomSaldoFavor
{
    public string? CiaCodigo { get; set; }

    public string? Ano { get; set; }

    public string? EmpCod { get; set; }

    public decimal Monto { get; set; }

    public DateOnly? Fecha { get; set; }

    public decimal Balance { get; set; }

    public string? Notas { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
