/*
 * Shows one employee's calendar month and lets the user open or create a record for a chosen day.
 * The constructor stores the trimmed employee code, shows the current month and loads it. Picking
 * another month in CurrentMonthYear reloads the range from the first of that month to the first of
 * the next. FillMonthDays runs the view model's LoadData on a worker thread, then binds its
 * ListMothViews to MonthItemsControl. Button_Click reads the clicked day's MothView, loads or
 * builds the matching record, maps it to a view model and passes it to an Open method, which shows
 * a form page in a tab of whichever window hosts this page.
 */
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.WPF.Pages.ATT.Holidays;
using JaltaNix.UI.WPF.Pages.Rrhh.Absence;
using JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.Vacations;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Page = System.Windows.Controls.Page;

namespace JaltaNix.UI.WPF.Utilities;

public partial class MonthViewPage : Page
{
    /// <summary>
    /// Trimmed employee code, set once in the constructor and passed to every LoadData call.
    /// </summary>
    private string Code;
    private Frame pageUri;
    public MonthViewPage(string empCode, string nomEmp)
    {
        InitializeComponent();
        CurrentMonthYear.SelectedDateChanged += CurrentMonthYear_SelectedDateChanged; ;
        // The range is half-open, from the first of this month up to the first of the next;
        // AddMonths rolls December over to January of the following year.
        var startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month , 1);
        var endDate = startDate.AddMonths(1);
        Code = empCode.Trim();
        TitleLabel.Text = $"[{empCode.Trim()}] {nomEmp.Trim()}";
        CurrentMonthYear.Text = $"{startDate:MM/yyyy}";
        FillMonthDays(startDate, endDate);
    }
    /// <summary>
    /// The DataContext must be a MonthViewPageViewModel or the cast throws. Callers do not await
    /// this method, so the page shows before the days arrive, and the items source is replaced only
    /// after LoadData finishes.
    /// </summary>
    private async void FillMonthDays(DateTime startDate, DateTime endDate)
    {
        var viewModel = (MonthViewPageViewModel)DataContext;
        // LoadData runs off the UI thread; the continuation returns to the UI thread, which is
        // where ItemsSource may be set.
        await Task.Run(() => viewModel.LoadData(startDate, endDate, Code));
        MonthItemsControl.ItemsSource = viewModel.ListMothViews;
    }
    public void CurrentMonthYear_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared picker reloads nothing and leaves the current days on screen.
        if (CurrentMonthYear.SelectedDate == null)
            return;
        // Computes the first day of the following month by hand: for month 12 of year Y the end is
        // month 1 of Y+1, while for month 5 it is month 6 of Y.
        var isMonth12 = CurrentMonthYear.SelectedDate.Value.Month == 12;
        var Year = isMonth12 ? 
            CurrentMonthYear.SelectedDate.Value.Year + 1 : 
            CurrentMonthYear.SelectedDate.Value.Year;
        var month = isMonth12 ? 1 : CurrentMonthYear.SelectedDate.Value.Month + 1;
        // The start is always day 1 of the selected month, whatever day was picked.
        FillMonthDays(
            new (
                CurrentMonthYear.SelectedDate.Value.Year, 
                CurrentMonthYear.SelectedDate.Value.Month, 
                1), 
            new(Year, month, 1));
    }
    private async void Button_Click(object sender, RoutedEventArgs e)
    {
        var button = sender as Button;
        // The button's DataContext is the MothView of the day it sits on; its ids pick the
        // existing record and its DayOfMonth dates a new one.
        var dataContext = button.DataContext as MothView;
        // A new record takes its month and year from the picker, so nothing is opened without a
        // selected date.
        if (CurrentMonthYear.SelectedDate == null)
            return;
        // A fresh mapper and database context are created on every click.
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var dbContext = new JaltanixContext();
        // The branch is chosen by the clicked button's Name; any other name does nothing.
        switch (button.Name)
        {
            case "btnVacacione":
                // When no row has the MothView's id, an empty entity with id 0 is used, and that
                // zero id marks it as new below.
                var vacacione = await dbContext.NomSolicitudVacaciones.FirstOrDefaultAsync(x => x.SolVacaId == dataContext.IdVacation) ?? new();
                if (vacacione.SolVacaId == 0)
                    vacacione.FechaInicial = new(CurrentMonthYear.SelectedDate.Value.Year, CurrentMonthYear.SelectedDate.Value.Month, int.Parse(dataContext.DayOfMonth));
                OpenVacaciones(mapper.Map<JaltaNix.Data.Models.NomSolicitudVacacione, NomSolicitudVacacioneViewModel>(vacacione));
                break;
            case "btnLicenciaMedica":
                var licencia = dbContext.NomLicenciasMedicas.FirstOrDefault(x => x.IdLicencia == dataContext.IdMedicalLicense) ?? new();
                if (licencia.IdLicencia == 0)
                    licencia.LicFechaInicial = new(CurrentMonthYear.SelectedDate.Value.Year, CurrentMonthYear.SelectedDate.Value.Month, int.Parse(dataContext.DayOfMonth));
                OpenLicenciaMedica(mapper.Map<JaltaNix.Data.Models.NomLicenciasMedica, NomLicenciasMedicaViewModel>(licencia));
                break;
            case "btnAusencia":
                var ausencia = dbContext.NomEmpAusencias.FirstOrDefault(x => x.IdAusencia == dataContext.IdAbsence) ?? new();
                if (ausencia.IdAusencia == 0)
                    ausencia.AusFecha = new(CurrentMonthYear.SelectedDate.Value.Year, CurrentMonthYear.SelectedDate.Value.Month, int.Parse(dataContext.DayOfMonth));
                OpenAusencia(mapper.Map<JaltaNix.Data.Models.NomEmpAusencia, NomEmpAusenciaViewModel>(ausencia));
                break;
            case "btnDiaFeriado":
                var diaFeriado = dbContext.DiasFestivos.FirstOrDefault(x => x.Id == dataContext.HolidayId) ?? new JaltaNix.Data.Models.DiasFestivo();
                if (diaFeriado.Id == 0)
                    diaFeriado.Fecha = new(CurrentMonthYear.SelectedDate.Value.Year, CurrentMonthYear.SelectedDate.Value.Month, int.Parse(dataContext.DayOfMonth));
                OpenDiaFeriado(mapper.Map<JaltaNix.Data.Models.DiasFestivo, DiasFestivosViewModel>(diaFeriado));
                break;
            case "btnPermiso":
                var permiso = dbContext.NomEmppermisos.FirstOrDefault(x => x.IdPermiso == dataContext.IdPermission) ?? new();
                if(permiso.IdPermiso == 0)
                    permiso.PermFechai = new(CurrentMonthYear.SelectedDate.Value.Year, CurrentMonthYear.SelectedDate.Value.Month, int.Parse(dataContext.DayOfMonth));
                OpenPermiso(mapper.Map<JaltaNix.Data.Models.NomEmppermiso, NomEmppermisoViewModel>(permiso));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Builds a tab whose Frame shows the vacation form, passing the view model, a new-record flag
    /// taken from a zero SolVacaId, and the path of the vacation list page. The tag carries the
    /// tab's height and width. If the page is hosted in neither MainWindow nor SecondaryWindow, the
    /// tab is never shown.
    /// </summary>
    private void OpenVacaciones(NomSolicitudVacacioneViewModel nomSolicitudVacacioneViewModel)
    {
        var tabItem = new TabItem { Header = $"Edit. Solicitud Vacaciones" };
        var frame = new Frame();
        frame.Navigate(new VacationRequestFormPage(nomSolicitudVacacioneViewModel, nomSolicitudVacacioneViewModel.SolVacaId == 0, "Pages/Rrhh/Vacations/VacationRequestViewPage.xaml"), UriKind.Relative);
        tabItem.Content = frame;
        tabItem.Tag = new TabProperties ()
        {
            Height = 600,
            Width = 700
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.DisengageTab(tabItem, false);
    }
    /// <summary>
    /// Same steps as OpenVacaciones for a medical license, with new meaning IdLicencia 0 and a 750
    /// by 900 size.
    /// </summary>
    private void OpenLicenciaMedica(NomLicenciasMedicaViewModel nomLicenciasViewModel)
    {
        var tabItem = new TabItem { Header = $"Edit. Licencia Medica" };
        var frame = new Frame();
        frame.Navigate(new MedicalLicenseFormPage(nomLicenciasViewModel, nomLicenciasViewModel.IdLicencia == 0, "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml"), UriKind.Relative);
        tabItem.Content = frame;
        tabItem.Tag = new TabProperties ()
        {
            Height = 750,
            Width = 900
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.DisengageTab(tabItem, false);
    }
    /// <summary>
    /// Same steps as OpenVacaciones for an absence, with new meaning IdAusencia 0 and a 700 by 755
    /// size.
    /// </summary>
    private void OpenAusencia(NomEmpAusenciaViewModel nomEmpAusenciaViewModel)
    {
        var tabItem = new TabItem { Header = $"Edit. Ausencias" };
        var frame = new Frame();
        frame.Navigate(new AbsenceFormPage(nomEmpAusenciaViewModel, nomEmpAusenciaViewModel.IdAusencia == 0, "Pages/Rrhh/Absence/AbsenceViewPage.xaml"), UriKind.Relative);
        tabItem.Content = frame;
        tabItem.Tag = new TabProperties ()
        {
            Height = 700,
            Width = 755
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.DisengageTab(tabItem, false);
    }
    /// <summary>
    /// Goes through RecordActions.OpenTab instead of building the tab here. The header reads "Nuevo
    /// día feriado" for Id 0, otherwise it names the trimmed description, and the size comes from
    /// HolidayFormPage's constants.
    /// </summary>
    private void OpenDiaFeriado(DiasFestivosViewModel diasFestivosViewModel)
        => RecordActions.OpenTab(this,
            diasFestivosViewModel.Id == 0 ? $"Nuevo día feriado" : $"Día feriado {diasFestivosViewModel.Descripcion?.Trim()}", 
            new HolidayFormPage(
                diasFestivosViewModel, 
                diasFestivosViewModel.Id == 0, 
                "Pages/ATT/Holidays/HolidayViewPage.xaml"), HolidayFormPage.WindowHeight, HolidayFormPage.WindowWidth);

    /// <summary>
    /// Same steps as OpenVacaciones for a permission, with new meaning IdPermiso 0 and a 700 by 650
    /// size.
    /// </summary>
    private void OpenPermiso(NomEmppermisoViewModel nomEmppermisoViewModel)
    {
        var tabItem = new TabItem { Header = $"Edit. Permiso" };
        var frame = new Frame();
        frame.Navigate(new PermissionFormPage(nomEmppermisoViewModel, nomEmppermisoViewModel.IdPermiso == 0, "Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml"), UriKind.Relative);
        tabItem.Content = frame;
        tabItem.Tag = new TabProperties ()
        {
            Height = 700,
            Width = 650
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.DisengageTab(tabItem, false);
    }
}
