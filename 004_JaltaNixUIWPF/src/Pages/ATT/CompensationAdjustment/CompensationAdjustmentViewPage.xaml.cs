/*
 * Code-behind for the list of compensation-hour adjustments, where StandardListPage binds the
 * ribbon, filter grid and message bar to the view model and calls OpenForm to open a record. Each
 * form tab receives pageUri, which the load handler replaces with the permitted page's source when
 * the permission check returns one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.WPF.Utilities;
using AlertBarWpf;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using CustomControls;

namespace JaltaNix.UI.WPF.Pages.ATT.CompensationAdjustment;

public partial class CompensationAdjustmentViewPage : Page
{
    private CompensationAdjustmentViewPageViewModel ViewModel => (CompensationAdjustmentViewPageViewModel)DataContext;
    private string pageUri = "Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml";

    public CompensationAdjustmentViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(
            this,
            customRibbon,
            ViewModel,
            FilterDataGrid,
            msgbar,
            OpenForm
        );
    }

    /// <summary>
    /// Falls back to the fixed path when the check returns null or a result without a Source.
    /// </summary>
    private async void Page_Loaded(object sender, RoutedEventArgs e) 
        => pageUri = (await customRibbon.ValidPermision(this))?.Source?.OriginalString ?? "Pages/ATT/CompensationAdjustment/CompensationAdjustmentViewPage.xaml";

    private void OpenForm(CompensationHourViewModel hora, bool isNew)
    {
        // For an existing record, the header lowercases TipoHora and formats Fecha as dd/MM/yyyy.
        string header = isNew
            ? "Nuevo ajuste de horas"
            : $"Horas {hora.TipoHora.ToLower()} - {hora.Nombre} ({hora.Fecha:dd/MM/yyyy})";
        
        RecordActions.OpenTab(this, header, new CompensationAdjustmentFormPage(hora, isNew, pageUri), CompensationAdjustmentFormPage.WindowHeight, CompensationAdjustmentFormPage.WindowWidth);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Acts only when the clicked element's DataContext is a row record.
        if (sender is FrameworkElement fe && fe.DataContext is CompensationHourViewModel hora)
            EmployeeActions.OpenEmployee(this, hora.EmpCod);
    }
}
