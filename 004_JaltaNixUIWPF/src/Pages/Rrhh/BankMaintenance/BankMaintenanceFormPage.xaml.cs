/*
 * Edits one bank record. The constructor applies the shared form setup, gives the record to the
 * view model and starts opening it. The Loaded handler checks permission against the URI passed
 * in. The code link opens a search dialog, and the bank picked there is reloaded into the form by
 * its code.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaltaNix.UI.WPF.Pages.Rrhh.BankMaintenance;

public partial class BankMaintenanceFormPage : Page
{
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;
    private readonly string uri;

    /// <summary>
    /// Reads DataContext again on every access, so it can only be used after InitializeComponent
    /// has run in the constructor.
    /// </summary>
    private BankMaintenanceFormPageViewModel ViewModel => (BankMaintenanceFormPageViewModel)DataContext;

    public BankMaintenanceFormPage(CxcBancoViewModel banco, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Banco");
        ViewModel.Banco = banco;
        Open(isNew);
    }

    /// <summary>
    /// This is async void because a constructor cannot await, so the constructor returns before
    /// OpenAsync has finished.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(this.uri);
    }

    private async void CodeLink_Click(object sender, RoutedEventArgs e)
    {
        List<GenericColumn> columns =
        [
            new("BancCodigo", "Código", true),
            new("BancNombre", "Nombre", true)
        ];

        var window = new GenericSearchWindow("Consulta de bancos", CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);
        // A cancelled dialog gives false or null, and GetValueOrDefault turns null into false, so
        // nothing is loaded.
        if (window.ShowDialog().GetValueOrDefault() && window.selectedItem is CxcBancoViewModel selected)
            await ViewModel.LoadRecordAsync(selected.BancCodigo);
    }
}
