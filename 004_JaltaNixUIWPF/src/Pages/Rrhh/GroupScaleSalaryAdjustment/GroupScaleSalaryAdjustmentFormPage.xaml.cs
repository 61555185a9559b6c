/*
 * Applies a salary adjustment by scale through StandardFormPage. The page opens in new mode and
 * then loads departments, and the Calculate button runs the view model's calculation.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.GroupScaleSalaryAdjustment;

public partial class GroupScaleSalaryAdjustmentFormPage : Page
{
    private const string PageUri = "Pages/Rrhh/GroupScaleSalaryAdjustment/GroupScaleSalaryAdjustmentFormPage.xaml";
    private GroupScaleSalaryAdjustmentFormPageViewModel ViewModel => (GroupScaleSalaryAdjustmentFormPageViewModel)DataContext;

    public GroupScaleSalaryAdjustmentFormPage()
    {
        InitializeComponent();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Ajuste salarial por escala");
        Open();
    }

    private async void Open()
    {
        // Departments load only after OpenAsync completes, never at the same time.
        await ViewModel.OpenAsync(true);
        await ViewModel.LoadDepartamentosAsync();
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // The constructor takes no uri, so the permission path is this page's own constant.
        await customRibbon.ValidPermision(PageUri);
        // Each save writes one change row per employee: they are not edited or deleted here.
        customRibbon.btnEdit.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private async void BtnCalcular_Click(object sender, RoutedEventArgs e) => await ViewModel.CalculateAsync();
}
