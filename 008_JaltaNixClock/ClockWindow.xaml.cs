using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock;

namespace JaltaNix.Clock;

/// <summary>
/// The punch: the time shown comes from the database server (GetDateTimeFromServer) and is kept
/// current each second, since the punch stores TextTime as its hour; a cédula typed and Enter punches
/// (FilterEmployee). The view model's messages show under the employee.
/// </summary>
public partial class ClockWindow : Window
{
    private readonly DispatcherTimer timer = new() { Interval = TimeSpan.FromSeconds(1) };

    private ClockViewModel ViewModel => (ClockViewModel)DataContext;

    public ClockWindow()
    {
        InitializeComponent();
        ViewModel.Notification += (_, _) => ViewModel.Message = ViewModel.Result.Message;
        ViewModel.EmployeeDataNotification += (_, _) => ViewModel.LoadDepartamento();
        ViewModel.LoadTemporal();
        ViewModel.GetDateTimeFromServer();
        TimeSpan offset = ViewModel.FechaHora - DateTime.Now;
        timer.Tick += (_, _) => ShowTime(DateTime.Now + offset);
        ShowTime(ViewModel.FechaHora);
        timer.Start();
    }

    private void ShowTime(DateTime now)
    {
        ViewModel.TextTime = now.ToString("hh:mm tt");
        ViewModel.TextTimeLetter = now.ToString("D");
    }

    private async void CedulaBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter) return;
        await ViewModel.FilterEmployee(cedulaBox.Text);
        cedulaBox.Clear();
    }
}
