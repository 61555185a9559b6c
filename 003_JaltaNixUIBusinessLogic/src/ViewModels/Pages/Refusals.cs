using System.Linq.Expressions;
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages;

/// <summary>
/// The refusals the catalog pages share: a name another row already has, a row other rows still use.
/// </summary>
internal static class Refusals
{
    internal const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";

    /// <summary>
    /// The message when some T row matches, else null (the save or delete goes on).
    /// </summary>
    internal static Task<string?> IfAnyAsync<T>(Expression<Func<T, bool>> match, string message) where T : class =>
        RefuseIf(context => context.Set<T>().AnyAsync(match), message);

    /// <summary>
    /// The message when the test holds on the database, else null.
    /// </summary>
    internal static async Task<string?> RefuseIf(Func<JaltanixContext, Task<bool>> test, string message = InUse)
    {
        using var context = new JaltanixContext();
        return await test(context) ? message : null;
    }
}
