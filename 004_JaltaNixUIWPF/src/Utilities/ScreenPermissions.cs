using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Screen permissions for the current user as lookup sets of normalized page routes.
/// Mirrors the menu filtering in <see cref="MainWindow"/>: <see cref="Pantalla.Ruta"/>
/// holds the screen's path such as "compra/Orden", matching the page's Uri minus the
/// leading "/" (see <see cref="Normalize"/>), not the page title.
/// </summary>
public static class ScreenPermissions
{
    /// <summary>Routes of the screens the current user may edit.</summary>
    public static Task<HashSet<string>> EditableRoutesAsync() => RoutesAsync(permiso => permiso.Editar == true);

    /// <summary>Routes of the screens the current user may view.</summary>
    public static Task<HashSet<string>> VisibleRoutesAsync() => RoutesAsync(permiso => permiso.Visualizar == true);

    /// <summary>Canonical form of a route: no leading slash and one separator style.</summary>
    public static string Normalize(string route) => route.Trim().Replace('\\', '/').TrimStart('/');

    /// <summary>
    /// The filter is taken as an Expression so EF Core can translate it to SQL instead of running
    /// it on the client.
    /// </summary>
    private static async Task<HashSet<string>> RoutesAsync(Expression<Func<PermisosUsuario, bool>> granted)
    {
        // Each call opens its own context and queries again, so nothing is cached between calls.
        using var context = new JaltanixContext();
        var routes = await context.PermisosUsuarios
            .Where(granted)
            .Join(context.Pantallas,
                permiso => permiso.IdPantalla,
                pantalla => pantalla.Id,
                (permiso, pantalla) => new { permiso, pantalla })
            .Where(x => x.permiso.IdUsuario == JaltaNix.Utilities.SharedData.UsuaItem)
            .Select(x => x.pantalla.Ruta)
            .ToListAsync();
        // Screens with a null Ruta are dropped. The set ignores case, so routes differing only in
        // case or slashes count as one.
        return routes
            .Where(r => r is not null)
            .Select(Normalize)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }
}
