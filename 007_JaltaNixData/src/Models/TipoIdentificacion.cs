using System.Collections.Generic;

namespace JaltaNix.Data.Models;

/// <summary>
/// Contiene los tipos de identificaciones para empleados (Cedula, Extranjero, NIP)
/// </summary>
public partial class TipoIdentificacion
{
    /// <summary>
    /// INDENTIFICADOR UNICO DEL REGISTRO
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// TIPO DE DOCUMENTO DE IDENTIFICACION (CÉDULA, EXTRANJERO, INDIVIDUAL DE PAGO)
    /// </summary>
    public string TipoIdent { get; set; } = null!;

    /// <summary>
    /// Employees refer to this row by Id, so deleting a type in use breaks those references.
    /// </summary>
    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();
}
