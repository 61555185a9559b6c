// STAND-IN for the report host JaltaNix.Report.Crystall.exe (a Crystal Reports viewer that can't be had).
// 004 writes the report's rows as CSV into the Report folder (JaltaNix.Utilities.Routes.Report.FileView(),
// which ends with a separator: names are appended to it) and starts this program, next to its own exe,
// with positional arguments:
//   0 report path (e.g. Rrhh\Detailed\AdmonitionDetailReport)  1 company  2 address  3 RNC  4 phones
//   5 user  6 data set  7 file name (the CSV is <Report folder><file name>.csv)  8.. extras (grouping, flags)
// It writes <Report folder><file name>.html with the header lines, the extras, the rows of <file name>Filter.csv
// when the page wrote one, and the rows, and prints that file's path.
using System.Data;
using System.Diagnostics;
using System.Text;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using JaltaNix.Report.Crystall.Rrhh.Detailed;

if (args.Length < 8)
{
    Console.Error.WriteLine("usage: JaltaNix.Report.Crystall <report path> <company> <address> <RNC> <phones> <user> <data set> <file name> [extras...]");
    return 2;
}
var folder = JaltaNix.Utilities.Routes.Report.FileView();
var csv = folder + args[7] + ".csv";
if (!File.Exists(csv))
{
    Console.Error.WriteLine($"no data: {csv}");
    return 1;
}

// Rrhh\Detailed\<X> is one of 002's detailed reports when 002 has a Cached<X>; any other report is a plain one.
var name = args[0].Split('\\', '/')[^1];
var cached = args[0].Replace('/', '\\').StartsWith(@"Rrhh\Detailed\", StringComparison.OrdinalIgnoreCase)
    ? typeof(CachedAdmonitionDetailReport).Assembly.GetType($"{typeof(CachedAdmonitionDetailReport).Namespace}.Cached{name}")
    : null;
var report = cached is null ? new ReportDocument { Title = name } : ((ICachedReport)Activator.CreateInstance(cached)!).CreateReport();

report.HeaderLines.AddRange([args[1], args[2], $"RNC: {args[3]}", $"Tel.: {args[4]}", $"Usuario: {args[5]}   Fecha: {DateTime.Now:dd/MM/yyyy HH:mm}"]);
if (args.Skip(8).Any(a => a != ""))
    report.HeaderLines.Add("Parámetros: " + string.Join(" | ", args.Skip(8)));
var filter = folder + args[7] + "Filter.csv";
if (File.Exists(filter))
    report.Tables.Add(ReadCsv(filter, "Filtros"));
report.Tables.Add(ReadCsv(csv, args[6]));

var output = folder + args[7] + ".html";
report.ExportToHtml(output);
Console.WriteLine(output);
if (OperatingSystem.IsWindows())
    Process.Start(new ProcessStartInfo(output) { UseShellExecute = true });
return 0;

// A CSV with a header line; the separator (',' ';' or tab) is the one the header line holds most of;
// fields may be quoted ("" is a quote inside a quoted field).
static DataTable ReadCsv(string path, string tableName)
{
    var text = File.ReadAllText(path);
    var separator = new[] { ',', ';', '\t' }.MaxBy(c => text.TakeWhile(x => x != '\n').Count(x => x == c));
    var rows = new List<List<string>> { new() };
    var field = new StringBuilder();
    var quoted = false;
    for (var i = 0; i < text.Length; i++)
    {
        var c = text[i];
        if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
        else if (c == '"') quoted = !quoted;
        else if (quoted || (c != separator && c != '\n' && c != '\r')) field.Append(c);
        else if (c != '\r') { rows[^1].Add(field.ToString()); field.Clear(); if (c == '\n') rows.Add([]); }
    }
    rows[^1].Add(field.ToString());
    rows.RemoveAll(r => r.All(f => f == ""));

    var table = new DataTable(tableName);
    foreach (var header in rows.FirstOrDefault() ?? [])
        table.Columns.Add(table.Columns.Contains(header) ? $"{header} ({table.Columns.Count + 1})" : header);
    foreach (var row in rows.Skip(1))
        table.Rows.Add(row.Take(table.Columns.Count).ToArray<object>());
    return table;
}
