/*
 * Lets a report template be edited in the program associated with .docx. The bytes are written to
 * a per-template temp file, the file is opened through the shell, and a watcher on its folder
 * restarts a timer after each change. Once the file has been quiet for the debounce interval, it
 * is read back and compared with the last known bytes. New, non-empty content is passed to the
 * onSaved callback. Dispose stops both the timer and the watcher.
 */
using System;
using System.IO;
using System.Windows.Threading;

namespace JaltaNix.UI.WPF.Pages.Sis.ReportTemplate
{
    internal sealed class WordTemplateEditSession : IDisposable
    {
        /// <summary>
        /// Each file event restarts the timer, so a burst of writes produces a single read 1.5 s
        /// after the last event.
        /// </summary>
        private static readonly TimeSpan SaveDebounce = TimeSpan.FromSeconds(1.5);

        private readonly Action<byte[]> onSaved;
        private readonly FileSystemWatcher watcher;
        private readonly DispatcherTimer debounce;

        // last content we know is stored, to ignore watcher events caused by our own writes
        private byte[] lastBytes;

        public int TemplateId { get; }
        public string TemplateName { get; }
        public string FilePath { get; }

        public WordTemplateEditSession(int templateId, string templateName, byte[] bytes, Action<byte[]> onSaved)
        {
            TemplateId = templateId;
            TemplateName = templateName;
            this.onSaved = onSaved;
            lastBytes = bytes;

            // One folder per template id under the user temp path; CreateDirectory does nothing if
            // the folder exists, and sessions with the same id and name share the same file.
            string folder = Path.Combine(Path.GetTempPath(), "JaltaNix", "Plantillas", templateId.ToString());
            Directory.CreateDirectory(folder);
            FilePath = Path.Combine(folder, ToFileName(templateName));

            // Written before the watcher exists, so this initial write raises no events.
            File.WriteAllBytes(FilePath, bytes);

            // A DispatcherTimer ticks on the dispatcher of the thread that creates it, so
            // CheckForChanges and onSaved run on that thread.
            debounce = new DispatcherTimer { Interval = SaveDebounce };
            debounce.Tick += (_, _) => CheckForChanges();

            // Watches the whole folder. Created and Renamed are included alongside Changed so that
            // a save which replaces the file still triggers a check.
            watcher = new FileSystemWatcher(folder)
            {
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite,
            };
            watcher.Changed += OnFileEvent;
            watcher.Created += OnFileEvent;
            watcher.Renamed += OnFileEvent;
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// UseShellExecute opens the file with its associated application and returns without
        /// waiting for it.
        /// </summary>
        public void Open() =>
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(FilePath) { UseShellExecute = true });

        private void OnFileEvent(object sender, FileSystemEventArgs e)
        {
            // Events for other files in the folder are ignored; the path comparison is
            // case-insensitive.
            if (!string.Equals(e.FullPath, FilePath, StringComparison.OrdinalIgnoreCase))
                return;
            // Watcher events arrive on other threads, so the timer restart is marshalled to its
            // dispatcher; Stop then Start resets the full interval.
            debounce.Dispatcher.BeginInvoke(new Action(() =>
            {
                debounce.Stop();
                debounce.Start();
            }));
        }

        private void CheckForChanges()
        {
            // Stopped so that each quiet period gives exactly one read; the retry below starts the
            // timer again explicitly.
            debounce.Stop();
            byte[] current;
            try
            {
                // FileShare.ReadWrite and Delete let the read open a file that another process
                // holds open, as long as that process's own sharing allows it.
                using var fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                using var ms = new MemoryStream();
                fs.CopyTo(ms);
                current = ms.ToArray();
            }
            catch (IOException)
            {
                // Word still has the file open — it writes when the user saves (Ctrl+S)
                debounce.Start();
                // FileNotFoundException is an IOException, so a missing file is also retried every
                // interval until Dispose.
                return;
            }

            // An empty file is skipped, as are bytes equal to the last known content, such as an
            // unchanged save.
            if (current.Length == 0 || current.AsSpan().SequenceEqual(lastBytes))
                return;

            // Updated before the callback, so the same content is not reported twice.
            lastBytes = current;
            onSaved(current);
        }

        private static string ToFileName(string name)
        {
            // Splits on invalid file-name characters, drops empty pieces and joins with "_": "
            // Acta: final/2 " becomes "Acta_ final_2", and "a::b" becomes "a_b".
            string clean = string.Join("_", name.Trim().Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries));
            // A name made only of invalid characters or spaces falls back to "Plantilla".
            if (string.IsNullOrWhiteSpace(clean)) clean = "Plantilla";
            // The case-insensitive check keeps "Informe.DOCX" as it is instead of adding a second
            // extension.
            return clean.EndsWith(".docx", StringComparison.OrdinalIgnoreCase) ? clean : clean + ".docx";
        }

        /// <summary>
        /// Stops the timer and the watcher; the temp file and folder are left on disk.
        /// </summary>
        public void Dispose()
        {
            debounce.Stop();
            watcher.Dispose();
        }
    }
}
