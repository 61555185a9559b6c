/*
 * Code-behind for the per-capita discount list. StandardListPage.Attach wires the grid, ribbon and
 * message bar to the view model, and OpenForm is the callback that opens a new or existing record
 * in a new tab holding an InsuranceDiscountFormPage. Page_Loaded records the URI the page was
 * reached through, and each form receives it for its own permission check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.InsuranceDiscount;

public partial class InsuranceDiscountViewPage : Page
{
    InsuranceDiscountViewPageViewModel ViewModel => (InsuranceDiscountViewPageViewModel)DataContext;

    private const string FallbackUri = "Pages/Nom/InsuranceDiscount/InsuranceDiscountViewPage.xaml";
    /// <summary>
    /// Stays the fallback until Page_Loaded resolves a frame source, so a form opened before then
    /// gets the fallback path.
    /// </summary>
    private string pageUri = FallbackUri;

    public InsuranceDiscountViewPage()
    {
        InitializeComponent();

        StandardListPage.Attach<DescuentoSeguro, DescuentoSeguroViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(DescuentoSeguroViewModel descuento, bool isNew)
    {
        Frame formFrame = new();
        formFrame.Navigate(new InsuranceDiscountFormPage(descuento, isNew, pageUri), UriKind.Relative);

        // For example, an existing record with Id 12 gets the header "Descuento per cápita 12",
        // and the same text is stored as the tab's Path.
        string title = isNew ? "Nuevo descuento per cápita" : $"Descuento per cápita {descuento.Id}";
        TabItem newTab = new()
        {
            Header = title,
            Content = formFrame,
            Tag = new TabProperties
            {
                Height = InsuranceDiscountFormPage.WindowHeight,
                Width = InsuranceDiscountFormPage.WindowWidth,
                Path = title
            }
        };

        // GetWindow returns null outside a window. In that case, or in any other window type, the
        // tab is built but never shown.
        switch (Window.GetWindow(this))
        {
            case MainWindow main:
                main.tabControl.DisengageTab(newTab);
                break;
            case SecondaryWindow sec:
                sec.tabSecondControl.AddTab(newTab);
                break;
        }
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Only rows bound to a DescuentoSeguroViewModel open the employee.
        if (sender is FrameworkElement element && element.DataContext is DescuentoSeguroViewModel item)
            EmployeeActions.OpenEmployee(this, item.EmpCod);
    }
}
