/*
 * Records one action: the user (UsuarioId, with the SisUsuario navigation), when, which table and
 * key, and the old and new values as nullable strings.
 */
namespace JaltaNix.Data.Models;

public partial class Auditorium
{
    public int Id { get; set; }

    public decimal UsuarioId { get; set; }

    public DateTime FechaHora { get; set; }

    public string TipoAccion { get; set; } = null!;

    public string Tabla { get; set; } = null!;

    public string? ViejoValores { get; set; }

    public string? NuevoValores { get; set; }

    public string LlavePrimaria { get; set; } = null!;

    public Guid? IdTransaccion { get; set; }

    public string? Machine { get; set; }

    public string Compania { get; set; } = null!;

    public string Proceso { get; set; } = null!;

    /// <summary>
    /// Required navigation, null until loaded or included.
    /// </summary>
    public virtual SisUsuario Usuario { get; set; } = null!;
}
