using JaltaNix.Utilities;
using Npgsql;

namespace JaltaNix.Tests;

/// <summary>
/// A fresh database on the PostgreSQL that .ci/run starts (JALTANIX_DB_* variables), put where the
/// login puts it: SharedData.Connection, with the schema and seed applied by the launcher's own
/// DbScriptRunner from the Scripts folder into a template; every test starts on a copy of it
/// (<see cref="Fresh"/>, called by each test class's constructor).
/// </summary>
public sealed class DatabaseFixture : IAsyncLifetime
{
    public static readonly string DatabaseName = Env("JALTANIX_DB_NAME", "jaltanix_tests");

    public string ConnectionString { get; private set; } = "";

    private static string admin = "";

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
        admin = server.ConnectionString;
        Execute($"DROP DATABASE IF EXISTS {DatabaseName}_template WITH (FORCE)", $"CREATE DATABASE {DatabaseName}_template");

        server.Database = DatabaseName + "_template";
        server.Pooling = true;
        var run = await JaltaNix.Launcher.DbScriptRunner.ApplyPendingAsync(server.ConnectionString);
        if (run.Failed) throw new InvalidOperationException($"{run.FailedScript}: {run.Error}");
        NpgsqlConnection.ClearAllPools();

        server.Database = DatabaseName;
        ConnectionString = server.ConnectionString;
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

    /// <summary>A new copy of the scripted database for the test about to run.</summary>
    public static void Fresh()
    {
        NpgsqlConnection.ClearAllPools();
        Execute($"DROP DATABASE IF EXISTS {DatabaseName} WITH (FORCE)", $"CREATE DATABASE {DatabaseName} TEMPLATE {DatabaseName}_template");
    }

    private static void Execute(params string[] statements)
    {
        using var connection = new NpgsqlConnection(admin);
        connection.Open();
        foreach (var sql in statements)
        {
            using var command = new NpgsqlCommand(sql, connection);
            command.ExecuteNonQuery();
        }
    }
}

[CollectionDefinition("database")]
public sealed class DatabaseCollection : ICollectionFixture<DatabaseFixture>;

/// <summary>Runs each test of the class on a fresh copy of the scripted database.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class FreshDatabaseAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    public override void Before(System.Reflection.MethodInfo methodUnderTest) => DatabaseFixture.Fresh();
}
