using JaltaNix.Data.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

/// <summary>
/// The refusals the Sis lists and forms share: a duplicate name on save, and a delete while other
/// rows still depend on the record (the database would cascade it away).
/// </summary>
internal static class SisRules
{
    public const string InUse = "Este registro no se puede eliminar pues tiene datos dependientes";

    public static async Task<string?> RefuseIf(Func<JaltanixContext, Task<bool>> test, string message = InUse)
    {
        using var context = new JaltanixContext();
        return await test(context) ? message : null;
    }
}
