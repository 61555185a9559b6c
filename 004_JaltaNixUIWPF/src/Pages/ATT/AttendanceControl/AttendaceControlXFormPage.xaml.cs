/*
 * Code-behind for the punch edit form. The constructor wires the standard form behaviour to the
 * ribbon, view model and message bar, assigns the punch, and opens it as new or existing. The uri
 * it receives is kept for the ribbon permission check when the page loads. The employee code can
 * be typed, applied when the box loses focus, or chosen from the consultation window; both routes
 * go through SetEmployeeAsync.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.ATT.AttendanceControl;

public partial class AttendaceControlXFormPage : Page
{
    public AttendaceControlXFormPage(BusinessLogic.ViewModels.Models.ATT.PoncheViewModel ponche, bool isNew, string uri)
    {
        InitializeComponent();
        _uri = uri;

        // ViewModel casts DataContext, so this relies on InitializeComponent having already set it
        // to the form view model.
        StandardFormPage.Attach<PunchRow, BusinessLogic.ViewModels.Models.ATT.PoncheViewModel>(
            this,customRibbon,ViewModel,msgbar, "Ponche");

        // The punch is assigned before Open, so OpenAsync runs with the passed punch already in
        // place.
        ViewModel.Ponche = ponche;
        this.Open(isNew);
    }

    private readonly string _uri;

    private AttendanceControlXFormPageViewModel ViewModel => (AttendanceControlXFormPageViewModel)DataContext;

    public const string Route = "Pages/ATT/AttendanceControl/AttendanceControlXViewPage.xaml";
    public const int WindowHeight = 440;
    public const int WindowWidth = 960;

    #region Commands -----------------------------------------------------

    /// <summary>
    /// Called from the constructor without awaiting the result, so the page is returned before
    /// OpenAsync finishes.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    #endregion

    #region Events -------------------------------------------------------

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(_uri);

    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e) =>
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

    private async void EmployeeLink_Click(object sender, RoutedEventArgs e)
    {
        var window = new WPF.Windows.RRHH.EmployeeConsultationWindow();

        // The employee is set only when the dialog is confirmed and the selected employee has a
        // non-null code.
        if (window.ShowDialog() == true && window.SelectedEmployee?.EmpCod is { } code)
            await ViewModel.SetEmployeeAsync(code);
    }

    private void Time_PreviewTextInput(object sender, TextCompositionEventArgs e) => TextBoxHelper.TimeValidation((TextBox)sender, e);

    private void Time_LostFocus(object sender, RoutedEventArgs e) => TextBoxHelper.TimeAutocomplete((TextBox)sender);

    #endregion
}
