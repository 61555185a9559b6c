/*
 * Backs an employee list page for the session company. It pages employees joined to their
 * departments, fills lookup lists of payroll types (TiposNomina), centres (Cntrecen) and banks
 * (CxcBanco), runs searches, tracks the selection and loads audit entries. LoadData drives
 * GetData, which sets TotalRecords, the current page of view models and the selectors; LoadData
 * then derives the page count. The paging commands change CurrentPage before calling LoadData.
 * ListEmployees keeps the loaded page while Employees is what is shown, so a search can replace
 * Employees and VerificationSearch can restore it. Events tell the view when the selection changes
 * or an audit log is ready.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class EmployeeViewPageViewModel : ListPageViewModel<NomEmpleado, NomEmpleadoViewModel>
{
    /// <summary>
    /// The page (StandardListPage) loads through the base as GetData does: the session company's
    /// employees, only the active ones while Activos is set, newest code first; a search text is
    /// matched as BuscarEmployes does, ignoring case, in name, code, ID number and address.
    /// </summary>
    protected override IQueryable<NomEmpleado> Query(JaltanixContext context, FilterCriteria criteria)
    {
        // Blank or whitespace TextSearch trims to empty and gives "%%", which the next line treats
        // as no search; " ana " becomes "%ana%".
        string like = $"%{TextSearch.Trim()}%";
        // Besides the fields the summary names, first names and surnames are also matched; EmpAct
        // must equal 65 only while Activos is set.
        return context.NomEmpleados.Where(x => x.CiaCodigo == SharedData.CiaCodigo && (!Activos || x.EmpAct == 65)
                && (like == "%%" || EF.Functions.ILike(x.EmpNom!, like) || EF.Functions.ILike(x.EmpCod, like) || EF.Functions.ILike(x.EmpNombres, like)
                    || EF.Functions.ILike(x.EmpApellidos, like) || EF.Functions.ILike(x.EmpCed, like) || EF.Functions.ILike(x.EmpDir!, like)))
            .OrderByDescending(x => x.EmpCod);
    }

    [ObservableProperty] private List<AuditoriumViewModel> auditoriumList;
    /// <summary>
    /// Read once from SharedData when the view model is created; nothing shown here updates it
    /// afterwards.
    /// </summary>
    [ObservableProperty] private string codigoCompany = SharedData.CiaCodigo.Trim();
    [ObservableProperty] private List<NomEmpleadoViewModel> employees;
    [ObservableProperty] private List<NomEmpleadoViewModel> listEmployees;
    [ObservableProperty] private NomEmpleadoViewModel selectedNomEmpleado;
    [ObservableProperty] private bool showProgressBar = false;
    [ObservableProperty] private double progressPercentage;
    [ObservableProperty] private bool isSelected = false;
    [ObservableProperty] private Result result;
    [ObservableProperty] private bool isChecked = false;
    /// <summary>
    /// Page size, used both as the Take count and as the divisor for the page count.
    /// </summary>
    [ObservableProperty] public int selectedRecord = 100;
    /// <summary>
    /// One-based page number; page 3 with a size of 100 skips 200 rows.
    /// </summary>
    [ObservableProperty] public int currentPage = 1;
    [ObservableProperty] private int totalRecords;
    [ObservableProperty] private int numberPage;
    [ObservableProperty] private bool verBool;
    /// <summary>
    /// Starts true, so the first load shows only employees whose EmpAct is 65; changing it reloads
    /// through OnActivosChanged.
    /// </summary>
    [ObservableProperty] private bool activos = true;

    [ObservableProperty] private string textSearch = string.Empty;

    // selectors

    [ObservableProperty] private List<TiposNominaViewModel> nominaSelect;
    [ObservableProperty] private List<CntrecenViewModel> centroSelect;
    [ObservableProperty] private List<CxcBancoViewModel> bancoSelect;

    public event EventHandler<EventArgs>? Notification;
    public event EventHandler<EventArgs>? ButtonNotification;

    public event EventHandler<EventArgs>? Audit;

    partial void OnActivosChanged(bool value)
    {
        // Starts the paged reload on a background thread without awaiting it, then starts the base
        // Load and discards its task, so the two run at the same time.
        CallLoadData();
        _ = Load();
    }

    [RelayCommand]
    public void SearchAction()
    {
        // Blank text leaves the current list as it is; otherwise the list becomes the in-memory
        // match, which is null when nothing matches.
        Employees = string.IsNullOrWhiteSpace(TextSearch) ? Employees : BuscarEmployes(TextSearch);
    }

    public void VerificationSearch()
    {
        // Restores the loaded page once the search text is cleared, undoing an earlier search.
        Employees = string.IsNullOrWhiteSpace(TextSearch) ? ListEmployees : Employees;
    }

    /// <summary>
    /// Being async void, callers cannot await it or observe when the reload finishes.
    /// </summary>
    public async void CallLoadData()
    {
        await Task.Run(LoadData);
    }

    private List<NomEmpleadoViewModel> BuscarEmployes(string searchText)
    {
        var config = AutoMapperConfig.CreateMap();
        var mapper = new Mapper(config);
        
        using var dbContext = new JaltanixContext();
        // Loads every company employee that passes the active filter into memory, not only the
        // current page, then filters on the client with current-culture, case-insensitive Contains
        // over six fields.
        var buscarTabla = dbContext.NomEmpleados?
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo
                        && (Activos ? x.EmpAct == 65 : true))
            .ToList()?
            .Where(x => x.EmpNom.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                        || x.EmpCod.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                        || x.EmpNombres.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                        || x.EmpApellidos.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                        || x.EmpCed.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)
                        || x.EmpDir.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase))
                        .ToList();
        
        var empleados = mapper.Map<List<NomEmpleadoViewModel>>(buscarTabla);

        // An empty result is turned into null rather than an empty list.
        if (empleados != null && empleados.Count > 0)
        {
            return empleados;
        }

        return null;
    }

    public NomEmpleadoViewModel SelectedEmpleado
    {
        get => SelectedNomEmpleado;
        set
        {
            // VerBool records whether any employee is selected.
            if (value == null)
            {
                VerBool = false;
            }
            else
            {
                VerBool = true;
            }

            // The event fires before SelectedNomEmpleado is assigned, so handlers that read it
            // still see the previous selection.
            OpenButtonNotification();
            SelectedNomEmpleado = value;
        }
    }

    private async Task GetData()
    {
        using var dbContext = new JaltanixContext();

        // Traer todos los registros de TiposNominas de la empresa
        var listSelectNomns = await dbContext.TiposNominas
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .ToListAsync();

        // Traer todos los registros de Centros de la empresa
        var listSelectCntrecens = await dbContext.Cntrecens
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .ToListAsync();

        // Traer todos los registros de Bancos de la empresa
        var listSelectBancos = await dbContext.CxcBancos
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .ToListAsync();

        // Total para paginación
        TotalRecords = await dbContext.NomEmpleados
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo && (Activos ? x.EmpAct == 65 : true))
            .CountAsync();

        // The count above ignores departments, but the inner join below drops employees with no
        // matching department, so a page can hold fewer rows than TotalRecords suggests.
        IQueryable<NomEmpleado> query = dbContext.NomEmpleados
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo);

        if (Activos)
            query = query.Where(x => x.EmpAct == 65);

        // Join con departamento
        var joined = from emp in query
                     join depart in dbContext.NomDepartamentos
                         on new { emp.CiaCodigo, emp.DepCodigo } equals new { depart.CiaCodigo, depart.DepCodigo }
                     select new { employee = emp, depart = depart };

        // Orders by newest code first, then takes the page window; CurrentPage 2 with
        // SelectedRecord 100 skips 100 rows and takes 100.
        var listJoinEmployees = await joined
            .OrderByDescending(x => x.employee.EmpCod)
            .Skip((CurrentPage - 1) * SelectedRecord)
            .Take(SelectedRecord)
            .ToListAsync();

        var config = AutoMapperConfig.CreateMap();
        var mapper = new Mapper(config);

        var nomEmpleadoViewModels = new List<NomEmpleadoViewModel>();
        int index = 0;
        foreach (var empleadoJoin in listJoinEmployees)
        {
            var empleado = mapper.Map<NomEmpleadoViewModel>(empleadoJoin.employee);
            // The department comes from the joined row rather than from a separate query.
            empleado.NomDepartamento = mapper.Map<NomDepartamentoViewModel>(empleadoJoin.depart);

            ProgressPercentage = ((double)index / TotalRecords) * 100;
            nomEmpleadoViewModels.Add(empleado);
        }

        NominaSelect = mapper.Map<List<TiposNominaViewModel>>(listSelectNomns);
        CentroSelect = mapper.Map<List<CntrecenViewModel>>(listSelectCntrecens);
        BancoSelect = mapper.Map<List<CxcBancoViewModel>>(listSelectBancos);

        nomEmpleadoViewModels.ForEach(x =>
        {
            // Lookups are matched in memory against the full selector lists; FirstOrDefault leaves
            // the property null when no entry matches.
            x.TiposNomina = NominaSelect.FirstOrDefault(e => e.Id == x.TipoNominaId);
            x.Cntrecen = CentroSelect.FirstOrDefault(e => e.Numecen == x.Numcen);
            x.CxcBanco = BancoSelect.FirstOrDefault(e => e.BancCodigo == x.BancCodigo);
        });

        // Both properties point at the same list; ListEmployees is the one VerificationSearch
        // restores after a search.
        ListEmployees = nomEmpleadoViewModels;
        Employees = ListEmployees;
    }

    [RelayCommand]
    public async Task LoadData()
    {
        ShowProgressBar = true;
        using var dbContext = new JaltanixContext();

        await GetData();
        // For example, 250 records at 100 per page gives ceil(2.5) = 3.
        NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        ShowProgressBar = false;
    }

    /// <summary>
    /// Recomputed on every read from the last TotalRecords, unlike NumberPage, which is set only
    /// after a load.
    /// </summary>
    public int NumberOfPages
    {
        get
        {
            return (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
        }
    }

    [RelayCommand]
    private async Task FirstPage()
    {
        CurrentPage = 1;
        await LoadData();
    }

    [RelayCommand]
    private async Task PreviousPage()
    {
        // Does nothing on page 1.
        if (CurrentPage > 1)
        {
            CurrentPage--;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task NextPage()
    {
        // Uses the count from the last load; on the last page nothing reloads.
        if (CurrentPage < NumberOfPages)
        {
            CurrentPage++;
            await LoadData();
        }
    }

    [RelayCommand]
    private async Task LastPage()
    {
        // When there are no records, NumberOfPages is 0, so CurrentPage stays at page 1.
        CurrentPage = Math.Max(1, NumberOfPages);
        await LoadData();
    }

    [RelayCommand]
    public async Task Delete()
    {
    }

    [RelayCommand]
    public async Task GetAuditoriaAsync()
    {
        using (var dbContexto = new JaltanixContext())
        {
            var repository = new GenericService<Auditorium>(dbContexto);
            // Matches audit rows by trimmed company, a table name containing NomEmpleado and a key
            // text of the exact form CiaCodigo=..., EmpCod=... built from the selected employee,
            // so an employee must be selected.
            var filter =
                (Expression<Func<Auditorium, bool>>)(x =>
                    x.Compania.Trim() == SharedData.CiaCodigo.Trim() &&
                    x.Tabla.Contains($"{nameof(NomEmpleado)}") &&
                    x.LlavePrimaria.Trim().Equals(
                        $"CiaCodigo={SelectedNomEmpleado.CiaCodigo}, EmpCod={SelectedNomEmpleado.EmpCod}")
                );
            var listAuditorium = await repository.GetListAsync(filter, null, x => x.Usuario);
            AuditoriumList = AuditFormatting.BuildAuditoriumViewModels(listAuditorium);
            // Runs only after AuditoriumList is set, so Audit handlers can read the finished list.
            OpenLog();
        }
    }

    protected void OpenLog()
    {
        // With no subscribers, the null-conditional call does nothing; the other two raisers below
        // behave the same way.
        Audit?.Invoke(this, EventArgs.Empty);
    }

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }

    protected void OpenButtonNotification()
    {
        ButtonNotification?.Invoke(this, EventArgs.Empty);
    }
}
