using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using JaltaNix.UI.BusinessLogic.Dashboard;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure
{
    /// <summary>
    /// Disposición de un panel: widgets y su posición en la grilla.
    /// </summary>
    public sealed class DashboardLayout
    {
        public List<WidgetLayout> Widgets { get; set; } = new List<WidgetLayout>();

        /// <summary>
        /// Plantilla que generó los widgets al crearse.
        /// </summary>
        public DashboardRole? Template { get; set; }

        /// <summary>
        /// Escala de los widgets del panel, en porcentaje. Es propiedad del panel y
        /// no de cada widget.
        /// </summary>
        public double WidgetScale { get; set; } = 1.0;
    }

    public sealed class WidgetLayout
    {
        public WidgetType Type { get; set; }
        public int? Column { get; set; }
        public int? Row { get; set; }
        public WidgetSize? Size { get; set; }
        public string? Title { get; set; }
        public decimal? Target { get; set; }
    }

    /// <summary>
    /// Persistencia de la disposición en un JSON por usuario y empresa, en la
    /// carpeta de datos locales de la aplicación.
    /// </summary>
    public sealed class LocalLayoutStore : IDashboardLayoutStore
    {
        /// <summary>
        /// Enums are written by name, so saved files survive reordering of enum values but not
        /// renaming them. The options instance is shared and never mutated.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            Converters = { new JsonStringEnumConverter() },
        };

        private readonly string _folder;

        /// <summary>
        /// Passing a folder overrides the per-user local application data location.
        /// </summary>
        public LocalLayoutStore(string? folder = null)
        {
            _folder = folder ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "JaltaNix", "dashboards");
        }

        /// <summary>
        /// Returns null both when no layout exists and when the file cannot be read or parsed, so
        /// callers treat either case as "no saved layout". A file containing just JSON null also
        /// yields null.
        /// </summary>
        public DashboardLayout? Load(int userId, string ciaCodigo)
        {
            string path = GetPath(userId, ciaCodigo);
            if (!File.Exists(path))
                return null;

            try
            {
                return JsonSerializer.Deserialize<DashboardLayout>(File.ReadAllText(path), JsonOptions);
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine($"[Dashboard] No se pudo leer {path}: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Failures are only logged to debug output and are never reported to the caller. If the
        /// write fails, a leftover .tmp file may remain, and the next save overwrites it.
        /// </summary>
        public void Save(int userId, string ciaCodigo, DashboardLayout layout)
        {
            string path = GetPath(userId, ciaCodigo);
            try
            {
                Directory.CreateDirectory(_folder);

                // Se escribe a un temporal y se reemplaza de una, para no dejar
                // el archivo a medias si el proceso se interrumpe.
                string tmp = path + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(layout, JsonOptions));
                // The existing layout is replaced only after the full content has been written.
                File.Move(tmp, path, overwrite: true);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine($"[Dashboard] No se pudo guardar {path}: {ex.Message}");
            }
        }

        private string GetPath(int userId, string ciaCodigo)
        {
            // Surrounding whitespace and any characters not allowed in file names are removed, and
            // a null code is treated as empty. For example, user 7 with " A/B " maps to
            // "7_AB.json". Codes that differ only in removed characters share one file.
            string company = string.Concat((ciaCodigo ?? string.Empty).Trim().Split(Path.GetInvalidFileNameChars()));
            return Path.Combine(_folder, $"{userId}_{company}.json");
        }
    }
}
