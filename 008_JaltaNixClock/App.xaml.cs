using System.Globalization;
using System.Windows;
using JaltaNix.Data;
using JaltaNix.Utilities;

namespace JaltaNix.Clock;

/// <summary>
/// The time clock: App.Select.config in the working folder names the database (ClockContext reads it
/// for every query; the company list reads it from SharedData.Connection). Times show in es-DO
/// ("08:05 a. m."), the form the clock stores and compares, as in the main program.
/// </summary>
public partial class App : Application
{
    public App()
    {
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-DO");
        SharedData.Connection = LoadConnection.Read();
    }
}
