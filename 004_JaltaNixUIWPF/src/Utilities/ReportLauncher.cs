using System;
using System.Collections.Generic;
using System.Linq;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// Launches the Crystall report host with its standard argument envelope — report
/// path, the company header fields, data set, then output file. Any extra
/// arguments are appended after those.
/// </summary>
public static class ReportLauncher
{
    public static void Print(string reportPath, string dataSetName, string fileName, params string[] extraArguments)
    {
        // The host exe is resolved next to the application's base directory, not from the working
        // directory.
        var crystall = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        // The order matters because the report host reads these by position. Extra arguments
        // always come after the output file.
        IEnumerable<string?> argv = new[]
        {
            reportPath,
            SharedData.NombreCompany.Trim(),
            SharedData.AddressCompany.Trim(),
            SharedData.RNC.Trim(),
            SharedData.Tels.Trim(),
            SharedData.Nombre.Trim(),
            dataSetName,
            fileName
        }.Concat(extraArguments);
        var startInfo = new System.Diagnostics.ProcessStartInfo(crystall);
        foreach (var argument in argv)
            startInfo.ArgumentList.Add(argument ?? string.Empty);
        System.Diagnostics.Process.Start(startInfo);
    }
}
