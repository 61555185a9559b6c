/*
 * Mutable record pairing a current and a new decimal amount for one employee on one DateOnly date,
 * with an int Id, several free-text fields and optional company and employee references.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomEmpsueldo
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public DateOnly EmpsFecha { get; set; }

    public decimal EmpsActual { get; set; }

    public decimal EmpsNuevo { get; set; }

    public string? EmpsHora { get; set; }

    public string? EmpsAutorizado { get; set; }

    public string? EmpsMotivo { get; set; }

    public string? EmpsUsuario { get; set; }

    public int Id { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
