/*
 * Carries one Cntsoltra record with an int Id, its text fields, the amount Montra and the currency
 * pair IdMoneda and Tasa. Unlike Cntsoltip, it holds no references to other records, so any
 * related data must be looked up through its codes.
 */
namespace JaltaNix.Data.Models;

public partial class Cntsoltra
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public string? Pertra { get; set; }

    public string? Lottra { get; set; }

    public string? Tiptra { get; set; }

    public string? Doctra { get; set; }

    public string? Diatra { get; set; }

    public string? Cantra { get; set; }

    public string? Contra { get; set; }

    public string? Digtra { get; set; }

    /// <summary>
    /// Postra, Esttra and Pase are plain chars, so a new instance holds '\0' in each until set,
    /// which is neither a blank nor a letter.
    /// </summary>
    public char Postra { get; set; }

    public char Esttra { get; set; }

    public decimal Montra { get; set; }

    public string? Usutra { get; set; }

    public char Pase { get; set; }

    public string? Codban { get; set; }

    public string? Distra { get; set; }

    public string? Obst01 { get; set; }

    public string? Obst02 { get; set; }

    public string? Obst03 { get; set; }

    public string? Afecta { get; set; }

    public int IdMoneda { get; set; }

    public decimal Tasa { get; set; }

    public string? Reftra { get; set; }

    public string? Suplidor { get; set; }

    public string? Cheque { get; set; }
}
