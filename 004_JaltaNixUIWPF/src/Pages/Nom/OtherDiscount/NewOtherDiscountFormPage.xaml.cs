/*
 * Drives a form page for entering miscellaneous discounts, handing standard form behaviour to
 * StandardFormPage.Attach and record logic to the view model held in DataContext. Construction
 * opens a new record and may preload employee and payroll data. Loading checks ribbon permissions,
 * and the remaining handlers pass user input on to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Pages.Nom.DiscountAndType;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;

namespace JaltaNix.UI.WPF.Pages.Nom.OtherDiscount;

/// <summary>
/// Formulario de descuentos varios; admite precargar empleado,
/// tipo de nómina y secuencia.
/// </summary>
public partial class NewOtherDiscountFormPage : Page
{
    public const int WindowHeight = 900;
    public const int WindowWidth = 1100;
    public const string Route = "Pages/Nom/OtherDiscount/NewOtherDiscountFormPage.xaml";

    private JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.NewOtherDiscountFormPageViewModel ViewModel
        => (JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.NewOtherDiscountFormPageViewModel)DataContext;

    public NewOtherDiscountFormPage()
        : this(null, 0, 0)
    {
    }

    /// <summary>Carga directa con empleado y tipo de nómina preseleccionados.</summary>
    public NewOtherDiscountFormPage(string empCod, int tipoNomina = 0, int secuencia = 0)
    {
        InitializeComponent();

        StandardFormPage.Attach<OtrosDescuento, PayrollMovementRow>(
            this, customRibbon, ViewModel, msgbar, "Otros descuentos");
        // Open is async void, so the constructor returns before the record is opened, and any
        // failure there is not seen by the caller.
        Open(empCod, tipoNomina, secuencia);
    }

    private async void Open(string empCod, int tipoNomina, int secuencia)
    {
        await ViewModel.OpenAsync(isNew: true);

        // Preloading needs a non-blank code or a positive payroll type; a sequence alone, as in
        // (null, 0, 3), only opens the empty new record.
        if (!string.IsNullOrWhiteSpace(empCod) || tipoNomina > 0)
            await ViewModel.PreloadAsync(empCod, tipoNomina, secuencia);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // Permissions are keyed by the path the enclosing Frame is showing, falling back to Route
        // when the page is not hosted in a frame.
        await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? Route);
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private Frame FindFrame()
    {
        DependencyObject current = this;
        // Climbs the visual tree, using the logical parent where there is no visual one, and stops
        // at the first Frame or at the root, which yields null.
        while (current is not null && current is not Frame)
            current = System.Windows.Media.VisualTreeHelper.GetParent(current)
                      ?? System.Windows.LogicalTreeHelper.GetParent(current);
        return current as Frame;
    }

    /// <summary>
    /// Asigna el empleado según el código digitado.
    /// </summary>
    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e)
        => await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

    private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new EmployeeConsultationWindow();
        // The view model is updated only when the dialog is accepted and the chosen employee has a
        // code.
        if (window.ShowDialog() == true
            && window.SelectedEmployee?.EmpCod is string code)
        {
            await ViewModel.SetEmployeeAsync(code);
        }
    }

    private void TipoLink_Click(object sender, RoutedEventArgs e)
        => RecordActions.OpenTab(this, "Nuevo tipo de descuento",
            new DiscountTypeFormPage(new JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom.TiposDescuentoViewModel(), true,
                "Pages/Nom/DiscountAndType/DiscountTypeViewPage.xaml"), DiscountTypeFormPage.WindowHeight, DiscountTypeFormPage.WindowWidth);

    /// <summary>
    /// Types are reloaded each time the list opens rather than once at start.
    /// </summary>
    private async void Tipos_DropDownOpened(object sender, EventArgs e)
        => await ViewModel.LoadTiposDescuentoAsync();

    /// <summary>En la grilla: la tecla Supr elimina la selección.</summary>
    private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Other keys, or Delete while the command cannot run, fall through to the grid; otherwise
        // the key is marked handled so the grid does not also process Delete after the command
        // runs.
        if (e.Key != Key.Delete || !ViewModel.RemoveRowCommand.CanExecute(null)) return;

        e.Handled = true;
        ViewModel.RemoveRowCommand.Execute(null);
    }
}
