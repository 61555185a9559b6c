/*
 * Describes a warehouse per company with contact data, opening date, a text status and flags for
 * purchases, transfers, sales, no control and locations, linked to a company and a Cntrecen
 * record.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class InvAlmacen
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; }

    public virtual SisCompania SisCompania { get; set; }

    public string AlmaCodigo { get; set; }

    public string AlmaNombre { get; set; }

    public string AlmaDireccion { get; set; }

    public string AlmaTelefono { get; set; }


    public string AlmaEncargado { get; set; }

    /// <summary>
    /// Unlike InvAlmacene, the opening date is a required DateTime, the status a string and the
    /// sale, purchase and transfer flags are bool.
    /// </summary>
    public DateTime AlmaApertura { get; set; }

    public string AlmaStatus { get; set; } = null!;

    public bool AlmaCompras { get; set; }

    public bool AlmaTransferencia { get; set; }

    public bool AlmaNocontrolar { get; set; }

    public bool AlmaVentas { get; set; }

    public string Numcen { get; set; }

    public virtual Cntrecen Cntrecen { get; set; }

    public bool AlmUsarubicaciones { get; set; }
}
