/*
 * Defines a discount type for a company identified by a string code, with a name, an amount, a
 * one-character status, a recurrence marker and an account. Configuration rows point to it through
 * three separate references, so three inverse collections exist, alongside the recurring and other
 * discounts that use this type.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TiposDescuento
{
    public int IdTipo { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string TipoNombre { get; set; } = null!;

    public decimal TipoMonto { get; set; }

    public char TipoStatus { get; set; }

    public short TipoRecurrente { get; set; }

    public string CuentaDescuento { get; set; } = null!;

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    /// <summary>
    /// Each of these three collections pairs with a different Configuracione reference, and a row
    /// appears in the one that matches the field pointing here.
    /// </summary>
    public virtual ICollection<Configuracione> ConfiguracioneTipoDescuentoInfotedNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoDescuentoLicenciaHospNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoDescuentoSeguroSocialNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<DescuentosRecurrente> DescuentosRecurrentes { get; set; } = new List<DescuentosRecurrente>();

    public virtual ICollection<OtrosDescuento> OtrosDescuentos { get; set; } = new List<OtrosDescuento>();
}
