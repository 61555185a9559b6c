/*
 * Holds an int Codigo, a decimal Valor and a char Tipo, with no navigation properties.
 */
namespace JaltaNix.Data.Models;

public class SisDenominacion
{
    public int Codigo { get; set; }

    public decimal Valor { get; set; }

    public char Tipo { get; set; }
}
