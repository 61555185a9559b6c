using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

namespace JaltaNix.UI.WPF.Pages.ATT.Reports;

/// <summary>
/// The attendance-control report (menu route Pages/ATT/Reports/AttendaceControlReportGeneralPage.xaml):
/// process loads the days of the dates chosen.
/// </summary>
public partial class AttendaceControlReportGeneralPage : Page
{
    public AttendaceControlReportGeneralPage()
    {
        InitializeComponent();
        var viewModel = (AttendaceControlReportGeneralPageViewModel)DataContext;
        (viewModel.StartDate, viewModel.EndDate) = (DateTime.Today, DateTime.Today);
        customRibbon.BtnProcess.Command = viewModel.LoadDataCommand;
    }
}
