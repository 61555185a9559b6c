/*
 * Code-behind for the per-capita discount form. The constructor builds the XAML, wires the page to
 * its view model through StandardFormPage.Attach, hands over the record to edit and starts loading
 * it. Typing an employee code, picking an employee and looking up a record each feed values back
 * through the view model's async methods. Page_Loaded checks permissions against the URI passed in
 * by the list page that opened the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;

namespace JaltaNix.UI.WPF.Pages.Nom.InsuranceDiscount;

public partial class InsuranceDiscountFormPage : Page
{
    public const int WindowHeight = 440;
    public const int WindowWidth = 1020;

    /// <summary>
    /// Cast on every access, so DataContext must already hold this view model type; any other type
    /// throws InvalidCastException.
    /// </summary>
    InsuranceDiscountFormPageViewModel ViewModel => (InsuranceDiscountFormPageViewModel)DataContext;
    private readonly string uri;

    public InsuranceDiscountFormPage(DescuentoSeguroViewModel descuento, bool isNew, string uri)
    {
        // Must run first: it creates customRibbon and msgbar, which Attach needs.
        InitializeComponent();
        this.uri = uri;

        StandardFormPage.Attach<DescuentoSeguro, DescuentoSeguroViewModel>(this, customRibbon, ViewModel, msgbar, "Descuento per cápita");
        ViewModel.Descuento = descuento;
        // Fire-and-forget, so the constructor returns before OpenAsync finishes.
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

    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
    {
        // A sender that is not a TextBox passes null.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new EmployeeConsultationWindow();
        // ShowDialog gives null or false on cancel, and a selection with no employee code is also
        // ignored.
        if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is string code)
            await ViewModel.SetEmployeeAsync(code);
    }

    private async void IdLink_Click(object sender, RoutedEventArgs e)
    {
        System.Collections.Generic.List<GenericColumn> columns = new()
        {
            new("Id", "ID", true),
            new("EmpCod", "Código", true),
            new("EmpNom", "Empleado", true),
            new("SegDependiente", "Seguro dependientes", true),
        };
        var window = new GenericSearchWindow("Consulta de descuentos per cápita", CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);
        if (window.ShowDialog() == true && window.selectedItem is InsuranceDiscountLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }
}
