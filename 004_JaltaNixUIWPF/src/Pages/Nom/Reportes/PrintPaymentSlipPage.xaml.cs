/*
 * The constructor hides the ribbon's file group and filter button, wires Process as the only
 * action, and calls LoadData when the page is loaded. Notification clears the message bar and
 * shows a warning only when Result reports failure.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.Reportes;

/// <summary>Process loads the slips of the chosen closed period, writes them and starts the report host.</summary>
public partial class PrintPaymentSlipPage : Page
{
    private PrintPaymentSlipPageViewModel ViewModel => (PrintPaymentSlipPageViewModel)DataContext;

    public PrintPaymentSlipPage()
    {
        InitializeComponent();
        customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
        customRibbon.BtnProcess.Click += Btn_Click;
        ViewModel.Notification += (_, _) => { msgbar.Clear(); if (!ViewModel.Result.Success) msgbar.SetWarningAlert(ViewModel.Result.Message, 5); };
        Loaded += async (_, _) => await ViewModel.LoadData();
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        await ViewModel.LoadRecord();
        // A null filter result stops the handler before any file is written or the report host
        // starts.
        if (ViewModel.GetFilter() is not { } slips) return;
        FunctionCsv.ToExportCsv(slips, "PaymentSlipReport");
        ReportLauncher.Print(@"Nom\PaymentSlipReport", "PaymentSlip", "PaymentSlipReport");
    }

    /// <summary>
    /// Reads textBoxEmpleado directly rather than the sender, and passes its Name and trimmed text
    /// to the view model.
    /// </summary>
    private void textBox_LostFocus(object sender, RoutedEventArgs e) => ViewModel.ValidationSearchCode(textBoxEmpleado.Name, textBoxEmpleado.Text.Trim());
}
