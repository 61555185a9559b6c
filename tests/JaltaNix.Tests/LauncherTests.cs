/*
 * Tests the launcher's start-up steps without its window: the version check against
 * program_versions, running SQL scripts from the Scripts folder in name order, and reading the
 * saved connection. ScratchAsync gives a test its own empty database; Info turns a connection
 * string into the launcher's connection details. Test scripts written into Scripts are deleted in
 * finally blocks so they don't reach other tests.
 */
using System.Diagnostics;
using System.Text.Json;
using System.Xml.Serialization;
using JaltaNix.Launcher;
using JaltaNix.Utilities;
using Npgsql;
using EncryptionHelper = JaltaNix.Utilities.EncryptionHelper;

namespace JaltaNix.Tests;

[Collection("database"), FreshDatabase]
public class LauncherTests(DatabaseFixture db)
{
    /// <summary>
    /// Connects to the maintenance database "postgres" to drop and recreate the named one, and
    /// returns a connection string for it. Pooling is off so no pooled connection stays open on it;
    /// WITH (FORCE) ends other sessions that would block the drop.
    /// </summary>
    private async Task<string> ScratchAsync(string name)
    {
        var b = new NpgsqlConnectionStringBuilder(db.ConnectionString) { Database = "postgres", Pooling = false };
        await using (var admin = new NpgsqlConnection(b.ConnectionString))
        {
            await admin.OpenAsync();
            await new NpgsqlCommand($"DROP DATABASE IF EXISTS {name} WITH (FORCE)", admin).ExecuteNonQueryAsync();
            await new NpgsqlCommand($"CREATE DATABASE {name}", admin).ExecuteNonQueryAsync();
        }
        b.Database = name;
        return b.ConnectionString;
    }

    private static LauncherBootstrap.ConnectionInfo Info(string cs)
    {
        var b = new NpgsqlConnectionStringBuilder(cs);
        // A missing password becomes an empty string.
        return new LauncherBootstrap.ConnectionInfo { Host = b.Host!, Port = b.Port, Database = b.Database!, Username = b.Username!, Password = b.Password ?? "" };
    }

    [Fact]
    public async Task On_the_seeded_database_the_version_check_passes_and_a_pending_script_is_applied()
    {
        // RunAsync's path as far as it runs without WPF: the installed FileVersion (the build gives the exe the
        // assembly's), the version check against program_versions, then the pending scripts before the start.
        var installed = Version.Parse(FileVersionInfo.GetVersionInfo(Path.Combine(AppContext.BaseDirectory, "JaltaNix.UI.WPF.dll")).FileVersion!);
        var dbVersion = await LauncherBootstrap.QueryDbVersionAsync(Info(db.ConnectionString), installed.ToString());
        Assert.NotNull(dbVersion);
        // The seeded database must not require a newer version than the one installed.
        Assert.True(installed >= Version.Parse(dbVersion.CurrentVersion));

        var script = Path.Combine(AppContext.BaseDirectory, "Scripts", "zz_launchertest_pending.sql");
        File.WriteAllText(script, "CREATE TABLE lt_pending (n int);");
        try
        {
            // Only the new script is applied, so every other script was already recorded as run on
            // the seeded database.
            Assert.Equal(["zz_launchertest_pending.sql"], (await DbScriptRunner.ApplyPendingAsync(db.ConnectionString)).Applied);
        }
        finally
        {
            File.Delete(script);
        }
    }

    [Fact]
    public async Task Finds_a_newer_version_with_its_patch_notes_and_none_when_up_to_date()
    {
        var cs = await ScratchAsync("jaltanix_launcher_versions");
        // Runs the real scripts first so the scratch database has the launcher's tables.
        await DbScriptRunner.ApplyPendingAsync(cs);
        await using (var conn = new NpgsqlConnection(cs))
        {
            await conn.OpenAsync();
            await new NpgsqlCommand("""
                CREATE TABLE IF NOT EXISTS program_versions (id int PRIMARY KEY, current_version varchar(30), installerpath text, patch_notes json);
                INSERT INTO program_versions (id, current_version, installerpath, patch_notes) VALUES
                  (901, '2.0.0.0', 'a.msi', NULL), (902, '2.1.0.0', 'https://example.com/b.msi', '[{"category":"Nómina","items":["ISR 2025"]}]');
                """, conn).ExecuteNonQueryAsync();
        }
        var info = Info(cs);

        var update = (await LauncherBootstrap.QueryDbVersionAsync(info, "2.0.0.0"))!;
        Assert.Equal(("2.1.0.0", "https://example.com/b.msi"), (update.CurrentVersion, update.InstallerPath));
        var category = Assert.Single(Assert.Single(update.PatchHistory).Categories);
        Assert.Equal(("Nómina", "ISR 2025"), (category.Category, Assert.Single(category.Items)));

        // Already on the newest version, there are no patch notes to show.
        var none = (await LauncherBootstrap.QueryDbVersionAsync(info, "2.1.0.0"))!;
        Assert.Empty(none.PatchHistory);
        Assert.True(new Version("2.1.0.0") >= Version.Parse(none.CurrentVersion));
    }

