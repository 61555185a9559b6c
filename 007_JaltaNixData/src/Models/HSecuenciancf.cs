/*
 * Records emission and expiry dates, optional request and authorization numbers, registration time
 * and user, and flags for active, expired and per-register distribution for a company.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class HSecuenciancf
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public DateOnly FechaEmision { get; set; }

    public DateOnly FechaVencimiento { get; set; }

    public int? NumeroSolicitud { get; set; }

    public int? NumeroAutorizacion { get; set; }

    public DateTime? FechahoraRegistro { get; set; }

    public bool Activa { get; set; }

    /// <summary>
    /// Nothing here ties Vencida to FechaVencimiento; both are stored.
    /// </summary>
    public bool Vencida { get; set; }

    public string? UsuarioRegistro { get; set; }

    public bool DistribuirPorCaja { get; set; }
}
