/*
 * Pages audit rows from sis.auditoria grouped by transaction: rows sharing id_transaccion form one
 * group, and a row without one forms its own group keyed "row-" plus its id. GetTransaccionesAsync
 * counts the groups and reads one page of them in raw SQL with identical filters. It then loads
 * every row of those groups through Entity Framework with their users, regroups them in memory
 * under the same key, and maps each group to a view model with formatted details. Both SQL filters
 * and the key expression must stay in step, or the total and the page disagree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services;

public class AuditQueryService
{
  /// <summary>
  /// pageIndex is zero-based; returns one page of groups, newest first by latest fecha_hora, plus
  /// the total group count for the pager.
  /// </summary>
  public async Task<(List<TransaccionAuditoriaViewModel> Items, int TotalGroups)> GetTransaccionesAsync(
      AuditFiltros filtros, int pageIndex, int pageSize)
  {
    using var dbContext = new JaltanixContext();

    // Values interpolated into SqlQuery are sent as parameters, not spliced into the SQL text;
    // compania is trimmed on both sides before comparing.
    var cia   = filtros.CiaCodigo.Trim();
    var accion = filtros.TipoAccion ?? string.Empty;
    // Wrapped in % so ILIKE matches the text anywhere, ignoring case; empty turns this filter off,
    // as an empty accion or a UsuarioId of 0 do for theirs.
    var texto = string.IsNullOrWhiteSpace(filtros.Texto)
        ? string.Empty
        : $"%{filtros.Texto.Trim()}%";

    // Example: pageIndex 2 and pageSize 20 give skip 40, so groups 41 to 60 are returned.
    int skip = pageIndex * pageSize;
    // fecha_hora is timestamp without time zone; a plain DateTime would be sent as timestamptz.
    static Npgsql.NpgsqlParameter Ts(DateTime d) => new() { Value = d, NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Timestamp };

    // 1. Total de grupos (para paginación)
    var totalGrupos = await dbContext.Database
        .SqlQuery<int>($@"SELECT COUNT(*)::int AS ""Value"" FROM (
    SELECT COALESCE(a.id_transaccion::text, 'row-' || a.id::text) AS group_key
    FROM sis.auditoria a
    WHERE TRIM(a.compania) = {cia}
      AND a.fecha_hora BETWEEN {Ts(filtros.FechaInicio)} AND {Ts(filtros.FechaFin)}
      AND ({filtros.UsuarioId} = 0 OR a.usuario_id = {filtros.UsuarioId})
      AND ({accion} = '' OR a.tipo_accion = {accion})
      AND ({texto} = '' OR a.tabla ILIKE {texto} OR a.proceso ILIKE {texto} OR a.llave_primaria ILIKE {texto})
    GROUP BY group_key
) sub")
        .FirstAsync();

    // 2. Página actual de grupos con sus totales
    var grupos = await dbContext.Database
        .SqlQuery<GrupoAuditoriaRaw>($@"SELECT COALESCE(a.id_transaccion::text, 'row-' || a.id::text) AS ""GroupKey"",
       MAX(a.fecha_hora) AS ""FechaHora"",
       MAX(a.usuario_id) AS ""UsuarioId"",
       MAX(a.proceso) AS ""Proceso"",
       COUNT(*)::int AS ""TotalCambios"",
       COUNT(DISTINCT a.tabla)::int AS ""TotalTablas""
FROM sis.auditoria a
WHERE TRIM(a.compania) = {cia}
  AND a.fecha_hora BETWEEN {Ts(filtros.FechaInicio)} AND {Ts(filtros.FechaFin)}
  AND ({filtros.UsuarioId} = 0 OR a.usuario_id = {filtros.UsuarioId})
  AND ({accion} = '' OR a.tipo_accion = {accion})
  AND ({texto} = '' OR a.tabla ILIKE {texto} OR a.proceso ILIKE {texto} OR a.llave_primaria ILIKE {texto})
GROUP BY COALESCE(a.id_transaccion::text, 'row-' || a.id::text)
ORDER BY MAX(a.fecha_hora) DESC
OFFSET {skip} LIMIT {pageSize}")
        .ToListAsync();

    // A page past the end still reports the real total.
    if (grupos.Count == 0)
      return (new List<TransaccionAuditoriaViewModel>(), totalGrupos);

    // 3. Todas las filas detalle de los grupos de esta página
    var idsReales = grupos
        .Select(g => Guid.TryParse(g.GroupKey, out var id) ? id : (Guid?)null)
        .Where(id => id.HasValue)
        .Select(id => id!.Value)
        .ToList();

    // Substring(4) drops the "row-" prefix: "row-17" gives row id 17.
    var idsSueltas = grupos
        .Where(g => g.GroupKey.StartsWith("row-"))
        .Select(g => int.Parse(g.GroupKey.Substring(4)))
        .ToList();

    // Grouped rows are fetched by transaction id alone, so details include every row of the
    // transaction, even rows outside the date, user, action or text filters.
    var filas = await dbContext.Auditoria
        .Include(x => x.Usuario)
        .Where(a =>
            (a.IdTransaccion != null && idsReales.Contains(a.IdTransaccion!.Value)) ||
            idsSueltas.Contains(a.Id))
        .ToListAsync();

    // 4. Lookup en memoria
    var filasPorGrupo = filas.ToLookup(
        a => a.IdTransaccion?.ToString() ?? $"row-{a.Id}");

    // 5. Usuarios únicos
    var usuariosPorId = filas
        .Select(a => a.Usuario)
        .Where(u => u != null)
        .GroupBy(u => u!.UsuaItem)
        .ToDictionary(g => g.Key, g => g.First());

    var items = grupos.Select(g =>
    {
      var lineas = filasPorGrupo[g.GroupKey].ToList();
      // UsuarioId is the group's MAX(usuario_id); if no loaded row carries that user, usuReal
      // stays null and Login is null.
      usuariosPorId.TryGetValue(g.UsuarioId, out var usuReal);
      return new TransaccionAuditoriaViewModel
      {
        IdTransaccion = Guid.TryParse(g.GroupKey, out var gid) ? gid : null,
        Proceso       = string.IsNullOrWhiteSpace(g.Proceso) ? "Sin proceso" : g.Proceso,
        FechaHora     = g.FechaHora,
        Usuario       = new UsuarioViewModel { Login = usuReal?.UsuaNombre?.Trim() },
        TotalCambios  = g.TotalCambios,
        TotalTablas   = g.TotalTablas,
        Detalles      = AuditFormatting.BuildAuditoriumViewModels(lineas),
      };
    }).ToList();

    return (items, totalGrupos);
  }
}
