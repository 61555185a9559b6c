/*
 * Code-behind for a WPF schedule-adjustment form page. It attaches the shared form ribbon and
 * message bar to its view model and opens that view model in view mode as soon as the page is
 * built. On load it checks ribbon permissions against the hosting frame's address and hides the
 * delete button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Pages.ATT.Schedules;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.ScheduleAdjustments;

public partial class ScheduleAdjustmentFormPage
{
    /// <summary>
    /// The cast throws unless DataContext already holds this view model type, which the constructor
    /// needs when it calls Attach and Open.
    /// </summary>
    private ScheduleAdjustmentFormPageViewModel ViewModel => (ScheduleAdjustmentFormPageViewModel)DataContext;
    private const string FallbackUri = "Pages/ATT/ScheduleAdjustments/ScheduleAdjustmentFormPage.xaml";

    public ScheduleAdjustmentFormPage()
    {
        InitializeComponent();
        StandardFormPage.Attach<NomEmpleado, ScheduleAdjustmentRowViewModel>(this, customRibbon, ViewModel, msgbar, "Ajuste de horarios");
        Open();
    }


    /// <summary>
    /// The constructor cannot await, so OpenAsync runs fire-and-forget and its exceptions do not
    /// reach the constructor.
    /// </summary>
    private async void Open()
    {
        await ViewModel.OpenAsync(viewMode: true);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // If no ancestor Frame or source is found, the page's own path is used for the permission
        // check.
        var uri = FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri;
        await customRibbon.ValidPermision(uri);

        // This runs after the permission check, so delete ends up collapsed here whatever that
        // check did.
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private Frame? FindFrame()
    {
        DependencyObject? d = this;
        // Climbs visual parents and falls back to logical parents; reaching the root without a
        // Frame returns null.
        while (d is not null && d is not Frame)
            d = System.Windows.Media.VisualTreeHelper.GetParent(d) ?? System.Windows.LogicalTreeHelper.GetParent(d);
        return d as Frame;
    }

    private async void HorariosNuevos_DropDownOpened(object sender, EventArgs e)
    {
        // Runs on every opening of the drop-down, not only the first.
        await ViewModel.LoadHorariosAsync();
    }

    private void ScheduleLink_Click(object sender, RoutedEventArgs e)
        => RecordActions.OpenTab(this, "Nuevo horario", new ScheduleFormPage(new EmpHorarioViewModel(), true, "Pages/ATT/Schedules/ScheduleViewPage.xaml"), 820, 700);
}
