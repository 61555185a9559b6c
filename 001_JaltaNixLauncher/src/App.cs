/*
 * Application startup runs WPF's base startup handling, then awaits the launcher bootstrap's
 * RunAsync.
 */
using System.Windows;

namespace JaltaNix.Launcher;

public partial class App : Application
{
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        var launcher = new LauncherBootstrap();
        await launcher.RunAsync();
    }
}
