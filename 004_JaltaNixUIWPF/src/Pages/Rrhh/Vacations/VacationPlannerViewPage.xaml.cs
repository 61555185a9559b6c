/*
 * Shows the vacation planner in year and month grids. The constructor subscribes to the view
 * model's Notification and OpenVacationRequest events. It binds the ribbon refresh button to
 * LoadDataCommand, sends the new button to OpenForm and keeps each grid's header and name columns
 * scrolled with its body. Page_Loaded runs the permission check, keeps the returned frame, loads
 * data and hides unused ribbon buttons. A request raised by the view model opens the vacation
 * request form in a tab, and the stored frame's source supplies its URI.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// Interaction logic for VacationPlannerViewPage.xaml
/// </summary>
public partial class VacationPlannerViewPage : Page
{
    /// <summary>
    /// Holds the frame from the permission check, not a string. It is null until Page_Loaded has
    /// run, and ViewModel_OpenVacationRequest reads its Source.
    /// </summary>
    private Frame pageUri;
    public VacationPlannerViewPage()
    {
        InitializeComponent();
        // The cast throws InvalidCastException unless DataContext is this view model once
        // InitializeComponent has run.
        var viewModel = (BusinessLogic.ViewModels.Pages.Rrhh.VacationPlannerViewPageViewModel)this.DataContext;

        // Suscribirse a notificaciones
        viewModel.Notification += ViewModel_Notification;
        viewModel.OpenVacationRequest += ViewModel_OpenVacationRequest;

        // Ribbon buttons
        customRibbon.btnRefresh.Command = viewModel.LoadDataCommand;
        customRibbon.btnNew.Click += Btn_Click;
        customRibbon.GrupoAuditar.Visibility = Visibility.Collapsed;

        // Scroll sync handlers
        YearBodySV.ScrollChanged += (s, e) =>
        {
            if (e.HorizontalChange != 0) YearHeaderSV.ScrollToHorizontalOffset(e.HorizontalOffset);
            if (e.VerticalChange != 0) YearNamesSV.ScrollToVerticalOffset(e.VerticalOffset);
        };
        MonthBodySV.ScrollChanged += (s, e) =>
        {
            if (e.HorizontalChange != 0) MonthHeaderSV.ScrollToHorizontalOffset(e.HorizontalOffset);
            if (e.VerticalChange != 0) MonthNamesSV.ScrollToVerticalOffset(e.VerticalOffset);
        };
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var viewModel = (BusinessLogic.ViewModels.Pages.Rrhh.VacationPlannerViewPageViewModel)this.DataContext;
        // If the check returns null, requests opened later get an empty URI.
        pageUri = await customRibbon.ValidPermision(this);
        viewModel.LoadData();
        customRibbon.GrupoExportar.Visibility = Visibility.Collapsed;
        customRibbon.btnShow.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private void ViewModel_Notification(object sender, EventArgs e)
    {
    }

    private void ViewModel_OpenVacationRequest(object sender, int solVacaId)
    {
        // Only the id is set. The form is opened with isNew false, so its OpenAsync runs in the
        // non-new mode with this id.
        NomSolicitudVacacioneViewModel formObj = new NomSolicitudVacacioneViewModel { SolVacaId = solVacaId };
        string uri = pageUri?.Source?.OriginalString ?? string.Empty;
        TabItem tab = new TabItem { Header = $"Edit. Solicitud Vacaciones" };

        Frame frame = new Frame();
        frame.Navigate(new VacationRequestFormPage(formObj, false, uri), UriKind.Relative);

        tab.Content = frame;
        tab.Tag = new JaltaNix.UI.WPF.Utilities.TabProperties { Height = 600, Width = 700 };

        // In the main window the tab goes through DisengageTab, in a secondary window through
        // AddTab, and in any other window it is not shown.
        MainWindow mainWindow = Window.GetWindow(this) as MainWindow;
        if (mainWindow != null)
        {
            mainWindow.tabControl.DisengageTab(tab);
        }
        else
        {
            SecondaryWindow secondaryWindow = Window.GetWindow(this) as SecondaryWindow;
            secondaryWindow?.tabSecondControl.AddTab(tab);
        }
    }

    private void Btn_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;

        // Only the new button opens a form; clicks from other senders are ignored.
        if (sender == customRibbon.btnNew)
            OpenForm(new(), isNew: true);
    }
    /// <summary>
    /// Always opens a fresh VacationPlannerFormPage in a 745 by 1017 tab, which goes through AddTab
    /// in both window types.
    /// </summary>
    private void OpenForm(NomVacacioneViewModel nomvacacioneViewModel, bool isNew = false)
    {
        TabItem tab = new TabItem { Header = $"Edit. Planificacion Vacaciones" };
        Frame frame = new Frame();
        frame.Navigate(new VacationPlannerFormPage(), UriKind.Relative);
        tab.Content = frame;
        tab.Tag = new JaltaNix.UI.WPF.Utilities.TabProperties { Height = 745, Width = 1017 };

        MainWindow mainWindow = Window.GetWindow(this) as MainWindow;
        if (mainWindow != null)
        {
            mainWindow.tabControl.AddTab(tab);
        }
        else
        {
            SecondaryWindow secondaryWindow = Window.GetWindow(this) as SecondaryWindow;
            secondaryWindow?.tabSecondControl.AddTab(tab);
        }
    }
}
