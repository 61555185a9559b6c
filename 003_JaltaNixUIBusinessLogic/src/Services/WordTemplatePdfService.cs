using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.Services
{
    /// <summary>
    /// Every query here filters by the active company in SharedData.CiaCodigo, trimmed on both
    /// sides so padded stored codes still match, except the by-Id calls, which act on any company's
    /// row.
    /// </summary>
    public static class WordTemplatePdfService
    {
        /// <summary>
        /// Obtiene la plantilla de reporte para el tipo dado (ej: TRANSACCIONES_BANCARIAS).
        /// </summary>
        public static async Task<ReportTemplate?> GetTemplateAsync(int idType)
        {
            using var db = new JaltanixContext();
            // If several templates share this type, FirstOrDefaultAsync has no OrderBy, so which
            // one comes back is not fixed.
            return await db.ReportTemplates
                .AsNoTracking()
                .FirstOrDefaultAsync(t => t.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim()
                                       && t.IdType == idType);
        }

        /// <summary>
        /// Procesa la plantilla con los placeholders y devuelve los bytes listos.
        /// </summary>
        public static async Task<byte[]?> ProcessAsync(int idType, Dictionary<string, string> placeholders)
        {
            var template = await GetTemplateAsync(idType);
            if (template == null) return null;
            // Returns null when no template exists for the type, so callers must handle a null
            // result as well as the processed bytes.
            return ReportTemplateEngine.Process(template.TemplateFile, placeholders, null);
        }

        /// <summary>Guarda una nueva plantilla para el tipo dado.</summary>
        public static async Task SaveTemplateAsync(int idType, string name, byte[] fileBytes, string description = null)
        {
            // Each call opens and disposes its own context, so no entity tracked here outlives the
            // call.
            using var db = new JaltanixContext();

            // Siempre creamos una nueva; la UI permite gestionar múltiples y borrar
            db.ReportTemplates.Add(new ReportTemplate
            {
                CiaCodigo    = SharedData.CiaCodigo.Trim(),
                IdType   = idType,
                Name         = name,
                TemplateFile = fileBytes,
                Description  = description,
                CreatedBy    = SharedData.id.ToString(),
                CreatedAt    = System.DateTime.Now
            });

            // No uniqueness check on name or type; FindIdByNameAsync is the way to detect an
            // existing name before saving.
            await db.SaveChangesAsync();
        }

        /// <summary>Elimina una plantilla por su Id.</summary>
        public static async Task DeleteTemplateAsync(int id)
        {
            using var db = new JaltanixContext();
            // Deleting a missing Id is a silent no-op rather than an error.
            var entity = await db.ReportTemplates.FindAsync(id);
            if (entity != null)
            {
                db.ReportTemplates.Remove(entity);
                await db.SaveChangesAsync();
            }
        }

        /// <summary>Obtiene todas las plantillas de la compañía activa.</summary>
        public static async Task<List<ReportTemplate>> GetAllAsync()
        {
            using var db = new JaltanixContext();
            return await db.ReportTemplates
                .AsNoTracking()
                .Include(t => t.IdTypeNavigation)
                .Where(t => t.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
                .OrderBy(t => t.IdType)
                .ToListAsync();
        }

        /// <summary>Obtiene el tipo de plantilla por su nombre exacto.</summary>
        public static async Task<ReportTemplatesType?> GetTypeAsync(string typeName)
        {
            using var db = new JaltanixContext();
            var cia = SharedData.CiaCodigo.Trim();
            // Only the stored name is trimmed; typeName is compared as given, so a caller passing
            // surrounding spaces gets no match.
            return await db.ReportTemplatesTypes
                .AsNoTracking()
                .FirstOrDefaultAsync(t => t.CiaCodigo.Trim() == cia
                                       && t.Name.Trim() == typeName);
        }

        /// <summary>Obtiene las plantillas filtradas por nombre de tipo.</summary>
        public static async Task<List<ReportTemplate>> GetByTypeNameAsync(string typeName)
        {
            using var db = new JaltanixContext();
            var cia = SharedData.CiaCodigo.Trim();
            // The projection leaves TemplateFile out so listing does not load the file bytes; use
            // GetTemplateBytesAsync to fetch them.
            return await db.ReportTemplates
                .AsNoTracking()
                .Where(t => t.CiaCodigo.Trim() == cia
                         && t.IdTypeNavigation.Name.Trim() == typeName)
                .OrderBy(t => t.Name)
                .Select(t => new ReportTemplate
                {
                    Id = t.Id,
                    CiaCodigo = t.CiaCodigo,
                    IdType = t.IdType,
                    Name = t.Name,
                    Description = t.Description,
                    CreatedBy = t.CreatedBy,
                    CreatedAt = t.CreatedAt,
                    UpdatedAt = t.UpdatedAt
                })
                .ToListAsync();
        }

        // ── Métodos para gestión de nombres predefinidos ──

        /// <summary>
        /// Busca si ya existe una plantilla con el nombre exacto en el mismo módulo.
        /// Retorna el Id si existe, o null si no.
        /// </summary>
        public static async Task<int?> FindIdByNameAsync(int idType, string name)
        {
            using var db = new JaltanixContext();
            var cia = SharedData.CiaCodigo.Trim();
            // Both sides are trimmed here, unlike GetTypeAsync; the int? cast makes "not found"
            // come back as null instead of 0.
            return await db.ReportTemplates
                .AsNoTracking()
                .Where(t => t.CiaCodigo.Trim() == cia
                         && t.IdType == idType
                         && t.Name.Trim() == name.Trim())
                .Select(t => (int?)t.Id)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Reemplaza solo el archivo de plantilla de un Id existente.
        /// </summary>
        public static async Task ReplaceTemplateFileAsync(int id, byte[] fileBytes)
        {
            using var db = new JaltanixContext();
            var entity = await db.ReportTemplates.FindAsync(id);
            // A missing Id is ignored silently, and only the file and UpdatedAt change; name and
            // description stay as they were.
            if (entity == null) return;
            entity.TemplateFile = fileBytes;
            entity.UpdatedAt    = System.DateTime.Now;
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// Devuelve (nombre, bytes) de la plantilla con ese Id,
        /// o null si no existe.
        /// </summary>
        public static async Task<(string fileName, byte[] bytes)?> GetTemplateBytesAsync(int id)
        {
            using var db = new JaltanixContext();
            var t = await db.ReportTemplates
                .AsNoTracking()
                .Where(t => t.Id == id)
                .Select(t => new { t.Name, t.TemplateFile })
                .FirstOrDefaultAsync();
            // Null means no row with that Id; otherwise the tuple holds the name and stored bytes.
            return t == null ? null : (t.Name, t.TemplateFile);
        }
    }
}
