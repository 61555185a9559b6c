using System.Collections;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>The audit rows of a record (sis.auditoria), newest first as given.</summary>
public partial class AuditHistoryPanel : UserControl
{
    public AuditHistoryPanel() => InitializeComponent();

    public IEnumerable? Items
    {
        get => HistoryGrid.ItemsSource;
        set => HistoryGrid.ItemsSource = value;
    }
}
