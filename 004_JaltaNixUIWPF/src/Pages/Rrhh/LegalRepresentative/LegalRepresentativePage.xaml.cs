/*
 * Apart from the standard form wiring, all the work happens on load: the permission check, the
 * data load, and then opening the loaded record.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.LegalRepresentative;

/// <summary>The company's one legal representative: the stored record, or a new one when there is none.</summary>
public partial class LegalRepresentativePage : Page
{
    private LegalRepresentativePageViewModel ViewModel => (LegalRepresentativePageViewModel)DataContext;

    public LegalRepresentativePage()
    {
        InitializeComponent();
        StandardFormPage.Attach<NomConfLiquidacionInfo, NomConfLiquidacionInfoViewModel>(this, customRibbon, ViewModel, msgbar, "Representante legal");
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision("Pages/Rrhh/LegalRepresentative/LegalRepresentativePage.xaml");
        await ViewModel.LoadData();
        // LoadData must leave NomConfLiquidacionsView non-null, or reading its Id throws. An Id of
        // 0 opens the form in new mode, while a stored record with Id 3 opens for editing.
        ViewModel.Item = ViewModel.NomConfLiquidacionsView;
        await ViewModel.OpenAsync(ViewModel.Item!.Id == 0);
    }
}
