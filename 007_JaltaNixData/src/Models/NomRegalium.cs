/*
 * Mutable per-employee record with a company code, a payment date, two decimal amounts, an int Ano
 * and two further string properties, linked to an optional employee.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomRegalium
{
    public string? CiaCodigo { get; set; }

    public string? AÃÂO { get; set; }

    public string? EmpCod { get; set; }

    public string? DepCodigo { get; set; }

    public DateOnly? FecPago { get; set; }

    public decimal TotGanado { get; set; }

    public decimal Regalia { get; set; }

    public int Ano { get; set; }

    /// <summary>
    /// Non-nullable but starts null, unlike the nullable string property near the top.
    /// </summary>
    public string AÃO { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
