/*
 * Code-behind for the department edit form, hosted in a tab opened by the department list page.
 * The constructor attaches the standard form behaviour to the ribbon, message bar and view model.
 * It then assigns the department it was given and opens the record as new or existing. On load,
 * the ribbon permissions are checked against the list page's URI. Two links open lookup dialogs:
 * one loads another department by code, the other stores a picked account code into a model field.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Department;

/// <summary>
/// DepartmentsFormPage.xaml
/// </summary>

public partial class DepartmentsFormPage
{
    /// <summary>
    /// Read by DepartmentsViewPage to size the tab that hosts this form, through TabProperties.
    /// </summary>
    public const int WindowHeight = 760;
    public const int WindowWidth = 780;

    /// <summary>
    /// URI of the list page that opened this form, so permissions are checked against that page.
    /// </summary>
    private readonly string uri;

    /// <summary>
    /// Casts DataContext on every access, so it throws InvalidCastException if DataContext holds
    /// any other type.
    /// </summary>
    private DepartmentsFormPageViewModel ViewModel => (DepartmentsFormPageViewModel)DataContext;
    
    public DepartmentsFormPage(NomDepartamentoViewModel departamento, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        // Runs before the department is assigned and the record is opened.
        StandardFormPage.Attach(this, this.customRibbon, this.ViewModel, this.msgbar, "Departamento");
        this.ViewModel.Departamento = departamento;
        Open(isNew);
    }
    /// <summary>
    /// Fire-and-forget, so the constructor returns before OpenAsync finishes.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);
    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);


    /// <summary>
    /// Código del departamento: abrir y consultar, llenar en el modelo.
    /// </summary>
    private async void CodeLink_Click(object sender, RoutedEventArgs e)
    {
        var columns = new List<GenericColumn>
        {
            new("DepCodigo", "Código",   isVisible: true),
            new("DepNombre", "Nombre",   isVisible: true),
        };
        // The lookup is fetched anew each time the link is clicked.
        var lookup = await ViewModel.GetLookupAsync();
        var searchWindow = new GenericSearchWindow("Consulta de departamentos",
            System.Windows.Data.CollectionViewSource.GetDefaultView(lookup), columns, 800, 450);

        // Loads a record only on an OK result with a NomDepartamentoViewModel row; cancelling
        // leaves the current record as it is.
        if (searchWindow.ShowDialog() == true &&
            searchWindow.selectedItem is  NomDepartamentoViewModel
            selected)
            await ViewModel.LoadRecordAsync(selected.DepCodigo);
    }

    private async void AccountLink_Click(object sender, RoutedEventArgs e)
    {
        // The hyperlink's Tag names the model field to fill; a link without a string Tag does
        // nothing.
        if (sender is not Hyperlink { Tag: string field }) return;
        var code = await AccountSearch.PickAsync();
        // A null code means nothing was picked, and the model is left unchanged.
        if (code is not null) ViewModel.SetAccount(field, code);
    }
}
