/*
 * Splits an amount into counts of notes and coins, largest value first, and reports through an out
 * parameter the part that no denomination covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Functions;

/// <summary>
/// Cálculo simple de descomposición en billetes/monedas. Sin persistencia.
/// </summary>
public static class CashBreakdownCalculator
{
    /// <param name="remainder">Importe no cubierto con las denominaciones disponibles.</param>
    public static List<CashDenominationCountViewModel> Calculate(
        decimal amount,
        IEnumerable<SisDenominacionViewModel> denominations,
        out decimal remainder)
    {
        var result = new List<CashDenominationCountViewModel>();
        // A negative amount is treated as zero, so it gives an empty list and a zero remainder.
        var remaining = amount < 0 ? 0m : amount;

        var ordered = denominations
            .Where(d => d.Valor > 0m)
            .OrderByDescending(d => d.Valor)
            .ToList();

        foreach (var den in ordered)
        {
            // The cast truncates. With values 200, 100 and 50, an amount of 370 takes one of each
            // and leaves 20 as the remainder. Values of zero or less were dropped above, so this
            // never divides by zero.
            var qty = (int)(remaining / den.Valor);
            if (qty <= 0)
                continue;

            remaining -= qty * den.Valor;
            result.Add(new CashDenominationCountViewModel
            {
                Value = den.Valor,
                Type = den.Tipo,
                Quantity = qty
            });
        }

        remainder = remaining;
        return result;
    }
}
