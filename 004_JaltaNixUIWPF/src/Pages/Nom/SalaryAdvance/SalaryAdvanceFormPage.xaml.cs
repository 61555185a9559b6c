/*
 * Edits one salary advance record through StandardFormPage, opened with the record and the new
 * flag supplied by its caller. The stored uri is used for the ribbon permission check when the
 * page loads.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.SalaryAdvance;

public partial class SalaryAdvanceFormPage : Page
{
    SalaryAdvanceFormPageViewModel ViewModel => (SalaryAdvanceFormPageViewModel)DataContext;
    private readonly string uri;

    public SalaryAdvanceFormPage(NomPrestamoViewModel prestamo, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<NomPrestamo, NomPrestamoViewModel>(this, customRibbon, ViewModel, msgbar, "Avance a sueldo");
        ViewModel.Item = prestamo;
        Open(isNew);
    }

    /// <summary>
    /// The constructor starts this without awaiting it, so construction completes before the record
    /// is opened.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
