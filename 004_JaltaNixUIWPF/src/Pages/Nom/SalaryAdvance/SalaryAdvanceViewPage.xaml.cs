/*
 * Lists salary advance records with filtering. A shared helper wires the ribbon, grid, message bar
 * and form-opening callback to the view model. Opening a record places its form page in a new
 * frame inside a tab on whichever host window holds this page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.SalaryAdvance;

public partial class SalaryAdvanceViewPage : Page
{
    public const string Route = "Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml";
    SalaryAdvanceViewPageViewModel ViewModel => (SalaryAdvanceViewPageViewModel)DataContext;

    /// <summary>
    /// Passed to each opened form. It holds Route until Page_Loaded replaces it.
    /// </summary>
    string pageUri = "Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml";

    public SalaryAdvanceViewPage()
    {
        // Must run first so the named controls passed to Attach exist.
        InitializeComponent();
        StandardListPage.Attach<NomPrestamo, NomPrestamoViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    public void FilterEmployee(string? code = null)
    {
        // A null or blank code leaves the current search untouched.
        if (string.IsNullOrWhiteSpace(code)) return;
        ViewModel.SearchText = code.Trim();
        ViewModel.SearchCommand.Execute(null);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);

        // Falls back to Route when no frame or source comes back.
        pageUri = frame?.Source?.OriginalString ?? Route;
    }

    private void OpenForm(NomPrestamoViewModel prestamo, bool isNew)
    {
        Frame frame = new Frame();
        frame.Navigate(new SalaryAdvanceFormPage(prestamo, isNew, pageUri), UriKind.Relative);

        string? header = isNew ? "Nuevo avance a sueldo" : $"Avance {prestamo.PreDoc?.Trim()}";

        var newTab = new TabItem { Header = header, Content = frame, Tag = new TabProperties { Height = 720, Width = 1100, Path = header } };

        // If the page is in neither window type, the tab is never shown.
        if (Window.GetWindow(this) is MainWindow mw) mw.tabControl.DisengageTab(newTab, false);
        else if (Window.GetWindow(this) is SecondaryWindow sw) sw.tabSecondControl.AddTab(newTab, false, null);
    }

    private void EmployeeCode_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (sender is FrameworkElement fe && fe.DataContext is NomPrestamoViewModel vm)
            EmployeeActions.OpenEmployee(this, vm.EmpCod);
    }
}
