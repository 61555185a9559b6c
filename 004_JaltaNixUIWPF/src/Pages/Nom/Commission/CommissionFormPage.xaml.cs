using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AlertBarWpf;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using CustomControls;

namespace JaltaNix.UI.WPF.Pages.Nom.Commission;

/// <summary>
/// Represents a page for managing commission form in the user interface.
/// This class inherits from the <see cref="Page" /> class.
/// </summary>
public partial class CommissionFormPage : Page
{
    /// <summary>
    /// Height (in pixels) of the parent window, used for
    /// embedded floating forms.
    /// </summary>
    public const int WindowHeight = 520;

    /// <summary>
    /// Width (in pixels) of the parent window, used for embedded
    /// floating forms.
    /// </summary>
    public const int WindowWidth = 1020;

    private readonly string uri;

    /// <summary>
    /// Valid only because the XAML sets a CommissionFormPageViewModel as DataContext; replacing it
    /// with another type makes this cast throw.
    /// </summary>
    private CommissionFormPageViewModel ViewModel => (CommissionFormPageViewModel)DataContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="CommissionFormPage"/> class.
    /// </summary>
    /// <param name="comision">The commission view model associated with the page.</param>
    /// <param name="isNew">A boolean indicating if the commission is new.</param>
    /// <param name="uri">The URI for the commission form page.</param>
    public CommissionFormPage(ComisioneViewModel comision, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        // Must run after InitializeComponent, because customRibbon, msgbar and the DataContext
        // view model are created by it.
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Comisión");

        // Cross-module refresh: save/delete of a commission affects the
        // embedded commissions grid in the open payroll pages.
        ViewModel.Notification += (_, _) =>
        {
            // Only a successful result triggers the refresh, so a failed save leaves the payroll
            // views untouched.
            if (ViewModel.Result.Success) RefreshPayrollPages();
        };
        ViewModel.Deleted += (_, _) => RefreshPayrollPages();

        // The commission is assigned before Open so OpenAsync works on the record passed in.
        ViewModel.Comision = comision;
        Open(isNew);
    }

    /// <summary>
    /// Fire-and-forget from the constructor: the page is built before OpenAsync finishes.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
    }

    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
    {
        // A null sender text is passed through when the sender is not a TextBox.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new EmployeeConsultationWindow();
        // A cancelled dialog or an employee without a code leaves the current employee unchanged.
        if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is { } code)
            await ViewModel.SetEmployeeAsync(code);
    }

    private void NominaLink_Click(object sender, RoutedEventArgs e) =>
        // Opens the payroll type form in its own tab; the user completes
        // the form there and the nominas ComboBox refreshes on drop-down.
        RecordActions.OpenTab(this, "Nuevo tipo de nómina",
            new PayrollType.PayrollTypeFormPage(new TiposNominaViewModel(), isNew: true, uri), 760, 720);

    /// <summary>
    /// Nominas are reloaded on every drop-down so types created in the other tab appear.
    /// </summary>
    private async void Nominas_DropDownOpened(object sender, EventArgs e) =>
        await ViewModel.LoadNominasAsync();

    private async void IdLink_Click(object sender, RoutedEventArgs e)
    {
        List<GenericColumn> columns =
        [
            new("IdComision", "ID", true),
            new("EmpCod", "Código", true),
            new("EmpNom", "Empleado", true),
            new("Nomina", "Nómina", true),
            new("TipoSecuencia", "Secuencia", true),
            new("Monto", "Monto", true),
        ];

        var window = new GenericSearchWindow("Consulta de comisiones",
            System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800d, 450d);
        // Only a CommissionLookup selection loads a record; closing the search without one does
        // nothing.
        if (window.ShowDialog() == true && window.selectedItem is CommissionLookup selected)
            await ViewModel.LoadRecordAsync(selected.IdComision);
    }

    /// <summary>
    /// Reloads the data of every payroll view page open in a tab of the main
    /// or secondary windows.
    /// </summary>
    private static async void RefreshPayrollPages()
    {
        // Collects every PayrollViewPage hosted in a tab Frame of any open main or secondary
        // window; other windows contribute no tabs. ToList snapshots the pages before any reload
        // starts.
        var payroll = System.Windows.Application.Current.Windows.OfType<System.Windows.Window>().SelectMany(window => window switch
            {
                MainWindow main => main.tabControl.tabControl.Items.OfType<TabItem>(),
                SecondaryWindow secondary => secondary.tabSecondControl.tabControl.Items.OfType<TabItem>(),
                _ => [],
            })
            .Select(tab => ((tab.Content as Frame)?.Content))
            .OfType<Payroll.PayrollViewPage>()
            .ToList();
        // Pages reload one after another, each LoadData running off the UI thread; with no payroll
        // page open the loop does nothing.
        foreach (var page in payroll)
            await System.Threading.Tasks.Task.Run(((PayrollViewPageViewModel)page.DataContext).LoadData);
    }
}
