using JaltaNix.Data.Data;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Base;

/// <summary>
/// A row of the account search that the catalog forms' "Cuenta" links open.
/// </summary>
public record AccountLookup(string Codigo, string Nombre, char Tipo, char Origen, string Control);

public static class AccountCatalog
{
    /// <summary>
    /// The company's chart of accounts.
    /// </summary>
    public static async Task<List<AccountLookup>> LookupAsync()
    {
        using var context = new JaltanixContext();
        return await context.Cntrecues.Where(c => c.CiaCodigo == SharedData.CiaCodigo).OrderBy(c => c.Cuecue)
            .Select(c => new AccountLookup(c.Cuecue, c.Descue, c.Tipcue, c.Natcue, c.Concue)).ToListAsync();
    }
}
