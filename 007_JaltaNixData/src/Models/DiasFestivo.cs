/*
 * Holds one holiday date with an optional description; Ano is stored apart from Fecha.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class DiasFestivo
{
    public DateOnly Fecha { get; set; }
    public string? Descripcion { get; set; }
    public int Id { get; set; }

    public int Ano { get; set; }

}
