/*
 * Lists employees, opens each one in an EmployeeFormPage tab, and adds a right-click menu of
 * employee actions keyed by the trimmed employee code. Page_Loaded stores the permission path for
 * forms and hides the ribbon's delete button. Pressing Enter in the search box reloads the list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Employee;

public partial class EmployeeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/Employee/EmployeeViewPage.xaml";
    private EmployeeViewPageViewModel ViewModel => (EmployeeViewPageViewModel)DataContext;
    private string pageUri = FallbackUri;

    public EmployeeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomEmpleado, NomEmpleadoViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // Right click on an employee: the movements registered for him (absence, permission, advance...).
        RecordActions.Attach(this, FilterDataGrid, EmployeeActions.For(item => ((NomEmpleadoViewModel)item).EmpCod.Trim()));
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        // Employees are not deleted (the form hides its delete too): they leave through a status change.
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private void Search_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // Other keys pass through untouched; Enter runs LoadCommand with no parameter.
        if (e.Key == System.Windows.Input.Key.Enter) ViewModel.LoadCommand.Execute(null);
    }

    private void OpenForm(NomEmpleadoViewModel empleado, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new EmployeeFormPage(empleado, isNew, pageUri), UriKind.Relative);
        // A null EmpCod gives the header "Empleado " with nothing after it; the code " 0042 "
        // gives "Empleado 0042".
        string header = isNew ? "Nuevo empleado" : $"Empleado {empleado.EmpCod?.Trim()}";
        // The tab size here is fixed at 800 by 820 rather than taken from constants on the form
        // page.
        TabItem tab = new() { Header = header, Content = frame, Tag = new TabProperties { Height = 800, Width = 820, Path = header } };
        // A host window of any other type opens no tab.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }
}
