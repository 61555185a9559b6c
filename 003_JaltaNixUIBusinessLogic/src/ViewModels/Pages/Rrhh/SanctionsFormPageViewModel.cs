/*
 * Backs the employee-sanction form with two separate sets of state: the base form's Item (also
 * exposed as Sancion) and the generated SanctionsView property. The base path runs OpenAsync,
 * which loads the sanction types first, and CheckSaveAsync, which fills company, date and note
 * before handing the employee and date range to EmployeeRecords.CheckAsync. The command path is
 * Save, Delete and Reload, which work only on SanctionsView and open their own JaltanixContext for
 * each call. Save and Delete start a fresh Result and raise Notification so the page can show the
 * message, and they raise RefreshView only after a successful write. The lookup, type, employee
 * and report loaders fill the lists and tables the page binds to.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    /// <summary>
    /// Propósito y alcance del mecanismo de datos en SanctionsFormPageViewModel
    /// </summary>
    /// <remarks>
    /// Propósito:               
    ///     Este mecanismo simular la realizacion del CRUD para el modulo de Sanciones del empleado 
    /// Claridad y alcance:      
    ///     El propósito del código es realizar la accion del crud, según las reglas de negocio que correspondan. 
    /// Participantes:           
    ///     JaltaNix.Data.Data: Implementa la estructura de la base de datos y ayuda a la Conexion con la misma.
    ///     JaltaNix.UI.BusinessLogic.DataServices.Services: Implementa servicios para las acciones de la base de datos.
    /// Resultados esperados:    
    ///     El resultado esperado es crear el flujo interno para la funcionalidad del codigo, de manera que se garantice
    ///     la logica requerida para la funcionalidad del modulo.
    /// </remarks>
    public record SanctionLookup(int Id, string? Codigo, string? Nombre, string? TipoSancion, DateOnly Desde, DateOnly Hasta);

    public partial class SanctionsFormPageViewModel : FormPageViewModel<NomEmpSancione, NomEmpSancioneViewModel>
    {
        /// <summary>
        /// The page (StandardFormPage) saves through the base with the rules of Save: the company's
        /// code, today's date on a new sanction, an empty note rather than none, no employee attached.
        /// </summary>
        protected override Task<string?> CheckSaveAsync(NomEmpSancione entity)
        {
            // Every saved sanction carries the current company's code, which is the same code
            // GetLookupAsync filters on.
            entity.CiaCodigo = SharedData.CiaCodigo;
            // Only a new record gets today's date, so editing a sanction keeps its stored date.
            if (IsNew) entity.SanFecha = DateOnly.FromDateTime(DateTime.Now);
            // A null note becomes empty text, the same rule Save applies on both its insert and
            // update paths.
            entity.SanNota ??= string.Empty;
            (entity.NomEmpleado, entity.IdTipoSancionNavigation) = (null, null!);
            // The check is delegated with the employee code and the sanction's start and end
            // dates, and its string result goes back to the base class unchanged.
            return EmployeeRecords.CheckAsync(entity.EmpCod, entity.SanFechai, entity.SanFechaf);
        }

        /// <summary>
        /// Sancion has no storage of its own: reading or writing it reads or writes the base Item,
        /// so both names always refer to the same object.
        /// </summary>
        public NomEmpSancioneViewModel? Sancion { get => Item; set => Item = value; }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The base runs first so listeners on Item hear about the change before the extra
            // notification below.
            base.OnPropertyChanged(e);
            // Because Sancion only forwards to Item, a change to Item is repeated under Sancion's
            // name so bindings on Sancion refresh as well.
            if (e.PropertyName == nameof(Item)) OnPropertyChanged(nameof(Sancion));
        }

        /// <summary>
        /// The type choices are loaded before the record opens.
        /// </summary>
        public override async Task OpenAsync(bool isNew)
        {
            // The awaits run in sequence, so if loading the types throws, the base never opens the
            // record.
            await LoadTipoSancionList();
            await base.OpenAsync(isNew);
        }

        /// <summary>
        /// Fills the open record's employee from a code. The code and the mapped employee are set
        /// together so the form shows both.
        /// </summary>
        public async Task SetEmployeeAsync(string? code)
        {
            var employee = await EmployeeRecords.FindAsync(code);
            // An unknown code or a form with no record open leaves everything unchanged.
            if (employee == null || Item == null) return;
            Item.EmpCod = employee.EmpCod;
            Item.NomEmpleado = Mapper.Map<NomEmpleadoViewModel>(employee);
        }

        /// <summary>
        /// A null name or no open record leaves the notified field untouched; any other string,
        /// empty included, is stored.
        /// </summary>
        public void SetNotifier(string? name)
        {
            if (name != null && Item != null) Item.SanNotificada = name;
        }

        public async Task<List<SanctionLookup>> GetLookupAsync()
        {
            using JaltanixContext context = new();
            // The query is translated to SQL, so only the six projected columns are read. Rows are
            // limited to the current company and sorted by id from highest to lowest, which puts
            // the newest ids first.
            return await context.NomEmpSanciones.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(x => x.IdSancion)
                .Select(x => new SanctionLookup(x.IdSancion, x.EmpCod, x.NomEmpleado!.EmpNom, x.IdTipoSancionNavigation.TipoSanNombre, x.SanFechai, x.SanFechaf)).ToListAsync();
        }

        /// <summary>
        /// This is only another name for LoadTypeSanctions and has no extra behaviour.
        /// </summary>
        public Task LoadTipoSancionList() => LoadTypeSanctions();

        /// <summary>
        /// State for the command path. Save, Delete, Reload, WasRemoved, LoadEmployee and
        /// LoadSanctionComplete all read or replace this object and never Item.
        /// </summary>
        [ObservableProperty]
        private NomEmpSancioneViewModel sanctionsView;

        /// <summary>
        /// LoadTypeSanctions replaces this whole list, and the generated property raises one change
        /// notification when it does.
        /// </summary>
        [ObservableProperty] 
        public List<NomTipoSancioneViewModel> listTypeSanctions;

        [ObservableProperty]
        private int idSan;

        /// <summary>
        /// GetEmployee fills this list by assigning a new list once it is complete.
        /// </summary>
        [ObservableProperty]
        public List<NomEmpleadoViewModel> listEmployee;

        /// <summary>
        /// Save and Delete set this to true when they find that the sanction has already left the
        /// database.
        /// </summary>
        [ObservableProperty]
        public bool enabled;

        /// <summary>
        /// Save and Delete replace this at their start, so a message or Success flag from an
        /// earlier action never carries over. Listeners of Notification read it.
        /// </summary>
        [ObservableProperty]
        public Result result;

        /// <summary>
        /// Se crea un evento en el Frame para escuchar
        /// </summary>
        public event EventHandler<EventArgs> Notification;

        /// <summary>
        /// Se crea un evento en el Frame para escuchar 
        /// </summary>
        public event EventHandler<EventArgs> RefreshView;
        // Use the [RelayCommand] attribute to generate commands for buttons

        [ObservableProperty]             // lo usas en XAML para enlazar
        public bool isDelete;

        /// <summary>
        /// Metodo para cargar la sanción indicada desde la base de datos
        /// </summary>
        /// <param name="id">Identificador de la sanción</param>
        public async Task LoadSanctionComplete(int id)
        {
            using JaltanixContext context = new();

            // Looks the sanction up by id. The anonymous wrapper only carries the entity through
            // to the copy below.
            var result = await context.NomEmpSanciones.Where(sanciones => sanciones.IdSancion == id).Select(sanciones => new { sanciones })
                        .FirstOrDefaultAsync();

            // When no row has this id, the view is reset to an empty model instead of keeping the
            // previous sanction.
            if (result is not null)
            {
                // Only scalar columns are copied and the employee navigation stays unset;
                // LoadEmployee can fill it afterwards from EmpCod.
                SanctionsView = new()
                {
                    CiaCodigo = result.sanciones.CiaCodigo,
                    IdSancion = id,
                    EmpCod = result.sanciones.EmpCod,
                    IdTipoSancion = result.sanciones.IdTipoSancion,
                    SanFecha = result.sanciones.SanFecha,
                    SanFechai = result.sanciones.SanFechai,
                    SanFechaf = result.sanciones.SanFechaf,
                    SanNota = result.sanciones.SanNota,
                    SanNotificada = result.sanciones.SanNotificada,
                };
            }
            else
            {
                SanctionsView = new();
            }
        }

        /// <summary>
        /// Metodo para estructurar la informacion de reportes para posteriormente exportarla
        /// </summary>
        /// <returns>retorna la estructura para el reportes</returns>
        public Task<DataTable?> ReportData()
        {
            // Only a stored sanction produces a report. With no Item, Item?.IdSancion is null and
            // null > 0 is false; an id of 0 is also false. Both cases return an already completed
            // task holding null.
            return Item?.IdSancion > 0
                ? SanctionDetailReportData.BuildAsync(Item)
                : Task.FromResult<DataTable?>(null);
        }

        /// <summary>
        ///  Metodo para estructurar  la informacion del empleado
        /// </summary>
        /// <returns>retorna la estructura del empleado que retorno con join</returns>
        public async Task LoadEmployee()
        {
            // Initialize ``dbContext`` for accessing the database.
            using JaltanixContext dbContext = new();

            // With no employee code there is nothing to look up, and NomEmpleado keeps whatever it
            // had.
            if (SanctionsView.EmpCod is not null)
            {
                // Both department codes are trimmed before the join, so for example "A01 " and
                // "A01" match. The employee code is trimmed the same way when compared with
                // SanctionsView.EmpCod.
                var empleadoDepartamento = await dbContext.NomEmpleados
                 .Join(
                       dbContext.NomDepartamentos,  // Este es el segundo conjunto de datos
                       empleado => empleado.DepCodigo.Trim(), // Clave externa en ``NomEmpleados``
                       departamento => departamento.DepCodigo.Trim(), // Clave primaria en ``NomDepartamentos``
                       (empleado, departamento) => new { empleado, departamento }) // Resultado de la operación
                 .Where(h => h.empleado.EmpCod.Trim() == SanctionsView.EmpCod.Trim())
                 .Select(h => new { h.empleado, h.departamento }).FirstOrDefaultAsync();

                // When no employee and department pair matches, the method returns without
                // changing the view.
                if (empleadoDepartamento is null)
                {
                    return;
                }

                // Only the fields the form displays are copied: code, name, image, position and
                // schedule from the employee, and code and name from the department.
                NomEmpleadoViewModel? employee = new()
                {
                    EmpCod = empleadoDepartamento.empleado.EmpCod,
                    EmpNom = empleadoDepartamento.empleado.EmpNom,
                    EmpImagen = empleadoDepartamento.empleado.EmpImagen,
                    EmpCargo = empleadoDepartamento.empleado.EmpCargo,
                    IdHorario = empleadoDepartamento.empleado.IdHorario,
                    DepCodigo = empleadoDepartamento.departamento.DepCodigo,
                    DepNombre = empleadoDepartamento.departamento.DepNombre,
                };

                // The result is attached to the current SanctionsView; it is not attached to Item.
                SanctionsView.NomEmpleado = employee;
            }
        }

        /// <summary>
        /// Opciones disponibles del menu para indicar el tipo de Sanción a utilizar
        /// </summary>
        /// <returns>Listado de tipificaciones</returns>
        public async Task LoadTypeSanctions()
        {
            using JaltanixContext dbContext = new();
            // A new mapper is built from AutoMapperConfig on each call, separate from the base
            // Mapper used by SetEmployeeAsync.
            Mapper mapper = new(AutoMapperConfig.CreateMap());
            GenericService<NomTipoSancione> repository = new(dbContext);
            // The rows are read through the generic service, which decides how the rows are
            // selected.
            List<NomTipoSancione> data = await repository.GetListAsync();

            // Assigning a new list raises the property change, so a picker bound to
            // ListTypeSanctions sees the new choices.
            ListTypeSanctions = mapper.Map<List<NomTipoSancioneViewModel>>(data);
        }

        /// <summary>
        /// Estructuramos un registro del Empleado que corresponda
        /// </summary>
        /// <param name="code"></param>
        public NomEmpleado GetEmployeeByCode(string code)
        {   // Initialize ``dbContext`` for accessing the database.

            using JaltanixContext dbContext = new();

            // This is a synchronous lookup, limited to the current company, that compares trimmed
            // codes so "E01 " finds "E01". It returns null from FirstOrDefault when nothing
            // matches.
            return dbContext.NomEmpleados.FirstOrDefault(t => t.CiaCodigo == SharedData.CiaCodigo && t.EmpCod.Trim() == code.Trim());
        }

        /// <summary>
        /// Estructuramos la informacion del empleado
        /// </summary>
        /// <returns>retorna la estructura del empleado con un join</returns>
        public async Task GetEmployee()
        {
            // Initialize ``dbContext`` for accessing the database.
            using JaltanixContext dbContext = new();
            // Same employee-to-department join as LoadEmployee, but for the whole current company.
            // Employees whose EmpAct equals 76 or 68 are left out of the list.
            var employees = await dbContext.NomEmpleados
            .Join(
                  dbContext.NomDepartamentos,  // Este es el segundo conjunto de datos
                  empleado => empleado.DepCodigo.Trim(), // Clave externa en ``NomEmpleados``
                  departamento => departamento.DepCodigo.Trim(), // Clave primaria en ``NomDepartamentos``
                  (empleado, departamento) => new { empleado, departamento }) // Resultado de la operación
            .Where(h => h.empleado.CiaCodigo == SharedData.CiaCodigo
                    && h.empleado.EmpAct != 76
                    && h.empleado.EmpAct != 68)
            .Select(h => new { h.empleado, h.departamento }).ToListAsync();

            // Mapear los datos y crear la lista final
            List<NomEmpleadoViewModel> ListEmployeeProjection = new();

            // Each joined pair becomes a new view model. The employee's own fields are copied one
            // by one, and the department code and name come from the joined department.
            foreach (var empl in employees)
            {
                NomEmpleadoViewModel? employee = new()
                {
                    CiaCodigo = empl.empleado.CiaCodigo,
                    ProCod = empl.empleado.ProCod,
                    EmpCod = empl.empleado.EmpCod,
                    EmpApellidos = empl.empleado.EmpApellidos,
                    EmpNombres = empl.empleado.EmpNombres,
                    EmpNom = empl.empleado.EmpNom,
                    EmpDir = empl.empleado.EmpDir,
                    EmpCiu = empl.empleado.EmpCiu,
                    EmpCed = empl.empleado.EmpCed,
                    EmpFechan = empl.empleado.EmpFechan,
                    EmpLugnac = empl.empleado.EmpLugnac,
                    EmpNacio = empl.empleado.EmpNacio,
                    DepCodigo = empl.departamento.DepCodigo,
                    DepNombre = empl.departamento.DepNombre,
                    EmpCargo = empl.empleado.EmpCargo,
                    EmpTel = empl.empleado.EmpTel,
                    EmpFechai = empl.empleado.EmpFechai,
                    EmpFechas = empl.empleado.EmpFechas,
                    EmpSex = empl.empleado.EmpSex,
                    EmpNiv = empl.empleado.EmpNiv,
                    EmpEstr = empl.empleado.EmpEstr,
                    EmpEstcivil = empl.empleado.EmpEstcivil,
                    EmpSsn = empl.empleado.EmpSsn,
                    EmpSmed = empl.empleado.EmpSmed,
                    EmpSue = empl.empleado.EmpSue,
                    EmpDesp = empl.empleado.EmpDesp,
                    EmpBalp = empl.empleado.EmpBalp,
                    EmpDesf = empl.empleado.EmpDesf,
                    EmpBalf = empl.empleado.EmpBalf,
                    EmpDesco = empl.empleado.EmpDesco,
                    EmpTiponom = empl.empleado.EmpTiponom,
                    EmpTipopag = empl.empleado.EmpTipopag,
                    EmpCuenban = empl.empleado.EmpCuenban,
                    EmpPagh = empl.empleado.EmpPagh,
                    EmpPage = empl.empleado.EmpPage,
                    EmpTrabvac = empl.empleado.EmpTrabvac,
                    EmpFeciniv = empl.empleado.EmpFeciniv,
                    EmpRegreso = empl.empleado.EmpRegreso,
                    EmpIncentivo = empl.empleado.EmpIncentivo,
                    EmpAcumulado = empl.empleado.EmpAcumulado,
                    EmpPagos = empl.empleado.EmpPagos,
                    EmpAfp = empl.empleado.EmpAfp,
                    EmpDespcoop = empl.empleado.EmpDespcoop,
                    EmpBalpcoop = empl.empleado.EmpBalpcoop,
                    EmpAhorros = empl.empleado.EmpAhorros,
                    EmpBalahorros = empl.empleado.EmpBalahorros,
                    EmpIncentivof = empl.empleado.EmpIncentivof,
                    EmpNota = empl.empleado.EmpNota,
                    EmpAct = empl.empleado.EmpAct,
                    EmpDescFijoIsr = empl.empleado.EmpDescFijoIsr,
                    EmpIncentivov = empl.empleado.EmpIncentivov,
                    EmpVehiculo = empl.empleado.EmpVehiculo,
                    EmpFecvac = empl.empleado.EmpFecvac,
                    EmpHorae = empl.empleado.EmpHorae,
                    EmpHoras = empl.empleado.EmpHoras,
                    EmpHn = empl.empleado.EmpHn,
                    EmpHe = empl.empleado.EmpHe,
                    EmpThn = empl.empleado.EmpThn,
                    EmpThe = empl.empleado.EmpThe,
                    EmpHorae2 = empl.empleado.EmpHorae2,
                    EmpHoras2 = empl.empleado.EmpHoras2,
                    EmpDial = empl.empleado.EmpDial,
                    EmpCtasmed = empl.empleado.EmpCtasmed,
                    EmpCtaprest = empl.empleado.EmpCtaprest,
                    EmpComision = empl.empleado.EmpComision,
                    EmpDessuper = empl.empleado.EmpDessuper,
                    EmpCoopotro = empl.empleado.EmpCoopotro,
                    EmpBalacumulado = empl.empleado.EmpBalacumulado,
                    EmpProvincia = empl.empleado.EmpProvincia,
                    EmpSector = empl.empleado.EmpSector,
                    EmpPais = empl.empleado.EmpPais,
                    IdSangre = empl.empleado.IdSangre,
                    EmpSupervisor = empl.empleado.EmpSupervisor,
                    AseguradoraId = empl.empleado.AseguradoraId,
                    NacionalidadId = empl.empleado.NacionalidadId,
                    AdmFondosId = empl.empleado.AdmFondosId,
                    AdmRiesgoId = empl.empleado.AdmRiesgoId,
                    CargoId = empl.empleado.CargoId,
                    NivelId = empl.empleado.NivelId,
                    IdPais = empl.empleado.IdPais,
                    IdProvincia = empl.empleado.IdProvincia,
                    IdSector = empl.empleado.IdSector,
                    EmpLlave = empl.empleado.EmpLlave,
                    EmpCarnet = empl.empleado.EmpCarnet,
                    IdCiudad = empl.empleado.IdCiudad,
                    CodigoPonche = empl.empleado.CodigoPonche,
                    CenCodigo = empl.empleado.CenCodigo,
                    EmpDieta = empl.empleado.EmpDieta,
                    EmpNss = empl.empleado.EmpNss,
                    Numcen = empl.empleado.Numcen,
                    EmpEmail = empl.empleado.EmpEmail,
                    EmpEmail2 = empl.empleado.EmpEmail2,
                    EmpCelular = empl.empleado.EmpCelular,
                    EmpPasaporte = empl.empleado.EmpPasaporte,
                    EmpFlota = empl.empleado.EmpFlota,
                    EmpFax = empl.empleado.EmpFax,
                    EmpEmailEmpresa = empl.empleado.EmpEmailEmpresa,
                    EmpNoLicencia = empl.empleado.EmpNoLicencia,
                    EmpCategoriaLicencia = empl.empleado.EmpCategoriaLicencia,
                    EmpFechaLicencia = empl.empleado.EmpFechaLicencia,
                    EmpNotaLicencia = empl.empleado.EmpNotaLicencia,
                    EmpNombreEmergencia = empl.empleado.EmpNombreEmergencia,
                    EmpTelEmergencia = empl.empleado.EmpTelEmergencia,
                    EmpDireccionEmergencia = empl.empleado.EmpDireccionEmergencia,
                    EmpAlergias = empl.empleado.EmpAlergias,
                    EmpMedico = empl.empleado.EmpMedico,
                    EmpTelMedico = empl.empleado.EmpTelMedico,
                    EmpFoto = empl.empleado.EmpFoto,
                    EmpTelEmpresa = empl.empleado.EmpTelEmpresa,
                    DiasTrabajados = empl.empleado.DiasTrabajados,
                    ClieCodigo = empl.empleado.ClieCodigo,
                    RequierePonche = empl.empleado.RequierePonche,
                    BancCodigo = empl.empleado.BancCodigo,
                    EmpSalarioTrece = empl.empleado.EmpSalarioTrece,
                    TipoNominaId = empl.empleado.TipoNominaId,
                    EmpNumerovisa = empl.empleado.EmpNumerovisa,
                    EmpNumeropasaporte = empl.empleado.EmpNumeropasaporte,
                    CodHorario = empl.empleado.CodHorario,
                    EmpImagen = empl.empleado.EmpImagen,
                    NomSerial = empl.empleado.NomSerial,
                    RepCodigo = empl.empleado.RepCodigo,
                    EmpImprimirvolante = empl.empleado.EmpImprimirvolante,
                    IdHorario = empl.empleado.IdHorario,
                    MontoPagadoOtrosagentes = empl.empleado.MontoPagadoOtrosagentes,
                    EmpleadoNotas = empl.empleado.EmpleadoNotas,
                    IdTipoIdentificacion = empl.empleado.IdTipoIdentificacion,
                };

                // Rows are collected in a local list first.
                ListEmployeeProjection.Add(employee);
            }

            // Assigning the full list in one step gives bindings a single change notification
            // rather than one per employee.
            ListEmployee = ListEmployeeProjection;
        }

        /// <summary>
        /// Metodo para ObtenerEl Referenciar
        /// </summary>
        [RelayCommand]
        public void Reload()
        {
            // This method reads synchronously, unlike the async loaders, and maps the stored
            // entity with a mapper built here.
            Mapper mapper = new(AutoMapperConfig.CreateMap());

            // Zero passes this test as well. An id with no stored row falls to the null case below
            // and gives an empty model.
            if (SanctionsView.IdSancion >= 0)
            {
                // Include loads the employee with the sanction, so the mapped view model carries
                // the employee too. LoadSanctionComplete does not do this.
                NomEmpSancione? sancion = new JaltanixContext().NomEmpSanciones.Include(x => x.NomEmpleado)
                                                        .FirstOrDefault(x => x.IdSancion == SanctionsView.IdSancion);

                // A sanction that has disappeared resets the form to an empty model instead of
                // keeping stale data.
                SanctionsView = sancion is null ? new() : mapper.Map<NomEmpSancioneViewModel>(sancion);
            }
            else
            {
                SanctionsView = new();
            }
        }

        /// <summary>
        /// Metodo que ejecuta el propio boton "Guardar"
        /// </summary>
        /// <returns></returns>
        [RelayCommand]                      // genera SaveCommand
        public async Task Save()
        {
            // A fresh Result makes sure the message and Success flag describe only this save.
            Result = new();

            using JaltanixContext dbContext = new();
            Mapper mapper = new(AutoMapperConfig.CreateMap());

            GenericService<NomEmpSancione> repository = new(dbContext);

            // The company code is set before validation and mapping, so both the validation and
            // the stored row see the current company.
            SanctionsView.CiaCodigo = SharedData.CiaCodigo;

            // All data-annotation results are collected, but only the first one's message is shown
            // below.
            List<ValidationResult> validationResults = SanctionsView.Validate(new ValidationContext(SanctionsView)).ToList();

            if (validationResults.Count > 0)
            {
                Result.Message = validationResults[0].ErrorMessage;
                // A failed validation notifies the page and returns before any database write.
                OpenNotification();
                return;
            }

            // The lambda captures this and reads SanctionsView.IdSancion each time a query runs,
            // not at the moment the lambda is built.
            System.Linq.Expressions.Expression<Func<NomEmpSancione, bool>>
                filter = x => x.IdSancion == SanctionsView.IdSancion;

            // When no stored row has this id and the sanction was not removed, the form is treated
            // as a new sanction and inserted; otherwise it is an update.
            if (!WasRemoved() && await repository.GetFirstOrDefaultAsync(filter) is null)
            {
                // The new row is stamped with today's date and its employee navigation is cleared,
                // so only the sanction itself is handed to AddAsync.
                NomEmpSancione newEntity = mapper.Map<NomEmpSancione>(SanctionsView);
                newEntity.SanFecha = DateOnly.FromDateTime(DateTime.Now);
                newEntity.NomEmpleado = null!;
                newEntity.SanNota = newEntity.SanNota is null ? string.Empty : newEntity.SanNota;

                // AddAsync reports success as a bool. On false only the error message is set and
                // no refresh is raised.
                if (await repository.AddAsync(newEntity))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    Result.Data = await repository.GetFirstOrDefaultAsync(filter);
                    // The id found on newEntity after AddAsync is copied back to the form, so a
                    // later Save finds the row and takes the update path, and Delete and Reload
                    // target this same row.
                    SanctionsView.IdSancion = newEntity.IdSancion;
                    // RefreshView is raised only after a successful write. Notification is raised
                    // at the end either way.
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            {
                // The else branch is reached either because the sanction was removed or because a
                // row with this id exists. This second test separates the two cases.
                if (WasRemoved()) // Validación al actualizar
                {
                    Result.Message = "El elemento ya había sido eliminado previamente";

                    // The form goes back to a blank, editable state, the same reset that Delete
                    // uses.
                    IsDelete = false;
                    Enabled = true;

                    SanctionsView = new NomEmpSancioneViewModel();

                    OpenNotification();

                    return;
                }

                // This predicate matches the same row as the filter above.
                System.Linq.Expressions.Expression<Func<NomEmpSancione, bool>> UpdateTypeAusence = x => x.IdSancion == SanctionsView.IdSancion;

                // The form is mapped to a detached entity with the note defaulted and the employee
                // cleared, as on insert. The stored row fetched next is passed alongside it.
                NomEmpSancione updateEntity = mapper.Map<NomEmpSancione>(SanctionsView);
                updateEntity.SanNota = updateEntity.SanNota is null ? string.Empty : updateEntity.SanNota;
                updateEntity.NomEmpleado = null!;

                // UpdateAsync gets both the new values and the row currently stored, and its bool
                // result picks the message.
                if (await repository.UpdateAsync(updateEntity, await repository.GetFirstOrDefaultAsync(UpdateTypeAusence)))
                {
                    Result.Success = true;
                    Result.Message = "Registro actualizado con éxito";
                    // Data holds the row as read back after the update.
                    Result.Data = await repository.GetFirstOrDefaultAsync(UpdateTypeAusence);
                    RefresViewPage();
                }
                else
                {
                    Result.Message = "Error inesperado al actualizar el registro";
                }
            }

            // A single notification covers the insert and update outcomes, both success and
            // failure.
            OpenNotification();
        }

        /// <summary>
        /// Eliminar la sanción
        /// </summary>
        [RelayCommand]
        public async Task Delete()
        {
            // A fresh Result per delete. On success its Message stays unset, since only Success is
            // changed.
            Result = new();

            Mapper mapper = new(AutoMapperConfig.CreateMap());

            // IsDelete becomes true for the whole delete and is set back to false only in the
            // already-removed branch below.
            IsDelete = true;

            // A sanction that is already gone resets the form and notifies the page without
            // calling DeleteAsync.
            if (WasRemoved())
            {
                Result.Message = "El elemento ya había sido eliminado previamente";

                IsDelete = false;
                Enabled = true;

                SanctionsView = new NomEmpSancioneViewModel();

                OpenNotification();

                return;
            }
            using JaltanixContext dbContext = new();
            GenericService<NomEmpSancione> repository = new(dbContext);
            // The row to delete is built from the form's current values, with the employee
            // navigation cleared as in Save.
            NomEmpSancione deleteEntity = mapper.Map<NomEmpSancione>(SanctionsView);
            deleteEntity.NomEmpleado = null!;

            // On success the page is asked to refresh; on failure only a message is set.
            if (await repository.DeleteAsync(deleteEntity))
            {
                Result.Success = true;

                RefresViewPage();
            }
            else
            {
                Result.Message = "Error inesperado al actualizar el registro";
            }

            // Both outcomes end with one notification, which listeners read through Result.
            OpenNotification();
        }

        /// <summary>
        /// Metodo para verificar si la sanción actual ya fue eliminada de la base de datos
        /// </summary>
        /// <returns></returns>
        public bool WasRemoved()
        {
            using JaltanixContext _context = new();
            // The current view is read once into a local, and the checks below use that local.
            var currentSanciones = SanctionsView;

            // Returns true only for a form with a positive id that no stored row has. For example,
            // id 12 with no row 12 gives true, while id 0, a negative id or a null view always
            // gives false, so a new form is never treated as removed.
            return currentSanciones is not null
                && currentSanciones.IdSancion > 0
                && !_context.NomEmpSanciones.ToList().Any(x => x.IdSancion == currentSanciones.IdSancion);
        }

        /// <summary>
        /// Metodo para crear una mensaje con respecto a la  accion que se hiso
        /// </summary>
        protected void OpenNotification()
        {
            // The event carries no data, so listeners read Result for the outcome.
            Notification?.Invoke(this, EventArgs.Empty); //Enviamos un evento sin parametros
        }

        /// <summary>
        /// Recargar Actualizar la Vista 
        /// </summary>
        protected void RefresViewPage()
        {
            // Like Notification, this event passes no data, only the sender.
            RefreshView?.Invoke(this, EventArgs.Empty); //Enviamos un evento sin parametros
        }
    }
}
