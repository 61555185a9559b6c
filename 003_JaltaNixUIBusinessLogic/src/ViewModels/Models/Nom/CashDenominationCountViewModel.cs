/*
 * Represents one counted cash denomination, its face value, type code and unit count, with helpers
 * derived from those.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
public partial class CashDenominationCountViewModel : ObservableObject
{
    [ObservableProperty]
    public decimal value;       // e.g. 100.00

    [ObservableProperty]
    public char type;           // 'B' = Bill

    [ObservableProperty]
    public int quantity;        // number of units

    // Helpers
    public bool IsBill => Type == 'B';
    /// <summary>
    /// Computed on each read, e.g. 100.00 × 3 = 300.00; no change notice is declared for it when
    /// Value or Quantity change.
    /// </summary>
    public decimal Subtotal => Value * Quantity;
}
