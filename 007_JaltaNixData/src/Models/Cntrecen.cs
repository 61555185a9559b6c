/*
 * Holds one Cntrecen record: CiaCodigo and Numecen, description, status char, address, phones,
 * slogan, logo and permit text, and collections of the InvCuadre, SisUsuCentro and Sucursal
 * records tied to it. Unlike several classes here, it has no SisCompania navigation.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Cntrecen
{
    public string CiaCodigo { get; set; } = null!;

    public string Numecen { get; set; } = null!;

    public DateOnly? Fcrecen { get; set; }

    public string Desccen { get; set; } = null!;

    public char Estacen { get; set; }

    public string Encacen { get; set; } = null!;

    public string? CentroDireccion { get; set; }

    public string? CentroTelefonos { get; set; }

    public string? CentroSlogan { get; set; }

    public string? CentroLogo { get; set; }

    public string? PermisoAmbiental { get; set; }

    public virtual ICollection<InvCuadre> InvCuadres { get; set; } = new List<InvCuadre>();

    public virtual ICollection<SisUsuCentro> SisUsuCentros { get; set; } = new List<SisUsuCentro>();

    public virtual ICollection<Sucursal> Sucursals { get; set; } = new List<Sucursal>();
}
