/*
 * Shows the update dialog for a new version: it lists the patch history, and on the update button
 * it fetches or locates an MSI, runs it elevated and silent through msiexec, then calls an
 * injected delegate that applies database scripts. Whatever the outcome, it ends by calling
 * LauncherBootstrap.StartSofia, and a failure in any step is reported first. The window cannot be
 * closed while `_canClose` is false, which covers the span from the click to just before the
 * launch. All progress and status updates go through the Dispatcher.
 */
using System.IO;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace JaltaNix.Launcher;

/// <summary>
/// Release notes for one version, grouped by category; the properties are init-only, so they are
/// fixed once the object is built.
/// </summary>
public sealed class VersionPatchInfo
{
    public string Version { get; init; } = "";
    public List<PatchCategory> Categories { get; init; } = new();
}

public sealed class PatchCategory
{
    /// <summary>
    /// The lowercase JSON names map the `category` and `items` keys onto these properties during
    /// System.Text.Json deserialization.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("category")]
    public string Category { get; set; } = "";
    [System.Text.Json.Serialization.JsonPropertyName("items")]
    public List<string> Items { get; set; } = new();
}

public partial class UpdateWindow : Window
{
    private readonly string _installerPath;
    private readonly string _newVersion;
    private readonly List<VersionPatchInfo> _patchHistory;
    /// <summary>
    /// Runs after the installer finishes; only its `Failed` flag is read, and it picks between the
    /// warning path and the success path.
    /// </summary>
    private readonly Func<Task<ScriptRunResult>> _applyDbScripts;
    /// <summary>
    /// Set on the first click and never cleared here, so any later click returns at once.
    /// </summary>
    private bool _updating;
    /// <summary>
    /// Read by Window_Closing to cancel close requests while the update is running.
    /// </summary>
    private bool _canClose = true;

    public UpdateWindow(string installerPath, string newVersion, List<VersionPatchInfo> patchHistory, Func<Task<ScriptRunResult>> applyDbScripts)
    {
        InitializeComponent();
        _installerPath = installerPath;
        _newVersion = newVersion;
        _patchHistory = patchHistory;
        _applyDbScripts = applyDbScripts;
        subtitleText.Text = $"La versión {newVersion} de CYVINIX Sofía está disponible.";
        statusLabel.Text = "Listo para actualizar.";
        PopulatePatchNotes();
    }

    /// <summary>
    /// Runs the steps in a fixed order: download or locate, install, database scripts, then launch.
    /// An exception from any step, including the delegate, lands in the catch, which still launches
    /// the current version.
    /// </summary>
    private async void Update_Click(object sender, RoutedEventArgs e)
    {
        if (_updating) return;
        _updating = true;
        _canClose = false;
        updateButton.IsEnabled = false;

        try
        {
            SetStatus("⏬ Descargando actualización...", false);
            string localInstaller = await DownloadOrLocateInstallerAsync(_installerPath);

            SetStatus("⚙️ Instalando actualización...", true);
            stepLabel.Text = "Esto puede tardar unos minutos. No cierre esta ventana.";
            await RunInstallerSilentlyAsync(localInstaller);

            SetStatus("🗄️ Aplicando cambios en la base de datos...", true);
            stepLabel.Text = "";
            var scripts = await _applyDbScripts();

            // A failed script does not undo the install: the window shows 100 % with a warning and
            // waits 3 seconds, against 1.5 seconds on success, before launching.
            if (scripts.Failed)
            {
                SetStatus("⚠️ Actualizado, pero falló un script de base de datos.", false, 100);
                stepLabel.Text = "Detalle en %APPDATA%\\CyneVia\\JaltaNix\\launcher.log";
                await Task.Delay(3000);
            }
            else
            {
                SetStatus("✅ Actualización completada. Iniciando CYVINIX Sofía...", false, 100);
                stepLabel.Text = "";
                await Task.Delay(1500);
            }

            // Closing is allowed again before the launch, so the window can be shut once the
            // application starts.
            _canClose = true;
            LauncherBootstrap.StartSofia();
        }
        catch (Exception ex)
        {
            SetStatus("⚠️ Error en la actualización. Iniciando versión actual...", false);
            stepLabel.Text = ex.Message;
            await Task.Delay(2000);
            _canClose = true;
            MessageBox.Show($"No se pudo completar la actualización:\n{ex.Message}\n\nSe iniciará CYVINIX Sofía con la versión actual.", "CYVINIX Sofía Launcher", MessageBoxButton.OK, MessageBoxImage.Warning);
            LauncherBootstrap.StartSofia();
        }
    }

