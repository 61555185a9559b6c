/*
 * Mutable record with an int Id, a company code, several strings, a char status and an optional
 * DateOnly, linked to an optional company object.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomProyecto
{
    public string? CiaCodigo { get; set; }

    public string? ProCod { get; set; }

    public string? ProNombre { get; set; }

    public string? ProEnc { get; set; }

    public char ProStatus { get; set; }

    public DateOnly? ProInicio { get; set; }

    public int Id { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }
}
