/*
 * Code-behind for a page that manages Word report templates. A .docx chosen in a dialog or dropped
 * on the drop zone is read into memory and passed to the view model as a pending file. A panel of
 * variable cards is filtered by an accent-insensitive search. Each template can be selected,
 * deleted, downloaded to disk or opened in Word. Opening goes through a per-template edit session
 * kept in `editSessions` and reused while Word still locks its working copy. Most handlers reach
 * the view model by casting `DataContext`, and the view model's `Notification` event is shown in
 * the message bar.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Admin;
using Microsoft.Win32;

namespace JaltaNix.UI.WPF.Pages.Sis.ReportTemplate;

/// <summary>
/// Página de gestión de Plantillas de Reportes Word
/// </summary>
public partial class ReportTemplateManagerPage : Page
{
    // Una sesión de edición por plantilla: mantiene la copia de trabajo
    // mientras Word la tenga abierta.
    private readonly Dictionary<int, WordTemplateEditSession> editSessions = new();

    public ReportTemplateManagerPage()
    {
        InitializeComponent();

        // The cast relies on `InitializeComponent` having set `DataContext` from XAML. If it were
        // null, the subscription on the next line would throw.
        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        viewModel.Notification += Notification;

        // Configurar Ribbon
        ribbonView.btnNew.Visibility = Visibility.Collapsed;
        ribbonView.btnShow.Visibility = Visibility.Collapsed;
        ribbonView.btnHistory.Visibility = Visibility.Collapsed;
        ribbonView.btnExportExcel.Visibility = Visibility.Collapsed;
        ribbonView.btnExportCsv.Visibility = Visibility.Collapsed;
        ribbonView.BtnPrint.Visibility = Visibility.Collapsed;
        ribbonView.btnDelete.Visibility = Visibility.Collapsed;

        // Refresh is the only ribbon button wired here; the hidden ones get no behaviour on this
        // page.
        ribbonView.btnRefresh.Command = viewModel.LoadDataCommand;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        // The handler is `async void`, so an exception from `LoadData` surfaces on the dispatcher
        // rather than being returned to a caller.
        await viewModel.LoadData();
    }

    // ========== Manejadores de arrastrar y soltar ==========

    private void BtnSelectFile_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog
        {
            Title = "Seleccionar plantilla Word (.docx)",
            Filter = "Documentos Word (*.docx)|*.docx"
        };

        // `ShowDialog` returns `bool?`. Both cancel (`false`) and `null` end the handler without
        // reading anything.
        if (dialog.ShowDialog() != true)
            return;

        // Read errors, such as a file deleted after selection, are not caught here.
        var fileData = ReadFileShared(dialog.FileName);
        var fileName = Path.GetFileName(dialog.FileName);

        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        viewModel.SetPendingFile(fileName, fileData);
    }

    private void DropZone_DragOver(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop))
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only a drag of exactly one path ending in .docx, in any letter case, is accepted.
            // For example, "Informe.DOCX" shows the copy cursor, while two files or a .doc show
            // none.
            if (files is { Length: 1 } && files[0].EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
                return;
            }
        }

        // Marking the event handled keeps parent elements from overriding the no-drop effect.
        e.Effects = DragDropEffects.None;
        e.Handled = true;
    }

    private void DropZone_Drop(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            return;

        var files = (string[])e.Data.GetData(DataFormats.FileDrop);
        // The same single-.docx rule as DragOver is checked again before reading, so only one
        // matching file is ever passed to the view model.
        if (files is not { Length: 1 } || !files[0].EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
            return;

        var path = files[0];
        var fileData = ReadFileShared(path);
        var fileName = Path.GetFileName(path);

        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        viewModel.SetPendingFile(fileName, fileData);
    }

    // Lee el archivo permitiendo que otros procesos (p.ej. Word, si el usuario lo editó)
    // lo mantengan abierto mientras se copia su contenido.
    private static byte[] ReadFileShared(string path)
    {
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // Capacity comes from the file length so the copy fills the buffer without regrowing.
        // `ToArray` then returns only the bytes written.
        using var memory = new MemoryStream((int)stream.Length);
        stream.CopyTo(memory);
        return memory.ToArray();
    }

    /// <summary>
    /// Copia al portapapeles la variable indicada en el Tag del botón.
    /// </summary>
    private void CopyVariable_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button btn && btn.Tag is string variable)
        {
            Clipboard.SetText(variable);
            msgbar.Clear();
            msgbar.SetSuccessAlert($"Variable \"{variable}\" copiada al portapapeles.", 2);
        }
    }

    private void VariableSearch_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Terms are the normalized query split on spaces, and a card must contain all of them. For
        // example, "Fecha  Emisión" becomes the terms "fecha" and "emision". An empty query yields
        // no terms, so `All` is true and every card shows.
        var terms = NormalizeSearch(variableSearch.Text)
            .Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var cardStyle = (Style)FindResource("VariableCardStyle");
        var sectionStyle = (Style)FindResource("VariableSectionHeaderStyle");
        TextBlock? currentSection = null;
        var currentMatches = 0;
        var totalMatches = 0;

        // Children are walked in order. A TextBlock with the section header style starts a group,
        // and the cards after it belong to that group. A header's visibility is settled only when
        // the next header arrives, or after the loop for the last one.
        foreach (UIElement item in variablesPanel.Children)
        {
            if (item is TextBlock header && ReferenceEquals(header.Style, sectionStyle))
            {
                if (currentSection is not null)
                    currentSection.Visibility = currentMatches > 0 ? Visibility.Visible : Visibility.Collapsed;

                currentSection = header;
                currentMatches = 0;
                continue;
            }

            if (item is Border card && ReferenceEquals(card.Style, cardStyle))
            {
                // A card's searchable text includes its section title, so searching a section name
                // reveals all of its cards.
                var cardText = NormalizeSearch($"{currentSection?.Text} {string.Join(" ", GetTexts(card))}");
                // The compact form lets one term span separators. "fecha_emision" normalizes to
                // "fecha emision" and compacts to "fechaemision", so the query "fechaemision"
                // still matches.
                var cardCompact = cardText.Replace(" ", string.Empty);
                var matches = terms.All(t => cardText.Contains(t) || cardCompact.Contains(t));
                card.Visibility = matches ? Visibility.Visible : Visibility.Collapsed;
                if (matches)
                {
                    currentMatches++;
                    totalMatches++;
                }
            }
        }

        if (currentSection is not null)
            currentSection.Visibility = currentMatches > 0 ? Visibility.Visible : Visibility.Collapsed;

        // The empty-result message appears only when no card in any section matched.
        noVariablesText.Visibility = totalMatches == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void VariableSearch_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter)
            return;

        // Enter clears the search instead of passing on. Marking it handled stops the key from
        // reaching other handlers.
        variableSearch.Clear();
        e.Handled = true;
    }

    private void ClearVariableSearch_Click(object sender, RoutedEventArgs e)
    {
        variableSearch.Clear();
        variableSearch.Focus();
    }

    /// <summary>
    /// Depth-first over the logical tree, yielding the Text of every nested TextBlock. `OfType`
    /// skips non-element children such as plain string content.
    /// </summary>
    private static IEnumerable<string> GetTexts(DependencyObject parent)
    {
        foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
        {
            if (child is TextBlock tb)
                yield return tb.Text;

            foreach (var text in GetTexts(child))
                yield return text;
        }
    }

    private static string NormalizeSearch(string value)
    {
        var normalized = new StringBuilder();
        // Text is lowercased and decomposed to FormD, so accented letters split into a base letter
        // plus a combining mark. The marks are dropped and every other non-letter, non-digit
        // becomes a space. For example, "Código-Año" becomes "codigo ano".
        var formD = (value ?? string.Empty).ToLowerInvariant().Normalize(NormalizationForm.FormD);

        foreach (var c in formD)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark)
                continue;

            normalized.Append(char.IsLetterOrDigit(c) ? c : ' ');
        }

        return normalized.ToString();
    }

    /// <summary>
    /// Selecciona la plantilla al hacer clic en su fila (excepto en los botones Editar/Descargar/Eliminar).
    /// </summary>
    private void TemplateCard_Click(object sender, MouseButtonEventArgs e)
    {
        if (sender is FrameworkElement el && el.DataContext is SysReportTemplateViewModel template)
        {
            var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
            // The clicked row's own data context becomes the selection.
            viewModel.SelectedTemplate = template;
        }
    }

    private async void DownloadTemplate_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button { Tag: SysReportTemplateViewModel template })
            return;

        var file = await JaltaNix.UI.BusinessLogic.Services.WordTemplatePdfService.GetTemplateBytesAsync(template.Id);
        // A null result means the service found no file for this id.
        if (file == null)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("No se encontró el archivo de la plantilla.", 4);
            return;
        }

        var dialog = new Microsoft.Win32.SaveFileDialog
        {
            Title = "Guardar plantilla Word",
            FileName = file.Value.fileName.EndsWith(".docx", StringComparison.OrdinalIgnoreCase)
                ? file.Value.fileName
                : file.Value.fileName + ".docx",
            DefaultExt = ".docx",
            Filter = "Documentos Word (*.docx)|*.docx"
        };

        if (dialog.ShowDialog() != true)
            return;

        try
        {
            await File.WriteAllBytesAsync(dialog.FileName, file.Value.bytes);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("No se pudo guardar la plantilla. Verifique que el archivo no esté abierto y que tenga permisos de escritura.", 5);
            return;
        }
        msgbar.Clear();
        msgbar.SetSuccessAlert($"Plantilla '{template.Name}' descargada correctamente.", 3);
    }

    private async void EditTemplate_Click(object sender, RoutedEventArgs e)
    {
        if (sender is not Button { Tag: SysReportTemplateViewModel template })
            return;

        // Si la sesión todavía está viva y Word sigue bloqueando el archivo,
        // se reutiliza en lugar de volver a descargar la plantilla.
        if (editSessions.TryGetValue(template.Id, out var existing) && IsFileInUse(existing.FilePath))
        {
            OpenInWord(existing);
            return;
        }

        var file = await JaltaNix.UI.BusinessLogic.Services.WordTemplatePdfService.GetTemplateBytesAsync(template.Id);
        if (file == null)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("No se encontró el archivo de la plantilla.", 4);
            return;
        }

        // `existing` is null when no session was stored. Otherwise the old session is disposed
        // before its entry is dropped.
        existing?.Dispose();
        editSessions.Remove(template.Id);

        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        WordTemplateEditSession session;

        try
        {
            session = new WordTemplateEditSession(
                template.Id,
                template.Name,
                file.Value.bytes,
                async (bytes) => await viewModel.UpdateTemplateFile(template.Id, template.Name, bytes));
        }
        catch (IOException)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("La plantilla ya está abierta en Word. Ciérrela e intente de nuevo.", 5);
            return;
        }

        // The session is stored only after construction succeeds, so a failed attempt leaves no
        // entry for the template.
        editSessions[template.Id] = session;
        OpenInWord(session);
    }

    private void OpenInWord(WordTemplateEditSession session)
    {
        try
        {
            session.Open();
            msgbar.Clear();
            msgbar.SetSuccessAlert($"Plantilla '{session.TemplateName}' abierta en Word. Los cambios se guardan automáticamente al guardar en Word (Ctrl+G / Ctrl+S).", 6);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("No se pudo abrir Word. Verifique que Microsoft Word esté instalado.", 5);
        }
    }

    // Word mantiene el lock mientras el documento esté abierto (guardar no lo
    // libera), así que la sesión puede seguir usándose aunque ya se haya guardado.
    private static bool IsFileInUse(string path)
    {
        // A missing file counts as not in use, which makes the caller create a new session.
        if (!File.Exists(path))
            return false;

        try
        {
            // Opening with `FileShare.None` succeeds only if no other handle is open on the file,
            // and the stream is closed right away. Errors other than `IOException` propagate to
            // the caller.
            using var stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            return false;
        }
        catch (IOException)
        {
            return true;
        }
    }

    private async void DeleteTemplate_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { Tag: SysReportTemplateViewModel template })
        {
            var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
            // `DeleteTemplate` takes no argument, so the clicked template is made the selection
            // first.
            viewModel.SelectedTemplate = template;
            await viewModel.DeleteTemplate();
        }
    }

    private void Notification(object? sender, EventArgs e)
    {
        var viewModel = (ReportTemplateManagerPageViewModel)DataContext;
        msgbar.Clear();
        // The alert type and message both come from the view model's `OperationResult` at the time
        // the event fires.
        if (viewModel.OperationResult.Success)
            msgbar.SetSuccessAlert(viewModel.OperationResult.Message, 3);
        else
            msgbar.SetWarningAlert(viewModel.OperationResult.Message, 5);
    }
}
