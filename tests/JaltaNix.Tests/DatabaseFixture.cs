using JaltaNix.Utilities;
using Npgsql;

namespace JaltaNix.Tests;

/// <summary>
/// A fresh database on the PostgreSQL that .ci/run starts (JALTANIX_DB_* variables), put where the
/// login puts it: SharedData.Connection, with the schema and seed applied by the launcher's own
/// DbScriptRunner from the Scripts folder.
/// </summary>
public sealed class DatabaseFixture : IAsyncLifetime
{
    public static readonly string DatabaseName = Env("JALTANIX_DB_NAME", "jaltanix_tests");

    public string ConnectionString { get; private set; } = "";

    private static string Env(string name, string fallback) =>
        Environment.GetEnvironmentVariable(name) is { Length: > 0 } value ? value : fallback;

    public async Task InitializeAsync()
    {
        var server = new NpgsqlConnectionStringBuilder
        {
            Host = Env("JALTANIX_DB_HOST", "127.0.0.1"),
            Port = int.Parse(Env("JALTANIX_DB_PORT", "5432")),
            Username = Env("JALTANIX_DB_USER", "postgres"),
            Password = Env("JALTANIX_DB_PASSWORD", ""),
            Database = "postgres",
            Pooling = false,
        };
        await using (var admin = new NpgsqlConnection(server.ConnectionString))
        {
            await admin.OpenAsync();
            await using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS {DatabaseName} WITH (FORCE)", admin);
            await drop.ExecuteNonQueryAsync();
            await using var create = new NpgsqlCommand($"CREATE DATABASE {DatabaseName}", admin);
            await create.ExecuteNonQueryAsync();
        }

        server.Database = DatabaseName;
        server.Pooling = true;
        ConnectionString = server.ConnectionString;
        var run = await JaltaNix.Launcher.DbScriptRunner.ApplyPendingAsync(ConnectionString);
        if (run.Failed) throw new InvalidOperationException($"{run.FailedScript}: {run.Error}");
        SharedData.Connection = new Connection
        {
            Name = "tests",
            Host = server.Host,
            Port = server.Port,
            Database = DatabaseName,
            Username = server.Username,
            Password = server.Password,
            Active = true,
        };
    }

    public Task DisposeAsync() => Task.CompletedTask;
}

[CollectionDefinition("database")]
public sealed class DatabaseCollection : ICollectionFixture<DatabaseFixture>;
