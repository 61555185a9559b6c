/*
 * Sets an amount to discount from an employee for the invoice given by FactCodigo and FactPagare,
 * starting on FechaInicio; it has no references to related objects.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class FacturasDescuento
{
    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public string FactCodigo { get; set; } = null!;

    public string FactPagare { get; set; } = null!;

    public DateOnly FechaInicio { get; set; }

    public decimal MontoDescontar { get; set; }

    public string Numcen { get; set; } = null!;
}
