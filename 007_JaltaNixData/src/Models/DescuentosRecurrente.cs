/*
 * Holds one DescuentosRecurrente entry per employee, with Monto, MontoTotal and Balance, a
 * required start date and an optional end date. It has required company, employee and
 * TiposDescuento references. Nothing here lowers Balance by Monto, and a null FechaFinal stores no
 * end date.
 */
using System;

namespace JaltaNix.Data.Models;

public class DescuentosRecurrente
{
    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public int TipoNominaId { get; set; }

    public int TipoDescuentoId { get; set; }

    public decimal Monto { get; set; }

    public DateOnly FechaInicial { get; set; }

    public DateOnly? FechaFinal { get; set; }

    public decimal MontoTotal { get; set; }

    public decimal Balance { get; set; }

    public int RecurrenciaId { get; set; }

    public string? Notas { get; set; }

    public int Serial { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposDescuento TipoDescuento { get; set; } = null!;
}
