/*
 * Lookup row holding only a name; Capacitaciones lists the course records that refer to it.
 */
namespace JaltaNix.Data.Models;

public partial class Centro
{
    public int Id { get; set; }

    public string? Nombre { get; set; }

    public virtual ICollection<Capacitacione> Capacitaciones { get; set; } = new List<Capacitacione>();
}
