using System.Runtime.CompilerServices;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using JaltaNix.SharedKernel.WeakReferenceMessages;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>Asks before closing tabs whose form page has unsaved changes.</summary>
public static class CloseGuard
{
    private static readonly ConditionalWeakTable<Page, Func<bool>> pages = new();

    public static void Register(Page page, Func<bool> hasUnsavedChanges) => pages.AddOrUpdate(page, hasUnsavedChanges);

    /// <summary>True when none of the tabs holds unsaved changes or the user agrees to close them.</summary>
    public static bool ConfirmClose(IEnumerable<TabItem> tabs)
    {
        if (!tabs.Any(t => ((t?.Content as Frame)?.Content ?? t?.Content) is Page p && pages.TryGetValue(p, out var dirty) && dirty())) return true;
        var answer = WeakReferenceMessenger.Default.Send(new DialogWindowYesNoMessage { Message = "Hay cambios sin guardar. ¿Desea cerrar de todos modos?" });
        return !answer.HasReceivedResponse || answer.Response;
    }
}
