/*
 * Backs the employee form: LoadEmployee (or New, for a fresh record) sets NomEmpleadoView.
 * LoadDataForm then fills the lookup lists and the country, province, city and sector selection
 * from it, and CargaListAcionesEmpleado fills the history lists and the civil-status, sex and
 * pay-type values. Save copies those selections and the looked-up names back onto NomEmpleadoView
 * and fills many columns with fixed defaults. It then validates and inserts or updates the
 * employee by trimmed code and company, and runs SaveFamily for the relatives row. Results reach
 * the page through the Result property and the Notification and RefreshView events.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net.Http.Json;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using JaltaNix.UI.BusinessLogic.DataServices.Services;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class EmployeeFormPageViewModel : ObservableObject
{
    /// <summary>
    /// View model behind the employee form. It loads lookup lists and the employee's history into
    /// bindable properties, and in Save it copies the form selections back into NomEmpleadoView
    /// before writing. Each method opens its own JaltanixContext, so no entity is tracked across
    /// calls.
    /// </summary>
    [ObservableProperty]
    public NomEmpleadoViewModel nomEmpleadoView = null;

    /// <summary>
    /// The CommunityToolkit generator turns each [ObservableProperty] field into a property with a
    /// capitalised name (codigoEmp becomes CodigoEmp) that raises PropertyChanged. The methods
    /// below go through those properties, never the fields, so the form sees every change.
    /// </summary>
    [ObservableProperty]
    string codigoEmp;

    /// <summary>
    /// Save stores true as identification type 1 and false as 2. The default of true means type 1
    /// unless the form changes it.
    /// </summary>
    [ObservableProperty]
    bool tipoIdentificacion = true;

    [ObservableProperty]
    public List<TipoIdentificacionViewModel> tipoIdentificacionView;

    [ObservableProperty]
    public List<NomNacionalidadeViewModel> nomNacionalidadeView;

    [ObservableProperty]
    public List<NomTipoSangreViewModel> nomTipoSangreView;

    [ObservableProperty]
    public List<NomNivelesAcademicoViewModel> nomNivesAcademicoView;

    [ObservableProperty]
    public List<CntrecenViewModel> cntrecenView;

    [ObservableProperty]
    public List<NomAdmFondospViewModel> nomAdmFondospView;

    [ObservableProperty]
    public List<NomCargoViewModel> nomCargoView;

    [ObservableProperty]
    public List<NomDepartamentoViewModel> nomDepartamentoView;

    [ObservableProperty]
    public List<NomAdmRiesgoViewModel> nomAdmRiesgoView;

    [ObservableProperty]
    public List<TiposNominaViewModel> tiposNominaView;

    [ObservableProperty]
    public List<CxcBancoViewModel> cxcBancoView;

    /// <summary>
    /// Starts as an empty object rather than null, so SaveFamily can read its name fields even when
    /// ListNomFamiliares finds no relatives row and leaves it untouched.
    /// </summary>
    [ObservableProperty]
    public NomFamiliareViewModel nomFamiliareView = new NomFamiliareViewModel();

    [ObservableProperty]
    public List<CapacitacioneViewModel> listCapacitaciones;

    /// <summary>
    /// Typed as object because the join queries below project anonymous types, which cannot be
    /// named here.
    /// </summary>
    [ObservableProperty]
    public List<object> listVacaciones;

    [ObservableProperty]
    public List<NomEmpSueldoViewModel> listNomEmpSueldo;

    [ObservableProperty]
    public List<object> listLicenciasMedica;

    [ObservableProperty]
    public List<object> listPermisos;

    [ObservableProperty]
    public List<object> listAmonestacion;

    [ObservableProperty]
    public List<object> listAusencia;

    [ObservableProperty]
    public List<object> listSancion;

    [ObservableProperty]
    public List<sisPaiseViewModel> sisPaiseView;

    /// <summary>
    /// The four Selected* properties form a cascade: the province is looked up inside the selected
    /// country, the city inside the province, and the sector inside the city.
    /// </summary>
    [ObservableProperty]
    public sisPaiseViewModel selectedPais;

    [ObservableProperty]
    public SisProvinciumViewModel selectedProvincium;

    [ObservableProperty]
    public SisCiudadeViewModel selectedCiudad;

    [ObservableProperty]
    public SisSectorViewModel selectedSector;

    /// <summary>
    /// Keeps only entries with ID above zero, so entries with ID zero or less never appear as a
    /// payment type.
    /// </summary>
    [ObservableProperty]
    public List<ListModuleMenu> listTipoPago = ListModuleMenu.ListaTipoPago.Where(x => x.ID > 0).ToList();

    [ObservableProperty]
    public string tipoPago;

    [ObservableProperty]
    public List<string> estadosCiviles = ListModuleMenu.GetMarriedStatus();

    [ObservableProperty]
    public string estadoCivilEmp;

    [ObservableProperty]
    public List<string> listSexo = ListModuleMenu.GetSex();

    [ObservableProperty]
    public string sexoEmp;

    [ObservableProperty]
    public byte[] empImagen;

    [ObservableProperty]
    public bool enabled;

    [ObservableProperty]
    public Result result;

    /// <summary>
    /// Raised through OpenNotification whenever Save or SaveFamily has put a message in Result.
    /// </summary>
    public event EventHandler<EventArgs> Notification;
    /// <summary>
    /// Raised through RefresViewPage after a successful employee insert or update, before the
    /// relatives are saved.
    /// </summary>
    public event EventHandler<EventArgs> RefreshView;

    [ObservableProperty]
    public bool isDelete;

    [ObservableProperty]
    public bool checkRemoto;

    #region Metodos que ocupan la clase ViewModel

    /// <summary>
    /// Returns -1 as a "nothing selected" value. These getters are plain properties, so changing
    /// SelectedPais does not raise PropertyChanged for SelectedPaisId.
    /// </summary>
    public int SelectedPaisId
    {
        get { return (SelectedPais == null) ? -1 : SelectedPais.IdPais; }
    }

    public int SelectedProvinciaId
    {
        get { return (SelectedProvincium == null) ? -1 : SelectedProvincium.IdProvincia; }
    }

    public int SelectedCuidadId
    {
        get { return (SelectedCiudad == null) ? -1 : SelectedCiudad.IdCiudad; }
    }

    /// <summary>
    /// Finds the employee by exact company and code, using CodigoEmp untrimmed. When no row
    /// matches, NomEmpleadoView keeps whatever it held before, possibly null.
    /// </summary>
    public async Task LoadEmployee()
    {
        using JaltanixContext dbContext = new();
        // Each mapping method builds a fresh Mapper from AutoMapperConfig.CreateMap(), so the
        // mapping configuration is created again on every call.
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var query = await dbContext.NomEmpleados
                    .Where(emp => emp.CiaCodigo == SharedData.CiaCodigo &&
                            emp.EmpCod == CodigoEmp).FirstOrDefaultAsync();

        if (query != null)
        {
            NomEmpleadoView = mapper.Map<NomEmpleado, NomEmpleadoViewModel>(query);
        }
    }

    /// <summary>
    /// Copies the stored civil status, trimmed, into the bound combo value. A null view or null
    /// status leaves EstadoCivilEmp unchanged.
    /// </summary>
    public void EstadoCv()
    {
        if (NomEmpleadoView != null && NomEmpleadoView.EmpEstcivil != null)
        {
            EstadoCivilEmp = NomEmpleadoView.EmpEstcivil.Trim();
        }
    }

    /// <summary>
    /// Turns the stored one-character sex into the text shown in the list. "M" gives "Masculino"
    /// and anything else gives "Femenino". Save reverses this by taking the first character, so
    /// "Femenino" becomes 'F'. It reads NomEmpleadoView without a null check, so an employee must
    /// be loaded first.
    /// </summary>
    public void SexoEmpleado() => SexoEmp = NomEmpleadoView.EmpSex.ToString() == "M" ? "Masculino" : "Femenino";

    /// <summary>
    /// Same pattern as EstadoCv: the trimmed stored pay type becomes the selected value, and nulls
    /// leave it as it was.
    /// </summary>
    public void TipoPagoData()
    {
        if (NomEmpleadoView != null && NomEmpleadoView.EmpTipopag != null)
        {
            TipoPago = NomEmpleadoView.EmpTipopag.Trim();
        }
    }

    public async Task ListNacionalidad()
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        using JaltanixContext dbContext = new();
        // Rows with NacionalidadId of zero or less are left out of the list. The same Id > 0
        // filter is used for academic levels, countries and payroll types.
        var data = await dbContext.NomNacionalidades
                    .Where(x => x.NacionalidadId > 0).ToListAsync();
        NomNacionalidadeView = mapper.Map<List<NomNacionalidade>, List<NomNacionalidadeViewModel>>(data);
    }

    public async Task ListTipoSangre()
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        using JaltanixContext dbContext = new();
        var data = await dbContext.NomTipoSangres.ToListAsync();
        NomTipoSangreView = mapper.Map<List<NomTipoSangre>, List<NomTipoSangreViewModel>>(data);
    }
    public async Task ListNomNivelAcademico()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var data = await dbContext.NomNivelesAcademicos.Where(x => x.NivelId > 0).ToListAsync();
        NomNivesAcademicoView = mapper.Map<List<NomNivelesAcademico>, List<NomNivelesAcademicoViewModel>>(data);
    }

    public async Task ListSisPais()
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        using JaltanixContext dbContext = new();

        // Loads the whole geography tree eagerly: countries with their provinces, cities and
        // sectors. The cascading pickers can then narrow down in memory without further queries.
        var data = await dbContext.SisPaises.Where(x => x.IdPais > 0)
            .Include(x => x.SisProvincia)
            .ThenInclude(x => x.SisCiudades)
            .ThenInclude(x => x.SisSectors).ToListAsync();

        SisPaiseView = mapper.Map<List<SisPaise>, List<sisPaiseViewModel>>(data);

        // Reads NomEmpleadoView without a null check, so an employee or a new model must already
        // be set. With IdPais of zero or less, as on a new record, the four selections are left as
        // they were.
        if (NomEmpleadoView.IdPais > 0)
        {
            // Each level is searched only inside the one above it, through null-conditional
            // access. A country id with no match therefore leaves province, city and sector null
            // as well.
            SelectedPais = SisPaiseView.Where(x => x.IdPais == NomEmpleadoView.IdPais).FirstOrDefault();
            SelectedProvincium = SelectedPais?.SisProvincia?.Where(x => x.IdProvincia == NomEmpleadoView.IdProvincia).FirstOrDefault();
            SelectedCiudad = SelectedProvincium?.SisCiudades?.Where(x => x.IdCiudad == NomEmpleadoView.IdCiudad).FirstOrDefault(); ;
            SelectedSector = SelectedCiudad?.SisSectors?.Where(x => x.IdSector == NomEmpleadoView.IdSector).FirstOrDefault(); ;
        }
    }

    public async Task ListCntrecen()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Only cost centers of the current company that have a Numecen value are offered.
        var data = await dbContext.Cntrecens.Where(cntrecenData => cntrecenData.CiaCodigo == SharedData.CiaCodigo && cntrecenData.Numecen != null).ToListAsync();
        CntrecenView = mapper.Map<List<Cntrecen>, List<CntrecenViewModel>>(data);
    }

    public async Task ListnomAdmFondosp()
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        using JaltanixContext dbContext = new();
        var data = await dbContext.NomAdmFondosps.ToListAsync();
        NomAdmFondospView = mapper.Map<List<NomAdmFondosp>, List<NomAdmFondospViewModel>>(data);
    }

    public async Task ListNomCargo()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Positions, departments, payroll types and banks are limited to the current company.
        // Blood types, pension funds and risk administrators are loaded for all companies.
        var data = await dbContext.NomCargos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        NomCargoView = mapper.Map<List<NomCargo>, List<NomCargoViewModel>>(data);
    }

    public async Task ListNomDepartamento()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var data = await dbContext.NomDepartamentos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        NomDepartamentoView = mapper.Map<List<NomDepartamento>, List<NomDepartamentoViewModel>>(data);
    }
    public async Task ListNomAdmRiesgo()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var data = await dbContext.NomAdmRiesgos.ToListAsync();
        NomAdmRiesgoView = mapper.Map<List<NomAdmRiesgo>, List<NomAdmRiesgoViewModel>>(data);
    }

    public async Task ListTiposNomina()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var data = await dbContext.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.Id > 0).ToListAsync();
        TiposNominaView = mapper.Map<List<TiposNomina>, List<TiposNominaViewModel>>(data);
    }

    public async Task ListCxcBanco()
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var data = await dbContext.CxcBancos.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToListAsync();
        CxcBancoView = mapper.Map<List<CxcBanco>, List<CxcBancoViewModel>>(data);
    }

    /// <summary>
    /// Synchronous: the query runs inside ToList while the context is still open. An employee
    /// without a code returns early and leaves the list from any earlier load in place.
    /// </summary>
    public void ListNomVacaciones()
    {
        using JaltanixContext dbContext = new();

        if (NomEmpleadoView.EmpCod == null) return;

        // Inner join, so a vacation whose trimmed department code matches no department row is
        // dropped. The filter is on employee code only.
        var result = from nomVacaciones in dbContext.NomVacaciones
                     join nomDepartamento in dbContext.NomDepartamentos on nomVacaciones.DepCodigo.Trim() equals nomDepartamento.DepCodigo.Trim()
                     where nomVacaciones.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomVacaciones,
                         nomDepartamento,
                     };
        // Each item is an anonymous object with two properties named after the range variables,
        // nomVacaciones and nomDepartamento.
        ListVacaciones = result.Cast<object>().ToList();
    }

    public async Task ListEmpAjusteSueldo()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        // Salary adjustments are filtered by company and exact employee code, then mapped to
        // NomEmpSueldoViewModel rather than kept as anonymous objects.
        var data = await dbContext.NomEmpsueldos
                    .Where(sueldoEmp => sueldoEmp.CiaCodigo == SharedData.CiaCodigo &&
                                sueldoEmp.EmpCod == NomEmpleadoView.EmpCod)
                    .ToListAsync();
        ListNomEmpSueldo = mapper.Map<List<NomEmpsueldo>, List<NomEmpSueldoViewModel>>(data);
    }

    public void ListNomLicenciaMedica()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        // Inner join on the licence type id, so licences whose type is missing are not listed.
        // Items expose nomLicencia and tipoLicencia.
        var result = from nomLicencia in dbContext.NomLicenciasMedicas
                     join tipoLicencia in dbContext.NomTiposLicenciasMedicas on nomLicencia.IdTipoLicencia equals tipoLicencia.IdTipoLicencia
                     where nomLicencia.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomLicencia,
                         tipoLicencia,
                     };

        ListLicenciasMedica = result.Cast<object>().ToList();
    }

    public void ListNomPermisos()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        // Same shape as the licence query. Items expose nomPermisos and tipoPermisos, and permits
        // without a matching type row are dropped.
        var result = from nomPermisos in dbContext.NomEmppermisos
                     join tipoPermisos in dbContext.NomTippermisos on nomPermisos.IdTipopermiso equals tipoPermisos.IdTipopermiso
                     where nomPermisos.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomPermisos,
                         tipoPermisos
                     };

        ListPermisos = result.Cast<object>().ToList();
    }

    public void ListEmpAmonestacion()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;
        // Items expose nomAmonestacion and tipoAmonestacion. Warnings whose type id has no row are
        // not returned.
        var result = from nomAmonestacion in dbContext.NomEmpAmonestaciones
                     join tipoAmonestacion in dbContext.NomTipoAmonestacions on nomAmonestacion.IdTipoAmonestacion equals tipoAmonestacion.IdTipoAmonestacion
                     where nomAmonestacion.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomAmonestacion,
                         tipoAmonestacion
                     };

        ListAmonestacion = result.Cast<object>().ToList();
    }

    public void ListEmpAusencia()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        // Items expose nomAusencia and tipoAusencia, through an inner join on the absence type id.
        var result = from nomAusencia in dbContext.NomEmpAusencias
                     join tipoAusencia in dbContext.NomTipoAusencias on nomAusencia.IdTipoAusencia equals tipoAusencia.IdTipoAusencia
                     where nomAusencia.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomAusencia,
                         tipoAusencia
                     };

        ListAusencia = result.Cast<object>().ToList();
    }

    public void ListEmpSancion()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        // Items expose nomSancion and tipoSancion, through an inner join on the sanction type id.
        var result = from nomSancion in dbContext.NomEmpSanciones
                     join tipoSancion in dbContext.NomTipoSanciones on nomSancion.IdTipoSancion equals tipoSancion.IdTipoSancion
                     where nomSancion.EmpCod == NomEmpleadoView.EmpCod
                     select new
                     {
                         nomSancion,
                         tipoSancion
                     };

        ListSancion = result.Cast<object>().ToList();
    }

    /// <summary>
    /// Fills every history list and the three combo values from the loaded employee. The
    /// synchronous loaders run first and the salary history is awaited last. NomEmpleadoView must
    /// be set, since SexoEmpleado and the list loaders read it.
    /// </summary>
    public async Task CargaListAcionesEmpleado()
    {
        ListEmpAmonestacion();
        ListNomPermisos();
        ListNomLicenciaMedica();
        ListCapacitacion();
        ListEmpAusencia();
        ListEmpSancion();
        EstadoCv();
        SexoEmpleado();
        TipoPagoData();
        ListNomVacaciones();
        await ListEmpAjusteSueldo();
    }

    /// <summary>
    /// Loads the lookup lists one after another. NomEmpleadoView must be set before this runs,
    /// because ListSisPais reads its country ids and ListNomFamiliares reads its code. Save later
    /// looks names up in these lists.
    /// </summary>
    public async Task LoadDataForm()
    {
        await ListNacionalidad();
        await ListTipoSangre();
        await ListSisPais();
        await ListNomNivelAcademico();
        await ListCntrecen();
        await ListnomAdmFondosp();
        await ListNomCargo();
        await ListNomDepartamento();
        await ListNomAdmRiesgo();
        await ListCxcBanco();
        await ListNomFamiliares();
        await ListTiposNomina();
    }

    /// <summary>
    /// Takes the first relatives row for the employee and company. With no row, NomFamiliareView is
    /// not replaced, so it keeps its current content and SaveFamily will treat it as new when its
    /// EmpCod is blank.
    /// </summary>
    public async Task ListNomFamiliares()
    {
        using JaltanixContext dbContext = new();

        if (NomEmpleadoView.EmpCod == null) return;

        var data = await dbContext.NomFamiliares
            .Where(familiares => familiares.EmpCod == NomEmpleadoView.EmpCod && familiares.CiaCodigo == SharedData.CiaCodigo)
            .FirstOrDefaultAsync();

        if (data == null) return;

        var mapper = new Mapper(AutoMapperConfig.CreateMap());

        NomFamiliareView = mapper.Map<NomFamiliare, NomFamiliareViewModel>(data);
    }

    /// <summary>
    /// Compares trimmed employee and company codes, so values padded with spaces still match.
    /// </summary>
    public void ListCapacitacion()
    {
        using JaltanixContext dbContext = new();
        if (NomEmpleadoView.EmpCod == null) return;

        // capacitacionData stays a query, not a list, so the Contains below is sent to the
        // database as part of the second query. Distinct keeps a course taken twice from being
        // listed twice.
        var capacitacionData = dbContext.CapacitacionesEmpleados
            .Where(ce => ce.EmpCod.Trim() == NomEmpleadoView.EmpCod.Trim() && ce.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
            .Select(ce => ce.IdCapacitaciones)
            .Distinct();

        List<CapacitacioneViewModel> CapacitacionView = new();

        var query = dbContext.Capacitaciones
            .Where(c => capacitacionData.Contains(c.Id)).ToList();

        foreach (var dataitem in query)
        {
            dataitem.CapacitacionesEmpleados = null;
            dataitem.CiaCodigoNavigation = null;
            // Copies the scalar columns by hand into the view model instead of going through the
            // Mapper.
            CapacitacioneViewModel cp = new()
            {
                Id = dataitem.Id,
                IdCentro = dataitem.IdCentro,
                CiaCodigo = dataitem.CiaCodigo,
                Curso = dataitem.Curso,
                FechaInicio = dataitem.FechaInicio,
                FechaFinal = dataitem.FechaFinal,
                Nota = dataitem.Nota,
                Fecha = dataitem.Fecha,
                Horas = dataitem.Horas,
                Intructores = dataitem.Intructores,
            };

            CapacitacionView.Add(cp);
        }

        ListCapacitaciones = CapacitacionView;
    }

    /// <summary>
    /// Looks the employee up by trimmed company and code. Unlike LoadEmployee, it assigns the
    /// mapped result even when no row was found.
    /// </summary>
    public async Task ReloadLinkData(string code)
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var query = await dbContext.NomEmpleados
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo.Trim() && x.EmpCod.Trim() == code.Trim())
                .FirstOrDefaultAsync();

        NomEmpleadoView = mapper.Map<NomEmpleado, NomEmpleadoViewModel>(query);
    }

    /// <summary>
    /// Replaces the form with a new model and gives it the next free six-digit code for the
    /// company.
    /// </summary>
    public async void New()
    {
        NomEmpleadoView = new NomEmpleadoViewModel();
        if (NomEmpleadoView != null && NomEmpleadoView.EmpCod == null)
        {
            using JaltanixContext dbContext = new();
            // Codes are compared as numbers, so "99" sorts below "000100"; codes that are not numbers (e.g. "AUS1") take no part in the numbering.
            var query = (await dbContext.NomEmpleados
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo).Select(x => x.EmpCod).ToListAsync())
                .Where(x => int.TryParse(x, out _)).OrderByDescending(x => int.Parse(x)).ToList();

            if (query.Count > 0)
            {
                // Example: numeric codes "000099" and "42" sort as 99 and 42. "000099" comes
                // first, becomes 100 and is stored as "000100". ToString("D6") pads to six digits
                // but does not cut longer values, so 1000000 stays "1000000".
                var nextEmpCod = query[0];
                var nextIntCode = int.Parse(nextEmpCod) + 1;
                NomEmpleadoView.EmpCod = nextEmpCod = nextIntCode.ToString("D6");
            }
            else
            {
                // The first employee of a company, or one whose existing codes are all
                // non-numeric, gets "000001".
                NomEmpleadoView.EmpCod = "000001";
            }
        }else
        {
            NomEmpleadoView = new NomEmpleadoViewModel();
        }
    }

    [RelayCommand]
    public async Task CancelProcess(string code = null)
    {
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        if(CodigoEmp == null)
        {
            NomEmpleadoView = new NomEmpleadoViewModel();
        }else 
        {
            var data = await dbContext.NomEmpleados
               .Where(x => x.CiaCodigo == SharedData.CiaCodigo.Trim() && x.EmpCod.Trim() == CodigoEmp.Trim())
               .FirstOrDefaultAsync();


            NomEmpleadoView = mapper.Map<NomEmpleado, NomEmpleadoViewModel>(data);

            // Repeats the lookup just done and assigns NomEmpleadoView again, with trimmed company
            // and code.
            await ReloadLinkData(CodigoEmp);
            await CargaListAcionesEmpleado();
        }

    }

    [RelayCommand]
    public async Task Save()
    {
        // A fresh Result per save, so Success starts false and a message from an earlier save is
        // not carried over.
        Result = new Result();

        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var repository = new GenericService<NomEmpleado>(dbContext);

        try
        {
            NomEmpleadoView.CiaCodigo = SharedData.CiaCodigo.Trim();
            // DateOnly.MinValue is the value of a start date the form never set, and it is
            // replaced with today's date.
            if (NomEmpleadoView.EmpFechai == DateOnly.MinValue) NomEmpleadoView.EmpFechai = DateOnly.FromDateTime(DateTime.Now);

            // The full name is rebuilt only when both parts exist. For example " X " and "Y " give
            // "X Y". If either part is null, the stored full name is kept.
            if (NomEmpleadoView.EmpNombres != null && NomEmpleadoView.EmpApellidos != null)
                NomEmpleadoView.EmpNom = NomEmpleadoView.EmpNombres.Trim() + " " + NomEmpleadoView.EmpApellidos.Trim();

            // With no city selected, the employee is stored without a city (null, as the foreign
            // key to sis_ciudades allows). Province, sector and country instead keep their
            // previous ids when nothing is selected.
            if (SelectedCiudad != null)
            {
                NomEmpleadoView.EmpCiu = SelectedCiudad.CiuNombre.Trim();
                NomEmpleadoView.IdCiudad = SelectedCiudad.IdCiudad;
            }
            else
            {
                NomEmpleadoView.IdCiudad = null;
            }

            if (NomEmpleadoView.NacionalidadId != null)
            {
                // The name columns are filled from the lists loaded by LoadDataForm. An id with no
                // match gives an empty string. If a list is still null, FirstOrDefault throws and
                // the catch below shows the exception message.
                NomEmpleadoView.EmpNacio = NomNacionalidadeView.FirstOrDefault(x => x.NacionalidadId == NomEmpleadoView.NacionalidadId)?.NacNombre?.Trim() ?? string.Empty;
            }

            if (NomEmpleadoView.CargoId != null)
            {
                NomEmpleadoView.EmpCargo = NomCargoView.FirstOrDefault(x => x.CargoId == NomEmpleadoView.CargoId)?.CargoNombre?.Trim() ?? string.Empty;
            }

            if (NomEmpleadoView.NivelId != null)
            {
                NomEmpleadoView.EmpNiv = NomNivesAcademicoView.FirstOrDefault(x => x.NivelId == NomEmpleadoView.NivelId)?.NivelNombre?.Trim() ?? string.Empty;
            }

            // Stores only the first character of the chosen text, so "Masculino" is saved as 'M'
            // and "Femenino" as 'F'.
            if (SexoEmp != null)
                NomEmpleadoView.EmpSex = SexoEmp.FirstOrDefault();

            // The payroll type is matched by id in the loaded list. Both assignments of EmpTiponom
            // below depend on this lookup.
            var tipoNominaEncontrado = TiposNominaView.FirstOrDefault(x => x.Id == NomEmpleadoView.TipoNominaId);

            if (tipoNominaEncontrado != null)
                NomEmpleadoView.EmpTiponom = tipoNominaEncontrado.TipoDescripcion?.Trim();

            if (SelectedProvincium != null)
            {
                NomEmpleadoView.EmpProvincia = SelectedProvincium.ProvNombre.Trim();
                NomEmpleadoView.IdProvincia = SelectedProvincium.IdProvincia;
            }

            if (SelectedSector != null)
            {
                NomEmpleadoView.EmpSector = SelectedSector.SecNombre.Trim();
                NomEmpleadoView.IdSector = SelectedSector.IdSector;
            }

            if (SelectedPais != null)
            {
                NomEmpleadoView.EmpPais = SelectedPais.PaisNombre.Trim();
                NomEmpleadoView.IdPais = SelectedPais.IdPais;
            }

            // The chosen civil status and pay type are written as they are, including null when
            // nothing is selected.
            NomEmpleadoView.EmpEstcivil = EstadoCivilEmp;
            NomEmpleadoView.IdTipoIdentificacion = TipoIdentificacion ? 1 : 2;
            NomEmpleadoView.EmpTipopag = TipoPago;
            // From here on, a long run of columns is set to fixed blanks, zeros or nulls on every
            // save. Whatever the form or the loaded record held in them is replaced, including on
            // updates.
            NomEmpleadoView.EmpVehiculo = default(decimal);
            // Assigns the payroll type text again. When TipoNominaId matches no loaded type, the
            // column becomes an empty string rather than keeping the old value.
            NomEmpleadoView.EmpTiponom = tipoNominaEncontrado?.TipoDescripcion?.Trim() ?? string.Empty;
            NomEmpleadoView.EmpFoto = "";
            NomEmpleadoView.EmpEstr = "";
            NomEmpleadoView.EmpHoras = "";
            NomEmpleadoView.EmpNumeropasaporte = (NomEmpleadoView.EmpNumeropasaporte == null) ? "" : NomEmpleadoView.EmpNumeropasaporte;

            // Example: a passport number of spaces only passes this check and then gives 0 after
            // trimming. An empty string skips the assignment, so EmpPasaporte keeps its earlier
            // value.
            if (!String.IsNullOrEmpty(NomEmpleadoView.EmpNumeropasaporte))
                NomEmpleadoView.EmpPasaporte = (short)(NomEmpleadoView.EmpNumeropasaporte.Trim().Length > 0 ? 1 : 0);

            NomEmpleadoView.EmpFlota = (NomEmpleadoView.EmpFlota == null) ? "" : NomEmpleadoView.EmpFlota;
            NomEmpleadoView.ProCod = "";
            NomEmpleadoView.EmpAct = (char)65;

            NomEmpleadoView.CodHorario = "";
            // A blank social security value is stored as "*". The AFP column below gets the same
            // treatment.
            if (string.IsNullOrWhiteSpace(NomEmpleadoView.EmpSsn)) NomEmpleadoView.EmpSsn = "*";
            NomEmpleadoView.EmpHorae = "";
            NomEmpleadoView.EmpHora = "";
            NomEmpleadoView.EmpHorae2 = "";
            NomEmpleadoView.EmpHoras2 = "";
            NomEmpleadoView.EmpDial = "";
            NomEmpleadoView.EmpHe = default(decimal);
            NomEmpleadoView.EmpPagos = default(decimal);
            NomEmpleadoView.EmpCarnet = 0;
            NomEmpleadoView.EmpSupervisor = 0;
            NomEmpleadoView.AseguradoraId = 0;
            NomEmpleadoView.EmpLlave = 0;
            NomEmpleadoView.EmpNss = "";
            NomEmpleadoView.EmpSmed = default(decimal);
            NomEmpleadoView.EmpDesp = default(decimal);
            NomEmpleadoView.EmpBalp = default(decimal);
            NomEmpleadoView.EmpDesf = default(decimal);
            NomEmpleadoView.EmpBalf = default(decimal);
            NomEmpleadoView.EmpDesco = default(decimal);
            NomEmpleadoView.EmpPagh = default(decimal);
            NomEmpleadoView.EmpPage = default(decimal);
            NomEmpleadoView.EmpTrabvac = (char)34;
            NomEmpleadoView.EmpFeciniv = null;
            NomEmpleadoView.EmpRegreso = null;
            NomEmpleadoView.EmpIncentivo = default(decimal);
            NomEmpleadoView.EmpAcumulado = default(decimal);
            NomEmpleadoView.EmpDespcoop = default(decimal);
            NomEmpleadoView.EmpBalpcoop = default(decimal);
            NomEmpleadoView.EmpAhorros = default(decimal);
            NomEmpleadoView.EmpBalahorros = default(decimal);
            NomEmpleadoView.EmpIncentivof = default(decimal);
            NomEmpleadoView.EmpNota = "";
            NomEmpleadoView.EmpleadoNotas = (NomEmpleadoView.EmpleadoNotas == null) ? "" : NomEmpleadoView.EmpleadoNotas;
            NomEmpleadoView.EmpIncentivov = default(decimal);
            NomEmpleadoView.EmpFecvac = null;
            NomEmpleadoView.EmpThn = default(decimal);
            NomEmpleadoView.EmpThe = default(decimal);
            NomEmpleadoView.EmpCtasmed = "";
            NomEmpleadoView.EmpCtaprest = "";
            NomEmpleadoView.EmpComision = default(decimal);
            NomEmpleadoView.EmpDessuper = default(decimal);
            NomEmpleadoView.EmpCoopotro = default(decimal);
            NomEmpleadoView.EmpBalacumulado = default(decimal);
            NomEmpleadoView.CenCodigo = "";
            NomEmpleadoView.EmpDieta = default(decimal);
            NomEmpleadoView.EmpSalarioTrece = default(decimal);
            NomEmpleadoView.RepCodigo = "";

            if (string.IsNullOrWhiteSpace(NomEmpleadoView.EmpAfp)) NomEmpleadoView.EmpAfp = "*";

            // Collects the view model's own validation results. The salary rule is then added to
            // the same list.
            List<ValidationResult> validationResults = NomEmpleadoView.Validate(new ValidationContext(NomEmpleadoView)).ToList();

            // Validar Sueldo
            if (NomEmpleadoView.TiposNomina?.NominaComision < 1 && NomEmpleadoView.EmpSue <= 0)
            {
                // Reached only when TiposNomina is not null, because a lifted comparison with a
                // null value is false. For example, NominaComision 0 with a salary of 0 adds this
                // error.
                validationResults.Add(new ValidationResult("El Sueldo del nomEmpleado debe ser mayor a cero"));
            }

            if (validationResults.Count > 0)
            {
                // Only the first error is shown, and nothing is written to the database.
                Result.Message = validationResults[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // The existence check matches on the trimmed code and the company.
            Expression<Func<NomEmpleado, bool>> filter = x => x.EmpCod.Trim() == NomEmpleadoView.EmpCod.Trim() &&
                                x.CiaCodigo == NomEmpleadoView.CiaCodigo.Trim();

            // A null result means no employee with this trimmed code exists in the company, so the
            // record is inserted. Otherwise the existing row is updated.
            var validate = await repository.GetFirstOrDefaultAsync(filter);

            if (validate == null)
            {
                var newEntity = mapper.Map<NomEmpleadoViewModel, NomEmpleado>(NomEmpleadoView);

                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    // Reads the stored row back through the same filter, so Result.Data holds what
                    // the database now has.
                    Result.Data = await repository.GetFirstOrDefaultAsync(filter);
                    // The saved code is copied back before SaveFamily, which uses
                    // NomEmpleadoView.EmpCod for the relatives row.
                    NomEmpleadoView.EmpCod = newEntity.EmpCod;
                    RefresViewPage();
                    // SaveFamily replaces Result with its own instance. The notification raised at
                    // the end of Save therefore reports the relatives step, not the employee
                    // message set just above.
                    await SaveFamily();
                }
                else Result.Message = "Error inesperado al insertar el registro";
            }
            else
            {
                // The existing row was found by trimmed code and company, but WasRemoved looks
                // again for an exact code match among all employee rows. When none is found, the
                // form is reset and made editable instead of updated.
                if (WasRemoved())
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";
                    IsDelete = false;
                    Enabled = true;
                    NomEmpleadoView = new NomEmpleadoViewModel();
                    OpenNotification();
                    return;
                }

                // The update targets the row the existence check found, by code and company.
                if (await repository.UpdateAsync(mapper.Map<NomEmpleadoViewModel, NomEmpleado>(NomEmpleadoView), validate))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetFirstOrDefaultAsync(filter);
                    RefresViewPage();
                    await SaveFamily();

                }
                else Result.Message = "Error inesperado al actualizar el registro";
            }
        }
        catch (Exception ex)
        {
            // Any exception, from mapping, the lookups or either repository call, ends up as the
            // message of the current Result.
            Result.Message = ex.Message;
        }

        // Also reached after the early return paths of SaveFamily. On the all-blank relatives
        // path, Notification therefore fires twice: once inside SaveFamily and once here.
        OpenNotification();
    }
    /// <summary>
    /// Saves the single relatives row for the employee. It runs only after the employee itself has
    /// been inserted or updated, and is reached from no other method.
    /// </summary>
    private async Task SaveFamily()
    {
        Result = new Result();
        using JaltanixContext dbContext = new();
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        var repository = new GenericService<NomFamiliare>(dbContext);

        // The row is written only when at least one of the nine name fields has text. When all are
        // blank, the else branch reports success without touching the database.
        if (!(string.IsNullOrWhiteSpace(NomFamiliareView.NomPadre) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.NomMadre) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.NomPareja) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.NomAbuelo) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.NomAbuela) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.Hijo1) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.Hijo2) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.Hijo3) &&
               string.IsNullOrWhiteSpace(NomFamiliareView.Hijo4)))
        {

            NomFamiliareView.CiaCodigo = SharedData.CiaCodigo;

            //intentamos guardar
            if (NomFamiliareView.EmpCod == null || string.IsNullOrWhiteSpace(NomFamiliareView.EmpCod))
            {

                //type string
                NomFamiliareView.EmpCod = NomEmpleadoView.EmpCod;

                var newEntity = mapper.Map<NomFamiliareViewModel, NomFamiliare>(NomFamiliareView);

                Expression<Func<NomFamiliare, bool>> filter = x => x.EmpCod == newEntity.EmpCod && x.CiaCodigo == SharedData.CiaCodigo;

                // This check uses the exact, untrimmed code. If a row already exists, the method
                // returns with the fresh Result set above, so Success stays false and no message
                // is set here.
                var validate = await repository.GetFirstOrDefaultAsync(filter);

                if (validate != null) {
                    return;
                }

                if (validate == null)
                {

                    if (await repository.AddAsync(newEntity))
                    {
                        Result.Success = true;
                        Result.Message = "Familiares Agregados exitosamente añadido con éxito";
                        // The row is read back with trimmed code and company, while the existence
                        // check above compared them untrimmed.
                        Result.Data = await repository.GetFirstOrDefaultAsync(x => x.EmpCod.Trim() == newEntity.EmpCod.Trim() &&
                                                                            x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim());

                        NomFamiliareView.EmpCod = newEntity.EmpCod;
                    }
                    else Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            {
                //type string
                NomFamiliareView.EmpCod = NomEmpleadoView.EmpCod;
                // The update targets the row found by trimmed employee code and company, and the
                // mapped view replaces it.
                if (await repository.UpdateAsync(mapper.Map<NomFamiliareViewModel, NomFamiliare>(NomFamiliareView),
                                                    await repository.GetFirstOrDefaultAsync(x => x.EmpCod.Trim() == NomFamiliareView.EmpCod.Trim() &&
                                                                                         x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    Result.Data = await repository.GetFirstOrDefaultAsync(x => x.EmpCod.Trim() == NomFamiliareView.EmpCod.Trim() &&
                                                                        x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim());
                }
                else Result.Message = "Error inesperado al actualizar el registro";
            }
        }
        else
        {
            // With no names entered, nothing is stored and success is reported straight away.
            Result.Success = true;
            Result.Message = "Familiares actualizados con éxito";
            OpenNotification();
        }
    }

    [RelayCommand]
    public async Task Delete()
    {
    }

    /// <summary>
    /// Loads every employee row, from all companies, into memory. It returns true only when no row
    /// has exactly the current code. A null view or an empty code gives false.
    /// </summary>
    public bool WasRemoved()
    {
        using JaltanixContext dbContext = new();
        var currentEmpleado = this.NomEmpleadoView;

        return currentEmpleado != null && currentEmpleado.EmpCod != string.Empty &&
        !dbContext.NomEmpleados.ToList().Any(x => x.EmpCod == currentEmpleado.EmpCod);
    }

    /// <summary>
    /// The null-conditional call means nothing happens when no handler is attached. RefresViewPage
    /// below works the same way.
    /// </summary>
    protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);
    protected void RefresViewPage() => RefreshView?.Invoke(this, EventArgs.Empty);
    #endregion
}
