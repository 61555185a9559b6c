/*
 * Code-behind for a form that edits one compensation-hour adjustment, with its state and loading
 * held in the view model taken from DataContext. The constructor wires the ribbon, the message bar
 * and the print event, then sets the record and starts loading it. The lookup links open modal
 * windows and pass the chosen code or item back to the view model. Printing exports the saved
 * record's fields and then launches a report.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using AlertBarWpf;

namespace JaltaNix.UI.WPF.Pages.ATT.CompensationAdjustment;

public partial class CompensationAdjustmentFormPage : Page
{
    public const string Route = "Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml";
    public const int WindowHeight = 680;
    public const int WindowWidth = 1020;

    /// <summary>
    /// This reads DataContext on every access, so each handler depends on DataContext holding this
    /// view model type; any other type makes the cast throw.
    /// </summary>
    private CompensationAdjustmentFormPageViewModel ViewModel => (CompensationAdjustmentFormPageViewModel)DataContext;
    /// <summary>
    /// This address is used for the ribbon permission check and is passed on to the payroll-type
    /// form opened from this page.
    /// </summary>
    private readonly string uri;

    public CompensationAdjustmentFormPage(CompensationHourViewModel hora, bool isNew, string uri)
    {
        InitializeComponent();

        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        
        ViewModel.PrintRequested += (_, _) => PrintDetail();

        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Ajuste de horas");
        // Hora is assigned before Open so that OpenAsync works on the record passed in. A
        // constructor cannot await, so loading continues after the constructor returns.
        ViewModel.Hora = hora;
        Open(isNew);
    }

    /// <summary>
    /// Creates a new adjustment for the given employee, presetting EmpCod and Tipo on an empty
    /// record and using Route for the permission check.
    /// </summary>
    public CompensationAdjustmentFormPage(string empCod) : this(
        new CompensationHourViewModel { EmpCod = empCod, Tipo = 2 },
        isNew: true,
        uri: Route)
    { }

    private async void Open(bool isNew)
    {
        await ViewModel.OpenAsync(isNew);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
    }

    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
    {
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new EmployeeConsultationWindow();
        // Nothing changes unless the dialog is accepted and the chosen employee has a non-null
        // code.
        if (window.ShowDialog() == true
            && window.SelectedEmployee?.EmpCod is string code)
        {
            await ViewModel.SetEmployeeAsync(code);
        }
    }

    private async void AuthorizerLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new EmployeeConsultationWindow();
        if (window.ShowDialog() == true
            && window.SelectedEmployee?.EmpCod is string code)
        {
            await ViewModel.SetAuthorizerAsync(code);
        }
    }
    
    private void NominaLink_Click(object sender, RoutedEventArgs e)
    {
        RecordActions.OpenTab(this, "Nuevo tipo de nómina", new JaltaNix.UI.WPF.Pages.Nom.PayrollType.PayrollTypeFormPage(new TiposNominaViewModel(), true, uri), 760, 720);
    }

    private async void Nominas_DropDownOpened(object sender, EventArgs e)
    {
        // This runs every time the list opens, so payroll types added in the meantime can appear.
        await ViewModel.LoadNominasAsync();
    }

    private async void RecordLink_Click(object sender, RoutedEventArgs e)
    {
        // Each column pairs a CompensationHourLookup property name with its header.
        var columns = new List<GenericColumn>
        {
            new("TipoHora", "Tipo", true),
            new("EmpCod", "Código", true),
            new("EmpNom", "Empleado", true),
            new("Nomina", "Nómina", true),
            new("NominaSecuenciaId", "Secuencia", true),
            new("FechaTexto", "Fecha", true),
            new("Horas", "Horas", true),
            new("Monto", "Monto", true)
        };

        var view = System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync());
        var window = new GenericSearchWindow("Consulta de ajustes de horas", view, columns, 800, 450);

        // Only a selected CompensationHourLookup is loaded; cancelling the window leaves the form
        // unchanged.
        if (window.ShowDialog() == true && window.selectedItem is CompensationHourLookup selected)
            await ViewModel.LoadRecordAsync(selected);
    }

    private void PrintDetail()
    {
        // An unsaved record gets a warning and no export or report.
        if (!ViewModel.IsSaved)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("Guarde el registro antes de imprimirlo.", 5);
            return;
        }

        var hora = ViewModel.Hora;

        // Each key maps to a one-element list holding one field as text; only AutorizadoPor is
        // guarded against null.
        var dict = new Dictionary<string, List<string>>
        {
            { "Codigo"        , [hora.Codigo]          },
            { "Nombre"        , [hora.Nombre]          },
            { "TipoNomina"    , [hora.TipoNomina]      },
            { "Secuencia"     , [hora.Secuencia.ToString()] },
            { "Horas"         , [hora.Horas.ToString()] },
            { "Fecha"         , [hora.Fecha.ToString()] },
            { "AutorizadoPor" , [hora.AutorizadoPor ?? string.Empty] },
        };

        // The record's values reach only the CSV export, because Print itself receives an empty
        // collection.
        dict.ToExportCsv("CompensationAdjustment");
        ReportLauncher.Print("ATT\\CompensationAdjustment", "CompensationAdjustment", "CompensationAdjustment", []);
    }
}
