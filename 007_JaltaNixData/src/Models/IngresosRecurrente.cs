/*
 * Describes a recurring income for an employee under a payroll type: amount, start and optional
 * end dates, total and remaining balance, price, optional hours and a serial.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class IngresosRecurrente
{
    public int TipoNominaId { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public int TipoIngresoId { get; set; }

    public decimal Monto { get; set; }

    public DateOnly FechaInicial { get; set; }

    /// <summary>
    /// Null when no end date is set; nothing here checks that it falls after FechaInicial.
    /// </summary>
    public DateOnly? FechaFinal { get; set; }

    public decimal MontoTotal { get; set; }

    public decimal Balance { get; set; }

    public int RecurrenciaId { get; set; }

    public string? Notas { get; set; }

    public decimal Precio { get; set; }

    public decimal? Horas { get; set; }

    public int Serial { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposIngreso TipoIngreso { get; set; } = null!;
}
