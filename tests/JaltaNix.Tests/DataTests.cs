/*
 * Checks the scripted PostgreSQL schema against the data layer, each test on a fresh copy of the
 * database. One test runs a one-row query through every DbSet of the main context, writes the
 * clock's encrypted connection file, then does the same for the clock context. Another test saves
 * a company, department and employee through one context and reads them back through a second. A
 * third asks information_schema for the columns two tables must have.
 */
using System.Xml.Serialization;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace JaltaNix.Tests;

[Collection("database"), FreshDatabase]
public class DataTests(DatabaseFixture db)
{
    /// <summary>
    /// Finds every property whose type is DbSet&lt;T&gt; by reflection. The cast to
    /// IQueryable&lt;object&gt; holds through covariance because the entity types are classes.
    /// Take(1) keeps each query to at most one row, yet still makes the database read the mapped
    /// table and columns, so any mismatch throws.
    /// </summary>
    private static async Task QueryEverySet(DbContext context)
    {
        foreach (var set in context.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType
                     && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
        {
            var query = (IQueryable<object>)set.GetValue(context)!;
            await query.Take(1).ToListAsync();
        }
    }

    [Fact]
    public async Task Every_entity_set_of_both_contexts_queries_the_scripted_database()
    {
        await using var context = new JaltanixContext();
        await QueryEverySet(context);

        // The clock reads its connection from App.Select.config in the working directory.
        var c = SharedData.Connection;
        // Each connection field except the port is encrypted before it is serialized. ClockContext
        // is created only after this file exists.
        using (var file = File.Create("App.Select.config"))
            new XmlSerializer(typeof(Connection)).Serialize(file, new Connection
            {
                Host = EncryptionHelper.Encrypt(c.Host!), Database = EncryptionHelper.Encrypt(c.Database!),
                Username = EncryptionHelper.Encrypt(c.Username!), Password = EncryptionHelper.Encrypt(c.Password!), Port = c.Port,
            });
        await using var clock = new ClockContext();
        await QueryEverySet(clock);
    }

    [Fact]
    public async Task An_employee_reads_back_with_its_company_and_department()
    {
        await using (var context = new JaltanixContext())
        {
            context.SisCompanias.Add(new SisCompania { CiaCodigo = "9001", CiaNombre = "Prueba SRL" });
            context.NomDepartamentos.Add(new NomDepartamento { CiaCodigo = "9001", DepCodigo = "D1", DepNombre = "Ventas" });
            context.NomEmpleados.Add(new NomEmpleado
            {
                CiaCodigo = "9001", EmpCod = "E1", EmpNombres = "Ana", EmpApellidos = "Pérez", EmpNom = "Ana Pérez", DepCodigo = "D1", EmpImagen = [],
            });
            await context.SaveChangesAsync();
        }

        await using var read = new JaltanixContext();
        // A second context starts with no tracked entities, so the employee and its company come
        // back from the database rather than from the first context.
        var employee = await read.NomEmpleados.Include(e => e.CiaCodigoNavigation).SingleAsync(e => e.EmpCod == "E1");
        Assert.Equal("Prueba SRL", employee.CiaCodigoNavigation!.CiaNombre);
        var department = await read.NomDepartamentos.SingleAsync(d => d.CiaCodigo == employee.CiaCodigo && d.DepCodigo == employee.DepCodigo);
        Assert.Equal("Ventas", department.DepNombre);
    }

    [Fact]
    public async Task Tables_named_by_the_given_sql_have_their_columns()
    {
        await using var conn = new NpgsqlConnection(db.ConnectionString);
        await conn.OpenAsync();
        async Task<HashSet<string>> Columns(string schema, string table)
        {
            await using var cmd = new NpgsqlCommand(
                "SELECT column_name FROM information_schema.columns WHERE table_schema = @s AND table_name = @t", conn);
            cmd.Parameters.AddWithValue("s", schema);
            cmd.Parameters.AddWithValue("t", table);
            var names = new HashSet<string>();
            await using var reader = await cmd.ExecuteReaderAsync();
            while (await reader.ReadAsync()) names.Add(reader.GetString(0));
            return names;
        }

        // Assert.Subset takes the actual columns as the superset. The table may therefore have
        // extra columns, but it must have each listed one.
        Assert.Subset(await Columns("sis", "auditoria"), new HashSet<string>
            { "id", "id_transaccion", "compania", "fecha_hora", "usuario_id", "tipo_accion", "tabla", "proceso", "llave_primaria" });
        Assert.Subset(await Columns("public", "program_versions"), new HashSet<string> { "id", "current_version", "installerpath", "patch_notes" });
    }
}
