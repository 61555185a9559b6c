using System.Text.RegularExpressions;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS
{
    /// <summary>One field of an audit row: its value before and after (History writes "Campo=valor, ...").</summary>
    public record AuditCambio(string Campo, string? Antes, string? Despues);

    /// <summary>Turns sis.auditoria rows into the rows the history panels and the audit page show.</summary>
    public static class AuditFormatting
    {
        /// <summary>The rows newest first, each with its user's login.</summary>
        public static List<AuditoriumViewModel> BuildAuditoriumViewModels(IEnumerable<Auditorium>? rows) =>
            (rows ?? []).OrderByDescending(a => a.FechaHora).ThenByDescending(a => a.Id).Select(a => new AuditoriumViewModel
            {
                Id = a.Id, UsuarioId = a.UsuarioId, FechaHora = a.FechaHora, TipoAccion = a.TipoAccion, Tabla = a.Tabla,
                ViejoValores = a.ViejoValores, NuevoValores = a.NuevoValores, LlavePrimaria = a.LlavePrimaria,
                IdTransaccion = a.IdTransaccion, Machine = a.Machine, Compania = a.Compania, Proceso = a.Proceso,
                Usuario = a.Usuario is { } u ? new UsuarioViewModel { Id = (int)u.UsuaItem, Login = u.UsuaLogin?.Trim() ?? "" } : null,
            }).ToList();

        /// <summary>"Campo=valor, Campo2=valor2" as field/value pairs, in order; a value may itself hold ", ".</summary>
        public static Dictionary<string, string> ParseValues(string? values) =>
            Regex.Matches(values ?? "", @"(?:^|, )(\w+)=(.*?)(?=, \w+=|$)", RegexOptions.Singleline)
                .GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.First().Groups[2].Value);

        /// <summary>The fields whose value differs between the two texts (all of them for an insert or delete).</summary>
        public static List<AuditCambio> Changes(string? before, string? after)
        {
            var old = ParseValues(before);
            var now = ParseValues(after);
            return old.Keys.Union(now.Keys)
                .Select(k => new AuditCambio(k, old.GetValueOrDefault(k), now.GetValueOrDefault(k)))
                .Where(c => c.Antes != c.Despues).ToList();
        }
    }

    public partial class AuditoriumViewModel
    {
        /// <summary>The action in Spanish, as the audit screens show it.</summary>
        public string TipoAccionTexto => TipoAccion switch { "Added" => "Agregar", "Modified" => "Modificar", "Deleted" => "Eliminar", _ => TipoAccion };

        /// <summary>The fields this row changed.</summary>
        public List<AuditCambio> Cambios => AuditFormatting.Changes(ViejoValores, NuevoValores);
    }
}
