/*
 * Code-behind for a WPF page that lists records in a filterable data grid and sends every user
 * action to the view model held in DataContext. The constructor subscribes to three view model
 * events (Notification, ButtonNotification, Audit), binds the refresh and paging commands, and
 * starts an asynchronous load. Page_Loaded stores the frame returned by the ribbon's permission
 * check in pageUri, and OpenForm needs it to build edit tabs. Ribbon clicks and F-keys go through
 * Btn_Click, which opens forms, exports, deletes, binds the history command or launches an
 * external report executable with company data from SharedData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Diagnostics;
using System.Windows.Input;
using FilterDataGrid;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
using System.Linq;
using System.Linq.Expressions;
using CustomControls;
using AlertBarWpf;
using System.Windows.Media;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Recognition;

/// <summary>
/// Interaction logic for RecognitionViewPage.xaml
/// </summary>
public partial class RecognitionViewPage : Page
{
    /// <summary>
    /// Stays null until the await in Page_Loaded completes; OpenForm dereferences it with !, so
    /// opening a form before then throws.
    /// </summary>
    private Frame? pageUri;
    public RecognitionViewPage()
    {
        InitializeComponent();
        // The cast needs DataContext to already hold a RecognitionViewPageViewModel once
        // InitializeComponent returns; any other type throws here.
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        viewModel.Notification += Notification;
        viewModel.ButtonNotification += ButtonNotification;
        viewModel.Audit += OpenAuditWindow;
        // Called once directly so the ribbon buttons match VerBool before the view model ever
        // raises the event.
        ButtonNotification(this, EventArgs.Empty);
        // Refresh runs the command directly; the other ribbon buttons go through Btn_Click
        // instead.
        customRibbon.btnRefresh.Command = viewModel.LoadDataCommand;
        customRibbon.btnNew.Click += Btn_Click;
        customRibbon.btnDelete.Click += Btn_Click;
        customRibbon.btnShow.Click += Btn_Click;
        customRibbon.btnExportExcel.Click += Btn_Click;
        customRibbon.btnExportCsv.Click += Btn_Click;
        customRibbon.btnHistory.Click += Btn_Click;
        customRibbon.BtnPrint.Click += Btn_Click;
        selectPage.SelectionChanged += ComboBox_SelectionChanged!;
        inicioBtn.Command = viewModel.FirstPageCommand;
        anteriorBtn.Command = viewModel.PreviousPageCommand;
        siguienteBtn.Command = viewModel.NextPageCommand;
        ultimoBtn.Command = viewModel.LastPageCommand;
        // PerformLoad is async void, so the constructor returns without waiting for the load to
        // finish.
        PerformLoad(viewModel!);
    }
    private void ButtonNotification(object? sender, EventArgs e)
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // Show, History and Delete are all enabled or disabled by the single VerBool flag.
        customRibbon.btnShow.IsEnabled = viewModel.VerBool;
        customRibbon.btnHistory.IsEnabled = viewModel.VerBool;
        customRibbon.btnDelete.IsEnabled = viewModel.VerBool;
    }
    private async void PerformLoad(RecognitionViewPageViewModel viewModel)
    {
        await viewModel.LoadData();
    }
    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        pageUri = await customRibbon.ValidPermision(this);
    }
    /// <summary>
    /// Wraps a RecognitionFormPage in a frame inside a new tab, passing isNew and the source path
    /// of pageUri. A main window takes the tab through DisengageTab and a secondary window through
    /// AddTab; under any other host the tab is built but never shown.
    /// </summary>
    private void OpenForm(ReconocimientoViewModel ReconocimientoViewModel, bool isNew = false)
    {
        TabItem tabRequest = new TabItem { Header = "Edit. Reconocimiento" };
        Frame frame = new();
        frame.Navigate(new RecognitionFormPage(ReconocimientoViewModel, isNew, pageUri!.Source.OriginalString), UriKind.Relative);
        tabRequest.Content = frame;
        tabRequest.Tag = new TabProperties
        {
            Height = 600,
            Width = 700
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabRequest);
        else if (Window.GetWindow(this) is SecondaryWindow secondary)
            secondary.tabSecondControl.AddTab(tabRequest);
    }
    private void FilterDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Marked handled first so the double click does not keep routing. If no row is selected,
        // null reaches OpenForm through the ! operator.
        e.Handled = true;
        OpenForm((FilterDataGrid.SelectedItem as ReconocimientoViewModel)!);
    }
    private void FilterDataGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Walks up the visual tree from the clicked element to its row, so a right click selects
        // that row. A click on a header or an empty area runs dep up to null, and the selection
        // stays as it was.
        DependencyObject dep = (DependencyObject)e.OriginalSource;
        while ((dep != null) && !(dep is DataGridRow))
        {
            dep = VisualTreeHelper.GetParent(dep);
        }
        DataGridRow? row = dep as DataGridRow;
        if (row != null) row.IsSelected = true;
    }
    private async void PrintDetail()
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        var data = await viewModel.ReportData();
        // A null result is treated as no record being selected, so only the error dialog is shown.
        if (data == null)
        {
            new CustomMessageBox(MessageType.Error, DialogType.Ok, "Debe seleccionar un reconocimiento").ShowDialog();
            return;
        }
        // The data is written to a CSV named RecognitionDetailReport, and the same name is passed
        // among the quoted arguments to the report executable. Each SharedData value is trimmed,
        // so any null value throws before the process starts.
        data.ToExportCsv("RecognitionDetailReport");
        string reportsAppPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        string parameters = $"\"Rrhh\\Detailed\\RecognitionDetailReport\" \"{SharedData.NombreCompany.Trim()}\" \"{SharedData.AddressCompany.Trim()}\" \"{SharedData.RNC.Trim()}\" \"{SharedData.Tels.Trim()}\" " +
        $"\"{SharedData.Nombre.Trim()}\" \"RecognitionDetail\" \"RecognitionDetailReport\" \"\" \"\" \"\" \"\" \"\" \"*\"";
        // Process.Start does not wait, so the page stays responsive while the report program runs.
        Process.Start(reportsAppPath, parameters);
    }
    private void MenuItem_ReportClick(object sender, RoutedEventArgs e) => PrintDetail();
    /// <summary>
    /// A click on the page background clears the grid selection.
    /// </summary>
    private void Page_MouseDown(object sender, MouseButtonEventArgs e) => FilterDataGrid.SelectedItem = null;
    private void HistoryBtn()
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // This method only assigns the audit command to the History button when a row is selected;
        // the command itself runs through the button's own command handling, not from here.
        if (FilterDataGrid.SelectedItem != null) customRibbon.btnHistory.Command = viewModel.GetAuditoriaCommand;
    }
    /// <summary>
    /// Handles the view model's Audit event. The header reads "Id - name", and the name part is
    /// empty when NomEmpleado is null. Every call opens a new SecondaryWindow.
    /// </summary>
    private void OpenAuditWindow(object? sender, EventArgs e)
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        var Find = new TabItem();
        var stackPanel = new StackPanel();
        var customer = new TextBlock
        {
            Text = $"{viewModel.SelectedReconocimientoView.Id} - {viewModel.SelectedReconocimientoView.NomEmpleado?.EmpNom}",
            FontSize = 16,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        stackPanel.Children.Add(customer);
        var historyPanel = new AuditHistoryPanel();
        historyPanel.Items = viewModel.AuditoriumList;
        stackPanel.Children.Add(historyPanel);
        Find.Header = customer.Text;
        Find.Content = stackPanel;
        var secondary = new SecondaryWindow();
        secondary.tabSecondControl.AddTab(Find, false);
        secondary.Show();
    }
    private void Btn_Click(object sender, RoutedEventArgs e)
    {
        //handled so that the event does not call the mainwindow
        e.Handled = true;
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // Dispatch compares the sender by reference, so Page_KeyDown can reuse this method by
        // passing ribbon buttons as the sender. Show does nothing when no row is selected.
        if (sender == customRibbon.btnNew) OpenForm(new ReconocimientoViewModel(), isNew: true);
        else if (sender == customRibbon.btnShow && FilterDataGrid.SelectedItem is not null)
            OpenForm((FilterDataGrid.SelectedItem as ReconocimientoViewModel)!);
        else if (sender == customRibbon.btnExportExcel) ExportToExcel();
        else if (sender == customRibbon.btnExportCsv) ExportToCsv();
        else if (sender == customRibbon.btnHistory) HistoryBtn();
        else if (sender == customRibbon.BtnPrint) Print();
        else if (sender == customRibbon.btnDelete)
        {
            var askresult = new CustomMessageBox(MessageType.Error, DialogType.YesOrNo, $"¿Desea eliminar este Registro?").ShowDialog();
            // Only an explicit Yes, which gives a true result, runs DeleteCommand; No or closing
            // the dialog returns without deleting.
            if (askresult.HasValue && askresult.Value) viewModel.DeleteCommand.Execute(viewModel);
            else return;
        }
    }
    private void ExportToExcel()
    {
        // Selected rows win over the full list: with 3 of 50 rows selected, only those 3 are
        // exported. With no selection and a null ItemsSource, Items is null and Cast throws.
        IEnumerable? Items = FilterDataGrid.SelectedItems?.Count > 0
        ? FilterDataGrid.SelectedItems
        : FilterDataGrid.ItemsSource;
        // Each row becomes a dictionary keyed by column caption, and the resulting list is handed
        // to FunctionExcel.
        var ExcelList = Items.Cast<ReconocimientoViewModel>().Select(item => new Dictionary<string, object?>
        {
            { "Código", item.Id },
            { "Nombre", item.EmpCod  },
            { "Fecha", item.Fecha },
            { "TipoAmonestacion", item.IdMotivo },
        }).ToList();
        FunctionExcel functionExcel = new FunctionExcel();
        functionExcel.ToExcelResource(ExcelList);
    }
    private void ExportToCsv()
    {
        FilterDataGrid.ToExportCsv();
    }
    private void Print()
    {
        // The grid is saved as the CSV "recognitionView", and that name is also the last argument
        // passed to the report executable.
        FilterDataGrid.ToExportCsv("recognitionView");

        string reportsAppPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
        string parameters = $"\"Rrhh\\RecognitionViewPageReport\" \"{SharedData.NombreCompany.Trim()}\" \"{SharedData.AddressCompany.Trim()}\" " +
                            $"\"{SharedData.RNC.Trim()}\" \"{SharedData.Tels.Trim()}\" \"{SharedData.Nombre.Trim()}\" \"RecognitionViewPage\" \"recognitionView\"";
        Process.Start(reportsAppPath, parameters);
    }
    private void Notification(object? sender, EventArgs e)
    {
        var viewmodel = (RecognitionViewPageViewModel)DataContext;
        // Clearing first keeps only the latest result visible. Success alerts get 3 and warnings 5
        // as their second argument.
        msgbar.Clear();
        if (viewmodel.Result.Success) msgbar.SetSuccessAlert(viewmodel.Result.Message, 3);
        else msgbar.SetWarningAlert(viewmodel.Result.Message, 5);
    }
    private async void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // The reload after a combo selection change always restarts at page 1.
        viewModel.CurrentPage = 1;
        await viewModel.LoadData();
    }
    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // Each keystroke only runs VerificationSearch; the search itself runs when the box loses
        // focus or the search border is clicked.
        viewModel.VerificationSearch();
    }
    private void SearchBox_LostFocus(object sender, RoutedEventArgs e) => SearchAction();
    private void SearchBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) => SearchAction();
    private void SearchAction()
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        viewModel.SearchAction();
    }
    private void SearchBorder_MouseEnter(object sender, MouseEventArgs e)
    {
        // Lighter blue on hover; MouseLeave restores the darker blue.
        SearchBorder.Background = new SolidColorBrush(Color.FromRgb(38, 152, 242));
    }
    private void SearchBorder_MouseLeave(object sender, MouseEventArgs e)
    {
        SearchBorder.Background = new SolidColorBrush(Color.FromRgb(3, 77, 141));
    }
    private void Page_KeyDown(object sender, KeyEventArgs e)
    {
        RecognitionViewPageViewModel viewModel = (RecognitionViewPageViewModel)DataContext;
        // The key map is F1 show, F2 new, F3 delete, F5 refresh and F11 print. F1 and F3 also
        // require VerBool, matching the ribbon button states.
        if (e.Key == Key.F1 && viewModel.VerBool)
        {
            e.Handled = true;
            Btn_Click(customRibbon.btnShow, e);
        }
        else if (e.Key == Key.F2)
        {
            e.Handled = true;
            Btn_Click(customRibbon.btnNew, e);
        }
        else if (e.Key == Key.F3 && viewModel.VerBool)
        {
            e.Handled = true;
            Btn_Click(customRibbon.btnDelete, e);
        }
        else if (e.Key == Key.F5)
        {
            // F5 is marked handled only when the command can run; otherwise the key keeps routing.
            if (viewModel.LoadDataCommand.CanExecute(null))
            {
                e.Handled = true;
                viewModel.LoadDataCommand.Execute(null);
            }
        }
        else if (e.Key == Key.F11)
        {
            e.Handled = true;
            Btn_Click(customRibbon.BtnPrint, e);
        }
    }
}
