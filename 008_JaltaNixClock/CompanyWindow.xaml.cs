using System.Windows;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock;

namespace JaltaNix.Clock;

/// <summary>
/// The company the clock punches for (as the main program's CompanyWindow); accepting it stores it in
/// DataCompany and raises initMainWindow, which opens the clock.
/// </summary>
public partial class CompanyWindow : Window
{
    private CompanyClockViewModel ViewModel => (CompanyClockViewModel)DataContext;

    public CompanyWindow()
    {
        InitializeComponent();
        ViewModel.Notification += (_, _) => MessageBox.Show(ViewModel.Result.Message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        ViewModel.initMainWindow += OpenClockWindow;
    }

    private async void Window_Loaded(object sender, RoutedEventArgs e) => await ViewModel.LoadData();

    private void AcceptButton_Click(object sender, RoutedEventArgs e) => ViewModel.btnAccept();

    private void CloseButton_Click(object sender, RoutedEventArgs e) => Close();

    private void OpenClockWindow(object? sender, EventArgs e)
    {
        Application.Current.MainWindow = new ClockWindow();
        Application.Current.MainWindow.Show();
        Close();
    }
}
