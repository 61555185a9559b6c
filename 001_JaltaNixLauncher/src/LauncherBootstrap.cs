/*
 * Decides at startup whether to launch the installed desktop executable directly or to show an
 * update window first. It reads the chosen connection name from a per-user JSON file and resolves
 * it against an XML list of encrypted connections. It compares the executable's file version with
 * the newest row of a Postgres version table. The pending database scripts run before launch when
 * the install is current; otherwise they are handed to the update window as a callback. Each step
 * that returns nothing, and any exception, falls back to launching the executable, so an
 * unreachable server only skips the check and the scripts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using Npgsql;

namespace JaltaNix.Launcher;

/// <summary>
/// Flujo principal del lanzador:
///   1. Lee la conexión seleccionada en launcher.json.
///   2. Lee la versión instalada del exe SofIA.
///   3. Consulta la tabla program_versions en Postgres.
///   4. Si la versión instalada es inferior → muestra pantalla de actualización.
///   5. Si está al día → aplica los scripts pendientes, lanza el exe y se cierra.
/// Si cualquier paso falla, lanza el exe sin bloquear al usuario.
/// </summary>
internal class LauncherBootstrap
{
    // ── Constantes de ruta ────────────────────────────────────────────────────
    private static readonly string SofiaInstallFolder =
        @"C:\CyneVia\JaltaNix";

    /// <summary>
    /// Shared by StartSofia and GetInstalledVersion, so the executable that is launched is the same
    /// one whose version is read.
    /// </summary>
    private static readonly string SofiaExeName = "JaltaNix.UI.WPF.exe";

    // AppData del usuario.
    internal static readonly string AppDataFolder = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "CyneVia", "JaltaNix");

    /// <summary>
    /// Per-user roaming AppData path, written by SaveSelectedConnectionName and read by
    /// ReadSelectedConnection.
    /// </summary>
    private static readonly string LauncherConfigPath =
        Path.Combine(AppDataFolder, "launcher.json");

    /// <summary>
    /// The connection list lives next to the executable, not in AppData, so every user of the
    /// machine sees the same list.
    /// </summary>
    private static readonly string AppConfigPath =
        Path.Combine(SofiaInstallFolder, "App.config");

    // ── Punto de entrada ──────────────────────────────────────────────────────
    public async Task RunAsync()
    {
        try
        {
            // Each null result below ends the run by launching the executable without running any
            // database scripts.
            ConnectionInfo? info = ReadSelectedConnection();
            if (info == null) { StartSofia(); return; }

            Version? installedVersion = GetInstalledVersion();
            if (installedVersion == null) { StartSofia(); return; }

            ProgramVersionInfo? dbVersion = await QueryDbVersionAsync(info, installedVersion.ToString());
            if (dbVersion == null) { StartSofia(); return; }

            if (!Version.TryParse(dbVersion.CurrentVersion, out Version? latestVersion)
                || installedVersion >= latestVersion)
            {
                // Scripts run before launch and their result is ignored here. A failure that
                // throws is caught below, which still launches the executable.
                await ApplyDbScriptsAsync(info);
                StartSofia();
                return;
            }

            // The lambda captures the resolved connection, so the window can run the same pending
            // scripts later without reading the configuration again.
            UpdateWindow updateWindow = new(
                dbVersion.InstallerPath,
                dbVersion.CurrentVersion,
                dbVersion.PatchHistory,
                () => ApplyDbScriptsAsync(info));
            // Making the update window the main window keeps the application running after this
            // method returns, since no shutdown is requested on this path.
            Application.Current.MainWindow = updateWindow;
            updateWindow.Show();
        }
        catch
        {
            // Ante cualquier error imprevisto, nunca bloquear el acceso a SofIA.
            StartSofia();
        }
    }

    // ── Métodos internos ──────────────────────────────────────────────────────

    internal static void StartSofia()
    {
        string exePath = Path.Combine(SofiaInstallFolder, SofiaExeName);
        if (!File.Exists(exePath))
        {
            MessageBox.Show(
                $"No se encontró el ejecutable de CYVINIX Sofía en:\n{exePath}",
                "CYVINIX Sofía Launcher",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            // Shutdown is also called when the executable is missing, so the launcher never stays
            // open without a window.
            Application.Current.Shutdown();
            return;
        }

        // The working directory is set to the install folder so that relative paths inside the
        // launched program resolve there.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
        {
            FileName = exePath,
            WorkingDirectory = SofiaInstallFolder,
            UseShellExecute = true
        });
        // The launcher exits right after starting the process and does not wait for it.
        Application.Current.Shutdown();
    }

    /// <summary>
    /// Returns null when the file is missing, has no file version, or holds a string that Version
    /// cannot parse.
    /// </summary>
    private static Version? GetInstalledVersion()
    {
        string exePath = Path.Combine(SofiaInstallFolder, SofiaExeName);
        if (!File.Exists(exePath)) return null;
        System.Diagnostics.FileVersionInfo fvi =
            System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath);
        if (fvi.FileVersion == null) return null;
        return Version.TryParse(fvi.FileVersion, out Version? v) ? v : null;
    }

    private static ConnectionInfo? ReadSelectedConnection()
    {
        if (!File.Exists(LauncherConfigPath)) return null;
        try
        {
            string json = File.ReadAllText(LauncherConfigPath);
            LauncherConfig? cfg = JsonSerializer.Deserialize<LauncherConfig>(json);
            // A file without a "SelectedConnection" key, or one whose value is null, gives null
            // and so skips the database check.
            if (cfg?.SelectedConnectionName is null) return null;
            return LoadConnectionByName(cfg.SelectedConnectionName, AppConfigPath);
        }
        catch { return null; }
    }

    /// <summary>
    /// Internal and path-parameterised, so callers other than ReadSelectedConnection can resolve a
    /// name against any XML file of the same shape.
    /// </summary>
    internal static ConnectionInfo? LoadConnectionByName(string name, string appConfigPath)
    {
        if (!File.Exists(appConfigPath)) return null;
        try
        {
            // The root element must be named ArrayOfConnection; a file with any other root fails
            // to deserialize and the catch returns null.
            XmlSerializer xs = new(typeof(List<ConnectionDto>), new XmlRootAttribute("ArrayOfConnection"));
            using StreamReader reader = new(appConfigPath);
            List<ConnectionDto>? list = (List<ConnectionDto>?)xs.Deserialize(reader);
            if (list == null) return null;
            // Only active entries qualify, and names match case-insensitively. An inactive entry
            // with the chosen name is passed over.
            ConnectionDto? dto = list.FirstOrDefault(c =>
                string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase) && c.Active);
            // Falls back to the first active entry of any name, so a stale or renamed selection
            // still yields a connection.
            dto ??= list.FirstOrDefault(c => c.Active);
            if (dto == null) return null;
            return new ConnectionInfo
            {
                Host     = EncryptionHelper.Decrypt(dto.Host),
                Port     = dto.Port,
                Database = EncryptionHelper.Decrypt(dto.Database),
                Username = EncryptionHelper.Decrypt(dto.Username),
                Password = EncryptionHelper.Decrypt(dto.Password)
            };
        }
        catch { return null; }
    }

    /// <summary>
    /// Both timeouts are in seconds, so an unreachable or slow server fails within a few seconds
    /// and the callers' catch blocks take over.
    /// </summary>
    private static string BuildConnectionString(ConnectionInfo info) =>
        new NpgsqlConnectionStringBuilder
        {
            Host = info.Host,
            Port = info.Port,
            Database = info.Database,
            Username = info.Username,
            Password = info.Password,
            Timeout = 5,
            CommandTimeout = 5
        }.ConnectionString;

    private static Task<ScriptRunResult> ApplyDbScriptsAsync(ConnectionInfo info)
        => DbScriptRunner.ApplyPendingAsync(BuildConnectionString(info));

    /// <summary>
    /// Lee la fila más reciente de program_versions (mayor id) como versión
    /// objetivo de actualización, junto con las notas de parche de las
    /// versiones superiores a la instalada.
    /// Devuelve <c>null</c> si la tabla no existe, está vacía o cualquier
    /// query falla, para no bloquear el inicio de SofIA.
    /// </summary>
    internal static async Task<ProgramVersionInfo?> QueryDbVersionAsync(
        ConnectionInfo info, string installedVersion)
    {
        string connectionString = BuildConnectionString(info);

        try
        {
            await using NpgsqlConnection conn = new(connectionString);
            await conn.OpenAsync();

            // Programa disponible (más reciente por id, no por versión)
            await using NpgsqlCommand cmd = new(
                "SELECT current_version, installerpath FROM program_versions ORDER BY id DESC LIMIT 1",
                conn);
            await using System.Data.Common.DbDataReader r = await cmd.ExecuteReaderAsync();
            // An empty table returns null, which launches the executable without running scripts.
            if (!await r.ReadAsync()) return null;

            string currentVersion = r.GetString(0);
            string installerPath = r.GetString(1);
            // The first reader must be closed before cmd2 runs, because a single Npgsql connection
            // allows only one open reader at a time.
            await r.CloseAsync();

            // Historial de parches posteriores a installedVersion (comparación de componentes enteros)
            await using NpgsqlCommand cmd2 = new(
                "SELECT current_version, patch_notes FROM program_versions " +
                "WHERE string_to_array(current_version, '.')::int[] > string_to_array(@installed, '.')::int[] " +
                "AND patch_notes IS NOT NULL ORDER BY id DESC",
                conn);
            cmd2.Parameters.AddWithValue("installed", installedVersion);
            List<VersionPatchInfo> patchHistory = new();
            await using System.Data.Common.DbDataReader r2 = await cmd2.ExecuteReaderAsync();
            while (await r2.ReadAsync())
            {
                string version = r2.GetString(0);
                string json    = r2.GetString(1);
                List<PatchCategory>? categories = null;
                // A row whose JSON fails to parse, or parses to null, is still added, but with an
                // empty category list.
                try { categories = JsonSerializer.Deserialize<List<PatchCategory>>(json); }
                catch { /* JSON inválido — se omite esta fila */ }
                patchHistory.Add(new VersionPatchInfo { Version = version, Categories = categories ?? new() });
            }

            return new ProgramVersionInfo
            {
                CurrentVersion = currentVersion,
                InstallerPath = installerPath,
                PatchHistory = patchHistory
            };
        }
        catch
        {
            // Any connection, SQL or read error is turned into null, so RunAsync launches without
            // the version check.
            return null;
        }
    }

    /// <summary>
    /// Overwrites the whole launcher.json with just the selected name, indented.
    /// </summary>
    internal static void SaveSelectedConnectionName(string connectionName)
    {
        try
        {
            // Se crea aquí por si el lanzador corre antes de SofIA (primera ejecución).
            Directory.CreateDirectory(AppDataFolder);
            LauncherConfig cfg = new() { SelectedConnectionName = connectionName };
            string json = JsonSerializer.Serialize(cfg, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(LauncherConfigPath, json);
        }
        catch { /* ignorar errores de escritura */ }
    }

    // ── Modelos internos ──────────────────────────────────────────────────────

    internal sealed record ProgramVersionInfo
    {
        public string CurrentVersion { get; init; } = "";
        public string InstallerPath { get; init; } = "";
        public List<VersionPatchInfo> PatchHistory { get; init; } = new();
    }

    internal sealed record ConnectionInfo
    {
        public string Host { get; init; } = "";
        /// <summary>
        /// Port defaults to Postgres's standard 5432 only for instances built without a Port;
        /// LoadConnectionByName always copies the stored port.
        /// </summary>
        public int Port { get; init; } = 5432;
        public string Database { get; init; } = "";
        public string Username { get; init; } = "";
        public string Password { get; init; } = "";
    }

    internal sealed class LauncherConfig
    {
        /// <summary>
        /// Both reading and writing use the JSON key "SelectedConnection", not the property name.
        /// </summary>
        [JsonPropertyName("SelectedConnection")]
        public string? SelectedConnectionName { get; set; }
    }
}
