/*
 * Lookup entry for NomLicenciasMedica with an int id, a required name, an optional note, an add
 * date, an int day count, a char state and a decimal percentage, plus a list of entries pointing
 * to it by IdTipoLicencia.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomTiposLicenciasMedica
{
    public int IdTipoLicencia { get; set; }

    public string TipoLicNombre { get; set; } = null!;

    public string? TipoLicNota { get; set; }

    public DateOnly TipoLicFechaAdd { get; set; }

    public int TipoLicDias { get; set; }

    public char TipoLicEstado { get; set; }

    public decimal TipoPorcientoDescontar { get; set; }

    public virtual ICollection<NomLicenciasMedica> NomLicenciasMedicas { get; set; } = new List<NomLicenciasMedica>();
}
