/*
 * Code-behind for the user list page that only loads its XAML, setting no data context, handlers
 * or ribbon wiring here.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis.User;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.User;

/// <summary>
/// Interaction logic for UserViewPage.xaml
/// </summary>
public partial class UserViewPage : Page
{
    public UserViewPage()
    {

        InitializeComponent();
    }
}
