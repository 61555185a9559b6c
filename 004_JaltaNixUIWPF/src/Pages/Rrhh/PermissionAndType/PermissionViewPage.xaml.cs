/*
 * List page for employee permissions. It follows the permission-type list, and adds a
 * permission-type link column, a click on the employee code that opens that employee, and a report
 * menu item. Page_Loaded stores the hosting frame's source as the uri passed to each form opened
 * from OpenForm.
 */
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;

public partial class PermissionViewPage
{
    private const string FallbackUri = "Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml";

    private PermissionViewPageViewModel ViewModel => (PermissionViewPageViewModel)DataContext;

    /// <summary>
    /// The field starts as the fallback, so forms opened before Page_Loaded finishes still get a
    /// uri.
    /// </summary>
    private string pageUri = FallbackUri;

    public PermissionViewPage()
    {
        InitializeComponent();

        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // TypeLinks gets two accessors, one for the type id and one for the type name. A missing
        // IdTipopermisoNavigation yields a null name instead of throwing. Both accessors cast the
        // grid item, so rows must be NomEmppermisoViewModel.
        TypeLinks.Attach(this, FilterDataGrid,
            TypeLinks.PermissionType(
                item => ((NomEmppermisoViewModel)item).IdTipopermiso,
                item => ((NomEmppermisoViewModel)item).IdTipopermisoNavigation?.TipopNombre));
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // A null frame or a null frame source keeps the fallback.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomEmppermisoViewModel permiso, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new PermissionFormPage(permiso, isNew, pageUri), UriKind.Relative);

        // For example, IdPermiso 15 gives "Permiso 15", which is used as both the header and the
        // Path.
        var title = isNew ? "Nuevo permiso" : $"Permiso {permiso.IdPermiso}";
        var tab = new TabItem
        {
            Header = title,
            Content = frame,
            Tag = new TabProperties
            {
                Height = 620,
                Width = 960,
                Path = title
            }
        };

        // MainWindow detaches the tab and SecondaryWindow adds it. Under any other host window
        // nothing is shown.
        switch (Window.GetWindow(this))
        {
            case MainWindow mainWindow:
                mainWindow.tabControl.DisengageTab(tab, false);
                break;
            case SecondaryWindow secondaryWindow:
                secondaryWindow.tabSecondControl.AddTab(tab, false);
                break;
        }
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // The property pattern requires a FrameworkElement whose DataContext is a permission row.
        // Clicks on anything else are ignored.
        if (sender is FrameworkElement { DataContext: NomEmppermisoViewModel row })
            EmployeeActions.OpenEmployee(this, row.EmpCod);
    }

    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        // Null means no permission is selected, so a message is shown and nothing is exported.
        DataTable? data = await ViewModel.ReportData();
        if (data == null)
        {
            new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Information, JaltaNix.Utilities.Enums.DialogType.Ok,
                "Debe seleccionar un permiso").ShowDialog();
            return;
        }

        // This is the same export and report call that PermissionFormPage.PrintDetail makes.
        data.ToExportCsv("PermissionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\PermissionDetailReport", "PermissionDetail", "PermissionDetailReport", ["", "", "", "", "", "*"]);
    }
}
