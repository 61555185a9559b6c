/*
 * Pairs a required Motivo description with the Reconocimiento objects tied to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Motivo
{
    public int Id { get; set; }

    public string Descripcion { get; set; } = null!;

    public virtual ICollection<Reconocimiento> Reconocimientos { get; set; } = new List<Reconocimiento>();
}
