using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using DateTime = System.DateTime;
using Directory = System.IO.Directory;

namespace JaltaNix.Launcher
{
    /// <summary>
    /// Aplica de forma incremental los scripts .sql de la carpeta Scripts.
    /// Los archivos se ordenan por nombre, y los ya aplicados (tabla program_scripts)
    /// se saltan tanto en un PC como en varios en paralelo.
    /// </summary>
    internal static class DbScriptRunner
    {
        /// <summary>Tabla donde se registran los scripts ya aplicados.</summary>
        private const string TrackingTable = "program_scripts";

        /// <summary>Clave fija de advisory lock para serializar el arranque entre varios PCs.</summary>
        private const long AdvisoryLockKey = 1094993747L;

        /// <summary>Segundos maximos de espera para coger el advisory lock.</summary>
        private const int AdvisoryLockWaitSeconds = 60;

        /// <summary>lock_timeout por script: si una tabla esta en uso, fallar rapido en vez de esperar sin limite.</summary>
        private const int ScriptLockTimeoutSeconds = 10;

        /// <summary>Tiempo maximo de ejecucion por script (evita bloqueos eternos al arrancar).</summary>
        private const int ScriptCommandTimeoutSeconds = 300;

        /// <summary>Tamaño maximo del log antes de borrarlo.</summary>
        private const long MaxLogBytes = 524288L;

        /// <summary>Carpeta Scripts junto al ejecutable.</summary>
        private static string ScriptsFolder => Path.Combine(AppContext.BaseDirectory, "Scripts");

        /// <summary>Log del lanzador: informe los scripts aplicados y los fallos.</summary>
        private static string LogPath => Path.Combine(LauncherBootstrap.AppDataFolder, "launcher.log");

        /// <summary>
        /// Aplica los scripts pendientes sobre la base indicada. No lanza excepciones:
        /// los fallos se devuelven en el resultado y se escriben en el log.
        /// </summary>
        public static async Task<ScriptRunResult> ApplyPendingAsync(string connectionString)
        {
            var result = new ScriptRunResult();

            try
            {
                var files = ListScriptFiles();
                if (files.Length == 0)
                    return result;

                // The connection is held for the whole run; every script and its tracking row
                // share it, each in its own transaction.
                await using var conn = new NpgsqlConnection(connectionString);
                await conn.OpenAsync();

                await EnsureTrackingTableAsync(conn);
                var applied = await LoadAppliedAsync(conn);

                foreach (var file in files)
                {
                    var name = Path.GetFileName(file);
                    if (applied.Contains(name))
                        continue;

                    try
                    {
                        if (await ApplyScriptAsync(conn, name, file))
                        {
                            result.Applied.Add(name);
                            Log("Script aplicado: " + name);
                        }
                    }
                    catch (Exception ex)
                    {
                        // FailedScript is set only when a single script fails. Connection or
                        // listing errors set Error alone.
                        result.FailedScript = name;
                        result.Error = Describe(ex);
                        Log("Script FALLÓ: " + name + " — " + result.Error);
                        // Scripts run in name order and may depend on earlier ones, so the run
                        // stops at the first failure. Scripts already committed stay applied.
                        break; // los siguientes no se ejecutan si uno falla
                    }
                }
            }
            catch (Exception ex)
            {
                // la base no esta disponible o el fichero no se puede leer
                result.Error = Describe(ex);
                Log("No se pudieron aplicar los scripts de base de datos — " + result.Error);
            }

            return result;
        }

        /// <summary>Lista los .sql de Scripts ordenados alfabeticamente.</summary>
        private static string[] ListScriptFiles()
        {
            if (!Directory.Exists(ScriptsFolder))
                return [];

            var files = Directory.GetFiles(ScriptsFolder, "*.sql")
                .Where(f => string.Equals(Path.GetExtension(f), ".sql", StringComparison.OrdinalIgnoreCase))
                .ToArray();

            // The sort is ordinal and case-insensitive, so "10_x.sql" comes before "2_x.sql".
            // Numeric prefixes need zero padding to keep their order.
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            return files;
        }

