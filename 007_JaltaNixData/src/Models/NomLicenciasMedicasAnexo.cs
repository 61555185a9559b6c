/*
 * One attachment for a leave entry, holding optional raw bytes, a required path string, a creation
 * DateTime and a required back-reference.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomLicenciasMedicasAnexo
{
    public int IdAnexo { get; set; }

    public int IdLicencia { get; set; }

    public byte[]? ArchivoAnexo { get; set; }

    /// <summary>
    /// Non-nullable but null until assigned, whereas the byte array may legitimately stay null.
    /// </summary>
    public string RutaAnexo { get; set; } = null!;

    public DateTime FechaCreacion { get; set; }

    public virtual NomLicenciasMedica IdLicenciaNavigation { get; set; } = null!;
}
