using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class TiposNomina
{
    /// <summary>
    /// Defines a pay-run type for each company, and both run headers and detail rows refer to it.
    /// ID Tipo de NÃ³mina
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// CÃ³digo CompaÃ±ia
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Secuencia de NÃ³mina
    /// </summary>
    public int TipoSecuencia { get; set; }

    /// <summary>
    /// Identificador de NÃ³mina
    /// </summary>
    public string? TipoCodigo { get; set; }

    /// <summary>
    /// DescripciÃ³n NÃ³mina
    /// </summary>
    public string? TipoDescripcion { get; set; }

    /// <summary>
    /// TipoFrecuencia and TipoDiasFrecuencia are plain ints. The values they may take are not
    /// limited here.
    /// Frecuencia NÃ³mina [Semanal, Quincenal, Mensual, Abierta]
    /// </summary>
    public int TipoFrecuencia { get; set; }

    /// <summary>
    /// Cantidad de DÃ­as para la Frecuencia de la NÃ³mina
    /// </summary>
    public int TipoDiasFrecuencia { get; set; }

    /// <summary>
    /// Redondear Decimales
    /// </summary>
    public int TipoRedondea { get; set; }

    /// <summary>
    /// The Tipo* retention fields and the Configuracion* fields are int switches, not bools, so
    /// each may hold more than two states.
    /// Realizar Retensiones
    /// </summary>
    public int TipoRetensiones { get; set; }

    /// <summary>
    /// Retener A. F. P.
    /// </summary>
    public int TipoAfp { get; set; }

    /// <summary>
    /// Retener T. S. S.
    /// </summary>
    public int TipoTss { get; set; }

    /// <summary>
    /// Retener I. S. R.
    /// </summary>
    public int TipoIsr { get; set; }

    /// <summary>
    /// Retener Seguro Medico
    /// </summary>
    public int TipoSegmed { get; set; }

    /// <summary>
    /// TipoEstado is one character, while Status is a separate bool. The two are not kept in step.
    /// Estado NÃ³mina [Abierta, Cerrada]
    /// </summary>
    public char TipoEstado { get; set; }

    /// <summary>
    /// Aperturar la Nomina mas de una vez
    /// </summary>
    public short TipoAperturar { get; set; }

    /// <summary>
    /// Nomina Doble sueldo
    /// </summary>
    public short TipoDoblesueldo { get; set; }

    public string? CuentaSueldo { get; set; }

    public string? CuentaAfp { get; set; }

    public string? CuentaSfs { get; set; }

    public string? CuentaSeg { get; set; }

    public string? CuentaIsr { get; set; }

    /// <summary>
    /// Nullable: there can be no vehicle payment frequency at all.
    /// </summary>
    public int? FrecuenciaPagoVehiculo { get; set; }

    /// <summary>
    /// Controla si se va a sumar o restar el monto de seguro dependiente para el calculo del ISR
    /// </summary>
    public int ControlSegDependienteIsr { get; set; }

    /// <summary>
    /// Identifica si el monto de vehiculo se icluira para el descuento de TSS
    /// </summary>
    public short SetMontoVehiculoTss { get; set; }

    /// <summary>
    /// Nomina comision
    /// </summary>
    public int NominaComision { get; set; }

    /// <summary>
    /// Indentifica que la fecha final sera definida por el usuario
    /// </summary>
    public int FechaFinalDefinidaUsuario { get; set; }

    /// <summary>
    /// Indica en que nomina va a retener la tss
    /// </summary>
    public int ConfiguracionRetenerTss { get; set; }

    /// <summary>
    /// indica en que nomina va a descontar el ISR
    /// </summary>
    public int ConfigurarRetenerIsr { get; set; }

    public string? Notas { get; set; }

    public bool UsarFechaPagoRetenciones { get; set; }

    public string IdentificadorTss { get; set; } = null!;

    /// <summary>
    /// identifica si una nomina es de bonificacion
    /// </summary>
    public bool NominaBonificacion { get; set; }

    /// <summary>
    /// Setting false on a new row does not persist; the database default true is stored.
    /// </summary>
    public bool Status { get; set; }

    /// <summary>
    /// Collections start out empty so that callers can add to them without checking for null.
    /// detalle rows that reference this payroll type.
    /// </summary>
    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    /// <summary>
    /// Headers of every run of this payroll type.
    /// </summary>
    public virtual ICollection<Encabezado> Encabezados { get; set; } = new List<Encabezado>();
}