    [Fact]
    public async Task Scripts_run_in_name_order_once_and_stop_at_a_failure()
    {
        var cs = await ScratchAsync("jaltanix_launcher_scripts");
        var dir = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "Scripts")).FullName;
        string[] names = ["zz_launchertest_1.sql", "zz_launchertest_2.sql", "zz_launchertest_3.sql"];
        void Write(int i, string sql) => File.WriteAllText(Path.Combine(dir, names[i]), sql);
        try
        {
            Write(0, "CREATE TABLE lt (n int);");
            // The second script references a missing table, so it fails.
            Write(1, "INSERT INTO lt_missing VALUES (2);");
            Write(2, "INSERT INTO lt VALUES (3);");
            var failed = await DbScriptRunner.ApplyPendingAsync(cs);
            // Filtered to the test's own scripts, since the scratch database also receives the
            // real ones; the first is applied and running stops at the second, leaving the third.
            Assert.Equal(names[..1], failed.Applied.Where(names.Contains));
            Assert.Equal(names[1], failed.FailedScript);

            Write(1, "INSERT INTO lt VALUES (2);");
            // After the fix, a rerun applies the failed script and the one after it; a third run
            // applies nothing and reports no failure.
            Assert.Equal(names[1..], (await DbScriptRunner.ApplyPendingAsync(cs)).Applied);
            var again = await DbScriptRunner.ApplyPendingAsync(cs);
            Assert.Empty(again.Applied);
            Assert.False(again.Failed);

            await using var conn = new NpgsqlConnection(cs);
            await conn.OpenAsync();
            var recorded = await new NpgsqlCommand(
                "SELECT string_agg(script_name, ',' ORDER BY script_name) FROM program_scripts WHERE script_name LIKE 'zz_launchertest%'", conn).ExecuteScalarAsync();
            // program_scripts holds each test script once, in name order.
            Assert.Equal(string.Join(",", names), recorded);
        }
        finally
        {
            foreach (var name in names) File.Delete(Path.Combine(dir, name));
        }
    }

    [Fact]
    public void Reads_the_connection_the_program_saved_and_chose()
    {
        List<Connection> saved =
        [
            new() { Name = "Central", Host = "db-central", Port = 5432, Database = "nomina", Username = "pedro", Password = "x1", Order = 1, Active = true },
            new() { Name = "Sucursal", Host = "db-sucursal", Port = 5433, Database = "payroll", Username = "ana", Password = "s3cret", Order = 2, Active = true },
        ];
        // Stored connections keep host, database, user and password encrypted, while name, port
        // and order stay plain.
        foreach (var c in saved)
        {
            c.Host = EncryptionHelper.Encrypt(c.Host!);
            c.Database = EncryptionHelper.Encrypt(c.Database!);
            c.Username = EncryptionHelper.Encrypt(c.Username!);
            c.Password = EncryptionHelper.Encrypt(c.Password!);
        }
        var path = Path.Combine(Path.GetTempPath(), $"launcher_{Guid.NewGuid():N}.config");
        using (var writer = new StreamWriter(path)) new XmlSerializer(typeof(List<Connection>)).Serialize(writer, saved);
        // Built through JSON so the key SelectedConnection has to bind to SelectedConnectionName
        // as the launcher's config file would.
        var cfg = JsonSerializer.Deserialize<LauncherBootstrap.LauncherConfig>(JsonSerializer.Serialize(new { SelectedConnection = "Sucursal" }))!;

        // Reads the XML file, picks the connection by name and decrypts its fields; the file is
        // removed before the check.
        var info = LauncherBootstrap.LoadConnectionByName(cfg.SelectedConnectionName!, path);
        File.Delete(path);

        // Compared with Assert.Equal, so this relies on ConnectionInfo's equality over its fields.
        Assert.Equal(new LauncherBootstrap.ConnectionInfo { Host = "db-sucursal", Port = 5433, Database = "payroll", Username = "ana", Password = "s3cret" }, info);
    }
}
