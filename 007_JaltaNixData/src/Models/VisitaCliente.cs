using System;

namespace JaltaNix.Data.Models;

public partial class VisitaCliente
{
    public int Id { get; set; }

    /// <summary>
    /// Código de la Compania
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Código Del Cliente
    /// </summary>
    public string ClieCodigo { get; set; } = null!;

    /// <summary>
    /// Fecha Cuando Se Realiza La Visita
    /// </summary>
    public DateOnly Fecha { get; set; }

    /// <summary>
    /// Hora Inicio de la visita
    /// </summary>
    public TimeOnly HoraInicio { get; set; }

    /// <summary>
    /// hora final de la visita
    /// </summary>
    public TimeOnly? HoraFin { get; set; }

    /// <summary>
    /// Elapsed time kept as a time of day, so it cannot hold a span of 24 hours or more.
    /// </summary>
    public TimeOnly? TiempoTranscurrido { get; set; }

    /// <summary>
    /// Flag for the start or end of a visit; its values are not named here.
    /// </summary>
    public bool InicioFin { get; set; }

    /// <summary>
    /// Delivery person kept as an id with no navigation.
    /// </summary>
    public int IdRepartidor { get; set; }

    /// <summary>
    /// Every visit belongs to one settlement.
    /// </summary>
    public int IdLiquidacion { get; set; }

    public virtual Liquidacion IdLiquidacionNavigation { get; set; } = null!;
}
