/*
 * Loads the account catalog, shows it in a modal search window with five columns, and returns the
 * chosen account's code, or null if the dialog is cancelled or no account is selected.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Helpers para abrir el buscador genérico de cuentas del catálogo.
/// </summary>
public static class AccountSearch
{
    public static async Task<string?> PickAsync()
    {
        var columns = new List<GenericColumn>
        {
            new("Codigo",  "Cuenta No.",   true),
            new("Nombre",  "Descripción",  true),
            new("Tipo",    "Tipo",         true),
            new("Origen",  "Origen",       true),
            new("Control", "Control",      true),
        };

        var grid = CollectionViewSource.GetDefaultView(await AccountCatalog.LookupAsync());
        var window = new GenericSearchWindow("Consulta de cuentas", grid, columns, 800, 450);

        // ShowDialog returns a nullable bool, so only an explicit true counts as a confirmed pick.
        return window.ShowDialog() == true && window.selectedItem is AccountLookup selected
            ? selected.Codigo
            : null;
    }
}
