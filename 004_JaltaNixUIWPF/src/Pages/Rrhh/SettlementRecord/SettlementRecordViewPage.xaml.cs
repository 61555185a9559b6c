/*
 * Lists settlement records through the shared list-page wiring. Each record opens in a separately
 * hosted tab. Loaded stores the hosting frame's address, which is handed to every form this page
 * opens. Clicking an employee code in the grid opens that employee's record through
 * EmployeeActions.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SettlementRecord;

public partial class SettlementRecordViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/SettlementRecord/SettlementRecordViewPage.xaml";
    /// <summary>
    /// Used for any form opened before Page_Loaded replaces it.
    /// </summary>
    private string pageUri = FallbackUri;

    private SettlementRecordViewPageViewModel ViewModel => (SettlementRecordViewPageViewModel)DataContext;

    public SettlementRecordViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomLiquidacionViewModel liquidacion, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new SettlementRecordFormPage(liquidacion, isNew, pageUri), UriKind.Relative);

        // The employee code is trimmed, so " 123 " becomes "123"; a null code leaves an empty gap
        // before the dash.
        var header = isNew ? "Nueva liquidación" : $"Liquidación {liquidacion.EmpCod?.Trim()} - {liquidacion.NombreEmpleado}";
        var tab = new System.Windows.Controls.TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties
            {
                Height = 860,
                Width = 1220,
                Path = header
            }
        };

        // Host windows other than these two open no tab.
        if (Window.GetWindow(this) is MainWindow window)
            window.tabControl.DisengageTab(tab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Only elements whose DataContext is a settlement row react; other clicks are ignored.
        if (sender is FrameworkElement { DataContext: NomLiquidacionViewModel model })
            EmployeeActions.OpenEmployee(this, model.EmpCod);
    }
}
