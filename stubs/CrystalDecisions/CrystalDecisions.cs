// STAND-IN for the Crystal Reports engine (CrystalDecisions.Shared, .ReportSource, .CrystalReports.Engine),
// which can't be had here. One assembly holds only what its callers use: 002's Cached*DetailReport classes
// and the report host stand-in (stubs/JaltaNix.Report.Crystall). ReportDocument renders plainly: its header
// lines and data tables become one HTML file.
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Text;

namespace CrystalDecisions.Shared
{
    /// <summary>Only named by the ToolboxBitmap attributes of 002's cached reports.</summary>
    public class ExportOptions { }

    /// <summary>The request a cached report's key is asked for; the stand-in has no report server.</summary>
    public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
    public static class CachedReportConstants
    {
        /// <summary>The stand-in keeps no cache: a report is rendered once, as soon as it is created.</summary>
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.Zero;
    }

    /// <summary>A report class that creates its ReportDocument on demand.</summary>
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        CrystalReports.Engine.ReportDocument CreateReport();
        string? GetCustomizedCacheKey(Shared.RequestContext request);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>A report: a title, header lines and data tables, written out as a plain HTML page.</summary>
    public class ReportDocument : Component
    {
        public ReportDocument() => Title = GetType().Name;

        public string Title { get; set; }
        public List<string> HeaderLines { get; } = [];
        public List<DataTable> Tables { get; } = [];

        public void ExportToHtml(string path)
        {
            static string E(object? value) => WebUtility.HtmlEncode(Convert.ToString(value) ?? "");
            var html = new StringBuilder($"<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{E(Title)}</title></head><body>\n");
            foreach (var line in HeaderLines)
                html.Append($"<div>{E(line)}</div>\n");
            html.Append($"<h1>{E(Title)}</h1>\n");
            foreach (var table in Tables)
            {
                html.Append($"<table border=\"1\" cellspacing=\"0\"><caption>{E(table.TableName)} ({table.Rows.Count})</caption>\n<tr>");
                foreach (DataColumn column in table.Columns)
                    html.Append($"<th>{E(column.ColumnName)}</th>");
                foreach (DataRow row in table.Rows)
                    html.Append("</tr>\n<tr>").AppendJoin("", row.ItemArray.Select(cell => $"<td>{E(cell)}</td>"));
                html.Append("</tr></table><br>\n");
            }
            File.WriteAllText(path, html.Append("</body></html>\n").ToString());
        }
    }
}
