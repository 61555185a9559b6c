/*
 * Holds one Compania's ConfiguracionPo settings: the PesoElectronico group of flag, identifier,
 * digit counts and trimming switches, product search choices, item and seller rules for a sale,
 * and audit fields. Every setting is nullable, so a missing value reads as null and callers must
 * pick the default.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class ConfiguracionPo
{
    public int IdCompania { get; set; }

    public bool? UsarPesoElectronico { get; set; }

    /// <summary>
    /// Para excluir los dígitos después de este character  Ejemplo: Si el carácter es $, éste será el valor con división $20.00   Este .00 se excluye
    /// </summary>
    public string? IdentificadorPesoElectronico { get; set; }

    /// <summary>
    /// DigitosLibras, Decimales and DigitosCodigo are separate nullable counts, and nothing in this
    /// type checks that they are positive or that they fit the length of the input.
    /// </summary>
    public int? DigitosLibrasPesoElectronico { get; set; }

    public int? DecimalesPesoElectronico { get; set; }

    public int? DigitosCodigoPesoElectronico { get; set; }

    public bool? EliminarUltimoDigitoPesoElectronico { get; set; }

    public bool? EliminarCerosInicialesPesoElectronico { get; set; }

    public int? BuscarProductoPor { get; set; }

    public int? CriterioBuscarProducto { get; set; }

    public bool? PermitirRepetirItems { get; set; }

    public bool? ActivarUsoUnidadesSecundarias { get; set; }

    public bool? UsarTeclaMasAumentar { get; set; }

    public bool? SolicitarVendedorPrimerItem { get; set; }

    public bool? VendedorObligatorio { get; set; }

    public bool? PermitirNombreFacturaEspera { get; set; }

    public bool? PedirMotivoCancelarVenta { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
