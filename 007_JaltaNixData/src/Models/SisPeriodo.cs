/*
 * Holds a company-scoped row with Numper, text Iniper and Finper, char Estper and Tipper, and an
 * optional DateOnly Cntcierred. Its SisLotes collection holds SisLote rows, each of which also
 * carries CiaCodigo and Numper.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisPeriodo
{
    public string CiaCodigo { get; set; } = null!;

    public string Numper { get; set; } = null!;

    public string? Iniper { get; set; }

    public string? Finper { get; set; }

    public char Estper { get; set; }

    public char Tipper { get; set; }

    public string? Obsper { get; set; }

    public DateOnly? Cntcierred { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual ICollection<SisLote> SisLotes { get; set; } = new List<SisLote>();
}
