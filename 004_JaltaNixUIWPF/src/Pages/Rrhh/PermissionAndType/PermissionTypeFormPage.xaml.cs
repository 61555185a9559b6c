/*
 * Code-behind for the permission-type edit form. It attaches the shared form behaviour, gives the
 * view model the record, opens it in new or edit mode, and on load checks ribbon permissions
 * against the uri the caller supplied.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;

public partial class PermissionTypeFormPage
{
    /// <summary>
    /// PermissionTypeViewPage reuses these values as the size of the tab for this form.
    /// </summary>
    public const int WindowHeight = 370;
    public const int WindowWidth = 600;

    private PermissionTypeFormPageViewModel ViewModel => (PermissionTypeFormPageViewModel)DataContext;
    private readonly string uri;

    public PermissionTypeFormPage(NomTippermisoViewModel tipo, bool isNew, string uri)
    {
        InitializeComponent();

        this.uri = uri;

        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Tipo de permiso");

        ViewModel.Item = tipo;

        // Open is async void, so construction finishes before OpenAsync completes.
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
}