        /// <summary>
        /// Crea la tabla de seguimiento solo si falta. Comprobar primero evita pedir
        /// un lock si ya existe. Cuando hay que crearla tampoco es un CREATE directo:
        /// entra en la MISMA exclusion y con lock_timeout, asi aun si arrancan dos
        /// launchers a la vez solo uno crea la tabla.
        /// </summary>
        private static async Task EnsureTrackingTableAsync(NpgsqlConnection conn)
        {
            await using (var exists = new NpgsqlCommand(
                "SELECT to_regclass('" + TrackingTable + "') IS NOT NULL", conn))
            {
                // to_regclass returns null for a missing table, so the check is false; an existing
                // table returns early without any lock or transaction.
                if ((bool)(await exists.ExecuteScalarAsync())!)
                    return; // ya existe — sin ningun lock ni transaccion
            }

            // Creation goes through the same advisory lock as the scripts, so two launchers
            // starting together do not both create the table.
            await using var tx = await BeginExclusiveAsync(conn);
            await ExecuteAsync(conn, tx,
                "CREATE TABLE IF NOT EXISTS " + TrackingTable + " (" +
                "script_name text PRIMARY KEY, " +
                "applied_at timestamptz NOT NULL DEFAULT now(), " +
                "applied_by text)"
            );
            await tx.CommitAsync();
        }

        /// <summary>Carga los scripts ya aplicados.</summary>
        private static async Task<HashSet<string>> LoadAppliedAsync(NpgsqlConnection conn)
        {
            // Names are compared with the default ordinal, case-sensitive comparer. A renamed file
            // that only differs in case counts as new.
            var applied = new HashSet<string>();

            await using var cmd = new NpgsqlCommand(
                "SELECT script_name FROM " + TrackingTable, conn);
            await using var reader = await cmd.ExecuteReaderAsync();
            while (await reader.ReadAsync())
                applied.Add(reader.GetString(0));

            return applied;
        }

        /// <summary>
        /// Ejecuta un script y lo registra, todo en una sola transaccion exclusiva.
        /// Cierre de la carrera de arranque: el advisory xact-lock se toma antes de
        /// leer program_scripts y se libera al acabar — asi solo un launcher aplica
        /// cada script aunque arranquen varios a la vez.
        /// </summary>
        private static async Task<bool> ApplyScriptAsync(NpgsqlConnection conn, string name, string path)
        {
            var sql = File.ReadAllText(path);
            // Mojibake (en UTF-8 el caracter de reemplazo es EFBFBD): o el archivo no esta
            // en UTF-8, o su contenido ya se corrompio al guardarlo.
            if (sql.Contains('\uFFFD'))
                throw new InvalidDataException("El archivo no está guardado como UTF-8.");

            // An empty or whitespace-only file returns false and gets no tracking row. Filling it
            // in later lets it run on the next start.
            if (string.IsNullOrWhiteSpace(sql))
                return false;

            // The lock is taken before the tracking row is checked again. The set loaded at
            // startup may be stale by now.
            await using var tx = await BeginExclusiveAsync(conn);

            await using (var check = new NpgsqlCommand(
                "SELECT EXISTS (SELECT 1 FROM " + TrackingTable + " WHERE script_name = @name)", conn, tx))
            {
                check.Parameters.AddWithValue("name", name);
                // Another machine committed this script after the initial load; returning false
                // keeps it out of Applied and out of the log.
                if ((bool)(await check.ExecuteScalarAsync())!)
                    return false; // aplicado por otro PC mientras tanto
            }

            // Un ALTER pendiente (AccessExclusiveLock) es FIFO y bloquea todos los SELECT
            // que vengan despues hasta que se ejecute. Con lock_timeout, si la tabla esta
            // en uso el script falla rapido en vez de colapsar el arranque de todos los PC.
            await ExecuteAsync(conn, tx, $"SET LOCAL lock_timeout = '{ScriptLockTimeoutSeconds}s'");

            // El script se ejecuta tal cual: el propio SQL debe ser idempotente
            // (CREATE ... IF NOT EXISTS, guardas de existencia, etc.)
            await ExecuteAsync(conn, tx, sql, ScriptCommandTimeoutSeconds);

            // The tracking row is inserted in the same transaction as the script. A script that
            // fails is rolled back and stays pending; its name is never recorded without the
            // script having run.
            await using (var record = new NpgsqlCommand(
                "INSERT INTO " + TrackingTable + " (script_name, applied_by) VALUES (@name, @by)", conn, tx))
            {
                record.Parameters.AddWithValue("name", name);
                record.Parameters.AddWithValue("by", Environment.UserName + "@" + Environment.MachineName);
                await record.ExecuteNonQueryAsync();
            }

            await tx.CommitAsync();
            return true;
        }

