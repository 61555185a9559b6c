namespace JaltaNix.Data.ServiceEmailModels;

public partial class NominaNotificacionHistorial
{
    /// <summary>
    /// One row per pay run and status event. NotificacionProcesada marks whether the event has been
    /// handled.
    /// </summary>
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    public char EstadoNomina { get; set; }

    public bool NotificacionProcesada { get; set; }
}
