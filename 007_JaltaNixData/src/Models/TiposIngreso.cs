/*
 * Defines an income type for a company with a name, an amount, a status character, an account and
 * short values for recurrence and for the AFP, ISR, TSS and regalia treatments. Seven
 * Configuracione collections mirror seven distinct references from configuration rows, each named
 * for a use such as bonus, commission, holidays or a kind of hours. Recurring and other incomes
 * also link here.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TiposIngreso
{
    public int IdTipo { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string TipoNombre { get; set; } = null!;

    public decimal TipoMonto { get; set; }

    public char TipoStatus { get; set; }

    public string CuentaIncentivo { get; set; } = null!;

    public short TipoRecurrente { get; set; }

    /// <summary>
    /// These four values are shorts, not bools, so code reading them must compare against a number
    /// rather than test for true or false.
    /// </summary>
    public short TipoAfp { get; set; }

    public short TipoIsr { get; set; }

    public short TipoTss { get; set; }

    public short TipoRegalia { get; set; }

    /// <summary>
    /// IdSerial is separate from IdTipo, and nothing here says which of the two is the key.
    /// </summary>
    public int IdSerial { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    /// <summary>
    /// A Configuracione row shows up in this collection only through its bonus-income reference,
    /// and the next six collections follow the same one-reference rule.
    /// </summary>
    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoBonificacionNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoComisionNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoDiasFeriadosNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoHorasDobleNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoHorasExtrasNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoHorasNocturnasNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoIngresoHorasNormalesNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<IngresosRecurrente> IngresosRecurrentes { get; set; } = new List<IngresosRecurrente>();

    public virtual ICollection<OtrosIngreso> OtrosIngresos { get; set; } = new List<OtrosIngreso>();
}