        /// <summary>
        /// Crea la transaccion y toma el advisory xact-lock. Si algo falla al tomar el
        /// lock, la transaccion se descarta (Dispose la reversiona) para no dejar un
        /// "idle in transaction" colgado.
        /// </summary>
        private static async Task<NpgsqlTransaction> BeginExclusiveAsync(NpgsqlConnection conn)
        {
            var tx = await conn.BeginTransactionAsync();
            try
            {
                // Waiting for the advisory lock is capped at 60 s. Past that the transaction is
                // disposed and the error reaches the caller.
                await ExecuteAsync(conn, tx, $"SET LOCAL lock_timeout = '{AdvisoryLockWaitSeconds}s'");
                await ExecuteAsync(conn, tx, $"SELECT pg_advisory_xact_lock({AdvisoryLockKey})");
                return tx;
            }
            catch
            {
                await tx.DisposeAsync();
                throw;
            }
        }

        /// <summary>Ejecuta un comando dentro de la transaccion, con timeout opcional.</summary>
        private static async Task ExecuteAsync(NpgsqlConnection conn, NpgsqlTransaction tx,
            string sql, int? timeoutSeconds = null)
        {
            await using var cmd = new NpgsqlCommand(sql, conn, tx);
            if (timeoutSeconds.HasValue)
                cmd.CommandTimeout = timeoutSeconds.Value;
            await cmd.ExecuteNonQueryAsync();
        }

        /// <summary>Mensaje legible, añadiendo el detalle SQL si existe.</summary>
        private static string Describe(Exception ex)
        {
            // SqlState and Where hold the Postgres error code and the statement position, which
            // the plain Message leaves out.
            if (ex is PostgresException pg)
                return pg.SqlState + ": " + pg.MessageText +
                       (string.IsNullOrEmpty(pg.Where) ? "" : " (" + pg.Where + ")");
            return ex.Message;
        }

        /// <summary>Anota una línea en el log del lanzador.</summary>
        private static void Log(string message)
        {
            try
            {
                Directory.CreateDirectory(LauncherBootstrap.AppDataFolder);
                var file = new FileInfo(LogPath);
                // The log is deleted once it passes 512 KiB (524288 bytes), so the history
                // restarts rather than being trimmed.
                if (file.Exists && file.Length > MaxLogBytes)
                    file.Delete();

                File.AppendAllText(LogPath,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + Environment.MachineName + "] " +
                    message + Environment.NewLine);
            }
            catch
            {
                // el log nunca debe tumbar el arranque
            }
        }
    }

    /// <summary>Resultado de aplicar scripts.</summary>
    public sealed class ScriptRunResult
    {
        /// <summary>Scripts aplicados en esta ejecucion.</summary>
        public List<string> Applied { get; } = new();

        /// <summary>Script que falló, si lo hubo.</summary>
        public string? FailedScript { get; set; }

        /// <summary>Mensaje de error, si lo hubo.</summary>
        public string? Error { get; set; }

        /// <summary>Indica si hubo algún fallo.</summary>
        public bool Failed => Error != null;
    }
}
