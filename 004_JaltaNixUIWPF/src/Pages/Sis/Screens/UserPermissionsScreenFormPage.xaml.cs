/*
 * Code-behind for a page that only builds its XAML components, with no data context or handlers
 * set here.
 */
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;

namespace JaltaNix.UI.WPF.Pages.Sis.Screens;
/// <summary>
/// Interaction logic for UserPermissionsScreenFormPage.xaml
/// </summary>
public partial class UserPermissionsScreenFormPage : Page
{
    public UserPermissionsScreenFormPage()
    {
        InitializeComponent();
    }

}
