using System.Windows;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;

namespace JaltaNix.UI.WPF.Utilities;

/// <summary>The audit trail ("bitácora") of one record: the Auditoria rows of its table and key.</summary>
public class BinnacleWindow : Window
{
    public BinnacleWindow(string table, string primaryKey, string title)
    {
        var viewModel = new BinnacleWindowViewModel();
        viewModel.LoadData(table, primaryKey);
        Title = string.IsNullOrWhiteSpace(title) ? "Bitácora · " + table : title;
        (Width, Height) = (800, 450);
        Content = new AuditHistoryPanel { Items = viewModel.Auditorium };
    }
}
