/*
 * Holds warehouse data for a company with a one-character status, an optional opening date and the
 * users linked through SisUsuAlmacens.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class InvAlmacene
{
    public string CiaCodigo { get; set; } = null!;

    public string AlmaCodigo { get; set; } = null!;

    public string AlmaNombre { get; set; } = null!;

    public string AlmaDireccion { get; set; } = null!;

    public string AlmaTelefono { get; set; } = null!;

    public string AlmaEncargado { get; set; } = null!;

    public DateOnly? AlmaApertura { get; set; }

    public char AlmaStatus { get; set; }

    /// <summary>
    /// Stored as short rather than bool, so callers compare numbers; the meaning of each value is
    /// not set here.
    /// </summary>
    public short AlmaVentas { get; set; }

    public short AlmaCompras { get; set; }

    public short AlmaTransferencia { get; set; }

    public bool AlmaNocontrolar { get; set; }

    public bool? AlmUsarubicaciones { get; set; }

    public int Id { get; set; }


    public virtual ICollection<SisUsuAlmacen> SisUsuAlmacens { get; set; } = new List<SisUsuAlmacen>();
}