    /// <summary>
    /// Builds three levels of TextBlocks under `patchNotesList`: a version header, then its
    /// categories, then each item, with the nesting shown by leading spaces. A null or empty
    /// history hides the whole section.
    /// </summary>
    private void PopulatePatchNotes()
    {
        if (_patchHistory == null || _patchHistory.Count == 0)
        {
            patchNotesSection.Visibility = Visibility.Collapsed;
            return;
        }

        patchNotesSection.Visibility = Visibility.Visible;

        foreach (var ver in _patchHistory)
        {
            var verLabel = new TextBlock
            {
                Text = $"▸ v{ver.Version}",
                FontWeight = FontWeights.SemiBold,
                FontSize = 13,
                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1E7FD3")),
                Margin = new Thickness(0, 8, 0, 2)
            };
            patchNotesList.Children.Add(verLabel);

            foreach (var cat in ver.Categories)
            {
                var catLabel = new TextBlock
                {
                    Text = $"  {cat.Category}",
                    FontWeight = FontWeights.Medium,
                    FontSize = 12,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#444")),
                    Margin = new Thickness(0, 2, 0, 0)
                };
                patchNotesList.Children.Add(catLabel);

                foreach (var item in cat.Items)
                {
                    var itemLabel = new TextBlock
                    {
                        Text = $"      • {item}",
                        FontSize = 11,
                        Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#555")),
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(0, 1, 0, 0)
                    };
                    patchNotesList.Children.Add(itemLabel);
                }
            }
        }
    }

    /// <summary>
    /// Cancelling the close event keeps the window open while an update is in progress.
    /// </summary>
    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (!_canClose) e.Cancel = true;
    }

    /// <summary>
    /// With indeterminate set, the percentage label is blanked. Otherwise the bar takes `value`,
    /// and the label is blank when the value is 0. For example, (msg, false, 100) sets the bar to
    /// 100 and the label to "100 %".
    /// </summary>
    private void SetStatus(string message, bool indeterminate, int value = 0)
    {
        Dispatcher.Invoke(() =>
        {
            statusLabel.Text = message;
            progressBar.IsIndeterminate = indeterminate;
            if (!indeterminate)
            {
                progressBar.Value = value;
                progressLabel.Text = value > 0 ? $"{value} %" : "";
            }
            else
            {
                progressLabel.Text = "";
            }
        });
    }

    /// <summary>
    /// Any path that does not start with "http" (https included) is treated as a local file, which
    /// must exist. A URL is saved to the temp folder under a name built from the version, and
    /// FileMode.Create overwrites any earlier file with that name.
    /// </summary>
    private async Task<string> DownloadOrLocateInstallerAsync(string path)
    {
        if (!path.StartsWith("http", StringComparison.OrdinalIgnoreCase))
        {
            if (!File.Exists(path)) throw new FileNotFoundException($"No se encontró el instalador en: {path}");
            SetProgress(100);
            return path;
        }

        string localMsi = Path.Combine(Path.GetTempPath(), $"JaltaNixUpdate_{_newVersion}.msi");

        using var http = new HttpClient();
        // ResponseHeadersRead returns once the headers arrive, so the body is streamed to disk in
        // 8192-byte chunks instead of being buffered in memory.
        using var response = await http.GetAsync(path, HttpCompletionOption.ResponseHeadersRead);
        response.EnsureSuccessStatusCode();

        var total = response.Content.Headers.ContentLength;
        await using var contentStream = await response.Content.ReadAsStreamAsync();
        await using var fileStream = new FileStream(localMsi, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true);
        var buffer = new byte[8192];
        long totalRead = 0;
        int read;

        while ((read = await contentStream.ReadAsync(buffer)) > 0)
        {
            await fileStream.WriteAsync(buffer.AsMemory(0, read));
            totalRead += read;
            // Without a positive Content-Length no partial progress is shown, only the final 100.
            // With 4,000,000 bytes in total and 1,000,000 read, the percent is 25.
            if (total.HasValue && total.Value > 0)
            {
                // `totalRead` is a long, so `totalRead * 100` is computed in 64 bits before the
                // division.
                var percent = (int)(totalRead * 100 / total.Value);
                SetProgress(percent);
            }
        }

        SetProgress(100);
        return localMsi;
    }

    private void SetProgress(int percent)
    {
        Dispatcher.Invoke(() =>
        {
            progressBar.Value = percent;
            progressLabel.Text = $"{percent} %";
            stepLabel.Text = percent < 100 ? $"Descargado {percent} % de 100 %" : "Descarga completada.";
        });
    }

    /// <summary>
    /// The "runas" verb needs UseShellExecute set to true and asks Windows for elevation. An exit
    /// code of 0 or 3010 counts as success, and any other code throws.
    /// </summary>
    private static async Task RunInstallerSilentlyAsync(string msiPath)
    {
        var psi = new System.Diagnostics.ProcessStartInfo
        {
            FileName = "msiexec.exe",
            Arguments = $"/i \"{msiPath}\" /quiet /norestart",
            UseShellExecute = true,
            Verb = "runas",
        };

        // Process.Start can return null, which is turned into an exception here so the caller's
        // catch handles it.
        using var process = System.Diagnostics.Process.Start(psi) ?? throw new InvalidOperationException("No se pudo iniciar el instalador.");
        await process.WaitForExitAsync();
        if (process.ExitCode != 0 && process.ExitCode != 3010)
            throw new Exception($"El instalador finalizó con código de error: {process.ExitCode}");
    }
}
