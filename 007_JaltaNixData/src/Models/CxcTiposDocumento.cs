/*
 * Defines one document type per company, with a name, TdocTipo, TdocDebito and TdocCredito
 * strings, audit fields and a required SisCompania reference. TdocGenerancf is an int rather than
 * a bool, so values other than 0 and 1 can be stored.
 */
using System;

namespace JaltaNix.Data.Models;

public class CxcTiposDocumento
{
    public string CiaCodigo { get; set; } = null!;

    public string TdocCodigo { get; set; } = null!;

    public string TdocNombre { get; set; } = null!;

    public string TdocTipo { get; set; } = null!;

    public string TdocDebito { get; set; } = null!;

    public string TdocCredito { get; set; } = null!;

    public string Usuario { get; set; } = null!;

    public DateOnly? UsuaFecha { get; set; }

    public int TdocGenerancf { get; set; }

    public int IdSerial { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
