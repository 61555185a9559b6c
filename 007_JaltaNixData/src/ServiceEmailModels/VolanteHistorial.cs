namespace JaltaNix.Data.ServiceEmailModels;

public partial class VolanteHistorial
{
    /// <summary>
    /// One row per employee for each pay run. EmailEnviado records whether that employee's slip was
    /// sent.
    /// </summary>
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    public string? EmpleadoCodigo { get; set; }

    public bool EmailEnviado { get; set; }
}
