/*
 * Code-behind for the loan-type form, built like the discount form. Attach wires the ribbon and
 * message bar to the view model, and the constructor sets Item and starts OpenAsync without
 * awaiting it. Page_Loaded checks permissions against the list page's URI. The code lookup loads
 * the chosen row by TipoPrestamoId, and the account picker passes a chosen code to SetAccount.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.LoanType;

public partial class LoanTypeFormPage : Page
{
    public const int WindowHeight = 340;
    public const int WindowWidth = 640;

    LoanTypeFormPageViewModel ViewModel => (LoanTypeFormPageViewModel)DataContext;
    private readonly string uri;

    public LoanTypeFormPage(TiposPrestamoViewModel tipo, bool isNew, string uri)
    {
        // Creates customRibbon and msgbar before Attach uses them.
        InitializeComponent();
        this.uri = uri;

        StandardFormPage.Attach<TiposPrestamo, TiposPrestamoViewModel>(this, customRibbon, ViewModel, msgbar, "Tipo de avance");
        ViewModel.Item = tipo;
        Open(isNew);
    }

    private async void Open(bool isNew)
    {
        await ViewModel.OpenAsync(isNew);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
    }

    private async void CodeLink_Click(object sender, RoutedEventArgs e)
    {
        var columns = new System.Collections.Generic.List<GenericColumn> {
            new("TipoPrestamoId", "Código", true),
            new("TipoPrestamoNombre", "Nombre", true),
            new("EstadoTexto", "Estado", true)
        };
        var window = new GenericSearchWindow("Consulta de tipos de avance", System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);
        // A cancel, or a selection of another type, leaves the current record loaded.
        if (window.ShowDialog() == true && window.selectedItem is TiposPrestamoViewModel selected)
            await ViewModel.LoadRecordAsync(selected.TipoPrestamoId);
    }

    private async void AccountLink_Click(object sender, RoutedEventArgs e)
    {
        var code = await AccountSearch.PickAsync();
        // A null code means nothing was picked, so the account stays unchanged.
        if (code != null) ViewModel.SetAccount(code);
    }
}
