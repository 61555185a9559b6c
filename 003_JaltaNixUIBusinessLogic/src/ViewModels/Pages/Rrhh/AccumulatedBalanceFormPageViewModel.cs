/*
 * Backs a form for editing an employee's accumulated balance in the company held in
 * SharedData.CiaCodigo. GetEmployee fills ListEmployee with that company's employees and their
 * departments, and GetEmployeeByCode returns one mapped employee. The Save command validates
 * NomEmpleadoView, refuses the save when a row with a positive EmpAcumulado already exists for
 * that code, and otherwise updates the stored row. Save reports every outcome through Result and
 * the Notification event, and raises RefreshView only after a successful update. Each method opens
 * and disposes its own JaltanixContext, and Save reads NomEmpleadoView, so that property must be
 * set before the command runs.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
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

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class AccumulatedBalanceFormPageViewModel : ObservableObject
    {
        /// <summary>
        /// Raised once on each Save path that does not throw (failed validation, blocked save,
        /// success or failure), always after Result.Message is set, so handlers can read Result to
        /// show the outcome.
        /// </summary>
        public event EventHandler<EventArgs> Notification;
        /// <summary>
        /// Raised only after UpdateAsync reports success, and before Notification for that same
        /// save.
        /// </summary>
        public event EventHandler<EventArgs> RefreshView;

        /// <summary>
        /// Replaced as a whole by GetEmployee rather than appended to, so each load raises a single
        /// change notification.
        /// </summary>
        [ObservableProperty]
        public List<NomEmpleadoViewModel> listEmployee;
        /// <summary>
        /// The employee being edited; Save validates it, may fill in its CiaCodigo, and maps it to
        /// the entity it writes.
        /// </summary>
        [ObservableProperty]
        public NomEmpleadoViewModel nomEmpleadoView;

        /// <summary>
        /// Save creates a new Result on each run, so no message or data carries over from an
        /// earlier save, and Success keeps its default unless the update succeeds.
        /// </summary>
        [ObservableProperty]
        public Result result;

        [ObservableProperty]
        public bool isEnabled;
        [ObservableProperty]
        
        public bool isDelete;

        public async Task GetEmployee()
        {

            // One context per call, disposed when the method returns, so the loaded entities are
            // not tracked afterwards.
            using var dbContext = new JaltanixContext();
            // Both join keys are trimmed so that padded codes still match, and the company filter
            // is trimmed on both sides. Because this is an inner join, an employee with no
            // matching department is left out, and one that matches two department rows appears
            // twice. Rows with EmpAct equal to 76 or 68 are excluded.
            var query = from empleado in dbContext.NomEmpleados
                        join departamento in dbContext.NomDepartamentos
                        on new { DepCodigo = empleado.DepCodigo.Trim(), CiaCodigo = empleado.CiaCodigo.Trim() }
                        equals new { DepCodigo = departamento.DepCodigo.Trim(), CiaCodigo = departamento.CiaCodigo.Trim() }
                        where empleado.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && empleado.EmpAct != 76 && empleado.EmpAct != 68
                        select new { empleado, departamento };

            // The query runs against the database here. Everything after this point works on the
            // materialized rows.
            var _dataViewmodel = await query.ToListAsync();

            var lstEmployees = new List<NomEmpleadoViewModel>();

            foreach (var item in _dataViewmodel)
            {
                // Copies the employee columns by hand. DepCodigo and DepNombre come from the
                // joined department row, so DepCodigo carries the department's value as stored,
                // not the employee's.
                var employee = new NomEmpleadoViewModel
                {
                    CiaCodigo = item.empleado.CiaCodigo,
                    ProCod = item.empleado.ProCod,
                    EmpCod = item.empleado.EmpCod,
                    EmpApellidos = item.empleado.EmpApellidos,
                    EmpNombres = item.empleado.EmpNombres,
                    EmpNom = item.empleado.EmpNom,
                    EmpDir = item.empleado.EmpDir,
                    EmpCiu = item.empleado.EmpCiu,
                    EmpCed = item.empleado.EmpCed,
                    EmpFechan = item.empleado.EmpFechan,
                    EmpLugnac = item.empleado.EmpLugnac,
                    EmpNacio = item.empleado.EmpNacio,
                    DepCodigo = item.departamento.DepCodigo,
                    DepNombre = item.departamento.DepNombre,
                    EmpCargo = item.empleado.EmpCargo,
                    EmpTel = item.empleado.EmpTel,
                    EmpFechai = item.empleado.EmpFechai,
                    EmpFechas = item.empleado.EmpFechas,
                    EmpSex = item.empleado.EmpSex,
                    EmpNiv = item.empleado.EmpNiv,
                    EmpEstr = item.empleado.EmpEstr,
                    EmpEstcivil = item.empleado.EmpEstcivil,
                    EmpSsn = item.empleado.EmpSsn,
                    EmpSmed = item.empleado.EmpSmed,
                    EmpSue = item.empleado.EmpSue,
                    EmpDesp = item.empleado.EmpDesp,
                    EmpBalp = item.empleado.EmpBalp,
                    EmpDesf = item.empleado.EmpDesf,
                    EmpBalf = item.empleado.EmpBalf,
                    EmpDesco = item.empleado.EmpDesco,
                    EmpTiponom = item.empleado.EmpTiponom,
                    EmpTipopag = item.empleado.EmpTipopag,
                    EmpCuenban = item.empleado.EmpCuenban,
                    EmpPagh = item.empleado.EmpPagh,
                    EmpPage = item.empleado.EmpPage,
                    EmpTrabvac = item.empleado.EmpTrabvac,
                    EmpFeciniv = item.empleado.EmpFeciniv,
                    EmpRegreso = item.empleado.EmpRegreso,
                    EmpIncentivo = item.empleado.EmpIncentivo,
                    EmpAcumulado = item.empleado.EmpAcumulado,
                    EmpPagos = item.empleado.EmpPagos,
                    EmpAfp = item.empleado.EmpAfp,
                    EmpDespcoop = item.empleado.EmpDespcoop,
                    EmpBalpcoop = item.empleado.EmpBalpcoop,
                    EmpAhorros = item.empleado.EmpAhorros,
                    EmpBalahorros = item.empleado.EmpBalahorros,
                    EmpIncentivof = item.empleado.EmpIncentivof,
                    EmpNota = item.empleado.EmpNota,
                    EmpAct = item.empleado.EmpAct,
                    EmpDescFijoIsr = item.empleado.EmpDescFijoIsr,
                    EmpIncentivov = item.empleado.EmpIncentivov,
                    EmpVehiculo = item.empleado.EmpVehiculo,
                    EmpFecvac = item.empleado.EmpFecvac,
                    EmpHorae = item.empleado.EmpHorae,
                    EmpHoras = item.empleado.EmpHoras,
                    EmpHn = item.empleado.EmpHn,
                    EmpHe = item.empleado.EmpHe,
                    EmpThn = item.empleado.EmpThn,
                    EmpThe = item.empleado.EmpThe,
                    EmpHorae2 = item.empleado.EmpHorae2,
                    EmpHoras2 = item.empleado.EmpHoras2,
                    EmpDial = item.empleado.EmpDial,
                    EmpCtasmed = item.empleado.EmpCtasmed,
                    EmpCtaprest = item.empleado.EmpCtaprest,
                    EmpComision = item.empleado.EmpComision,
                    EmpDessuper = item.empleado.EmpDessuper,
                    EmpCoopotro = item.empleado.EmpCoopotro,
                    EmpBalacumulado = item.empleado.EmpBalacumulado,
                    EmpProvincia = item.empleado.EmpProvincia,
                    EmpSector = item.empleado.EmpSector,
                    EmpPais = item.empleado.EmpPais,
                    IdSangre = item.empleado.IdSangre,
                    EmpSupervisor = item.empleado.EmpSupervisor,
                    AseguradoraId = item.empleado.AseguradoraId,
                    NacionalidadId = item.empleado.NacionalidadId,
                    AdmFondosId = item.empleado.AdmFondosId,
                    AdmRiesgoId = item.empleado.AdmRiesgoId,
                    CargoId = item.empleado.CargoId,
                    NivelId = item.empleado.NivelId,
                    IdPais = item.empleado.IdPais,
                    IdProvincia = item.empleado.IdProvincia,
                    IdSector = item.empleado.IdSector,
                    EmpLlave = item.empleado.EmpLlave,
                    EmpCarnet = item.empleado.EmpCarnet,
                    IdCiudad = item.empleado.IdCiudad,
                    CodigoPonche = item.empleado.CodigoPonche,
                    CenCodigo = item.empleado.CenCodigo,
                    EmpDieta = item.empleado.EmpDieta,
                    EmpNss = item.empleado.EmpNss,
                    Numcen = item.empleado.Numcen,
                    EmpEmail = item.empleado.EmpEmail,
                    EmpEmail2 = item.empleado.EmpEmail2,
                    EmpCelular = item.empleado.EmpCelular,
                    EmpPasaporte = item.empleado.EmpPasaporte,
                    EmpFlota = item.empleado.EmpFlota,
                    EmpFax = item.empleado.EmpFax,
                    EmpEmailEmpresa = item.empleado.EmpEmailEmpresa,
                    EmpNoLicencia = item.empleado.EmpNoLicencia,
                    EmpCategoriaLicencia = item.empleado.EmpCategoriaLicencia,
                    EmpFechaLicencia = item.empleado.EmpFechaLicencia,
                    EmpNotaLicencia = item.empleado.EmpNotaLicencia,
                    EmpNombreEmergencia = item.empleado.EmpNombreEmergencia,
                    EmpTelEmergencia = item.empleado.EmpTelEmergencia,
                    EmpDireccionEmergencia = item.empleado.EmpDireccionEmergencia,
                    EmpAlergias = item.empleado.EmpAlergias,
                    EmpMedico = item.empleado.EmpMedico,
                    EmpTelMedico = item.empleado.EmpTelMedico,
                    EmpFoto = item.empleado.EmpFoto,
                    EmpTelEmpresa = item.empleado.EmpTelEmpresa,
                    DiasTrabajados = item.empleado.DiasTrabajados,
                    ClieCodigo = item.empleado.ClieCodigo,
                    RequierePonche = item.empleado.RequierePonche,
                    BancCodigo = item.empleado.BancCodigo,
                    EmpSalarioTrece = item.empleado.EmpSalarioTrece,
                    TipoNominaId = item.empleado.TipoNominaId,
                    EmpNumerovisa = item.empleado.EmpNumerovisa,
                    EmpNumeropasaporte = item.empleado.EmpNumeropasaporte,
                    CodHorario = item.empleado.CodHorario,
                    EmpImagen = item.empleado.EmpImagen,
                    NomSerial = item.empleado.NomSerial,
                    RepCodigo = item.empleado.RepCodigo,
                    EmpImprimirvolante = item.empleado.EmpImprimirvolante,
                    IdHorario = item.empleado.IdHorario,
                    MontoPagadoOtrosagentes = item.empleado.MontoPagadoOtrosagentes,
                    EmpleadoNotas = item.empleado.EmpleadoNotas,
                    IdTipoIdentificacion = item.empleado.IdTipoIdentificacion
                };

                lstEmployees.Add(employee);
            }

            // Assigned only after the loop, so the view sees the complete list at once. If no rows
            // match, the list is empty rather than null.
            ListEmployee = lstEmployees;
        }
        /// <summary>
        /// Compares trimmed company and employee codes. It returns null when nothing matches and
        /// the first row found when several do, mapped through the same AutoMapper configuration
        /// that Save uses.
        /// </summary>
        public async Task<NomEmpleadoViewModel> GetEmployeeByCode(string code)
        {
            // Builds a new mapper from AutoMapperConfig.CreateMap on every call instead of sharing
            // one.
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            using var dbContext = new JaltanixContext();
            var empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(a => a.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && a.EmpCod.Trim() == code.Trim());
            return empleado == null ? null :mapper.Map<NomEmpleado,NomEmpleadoViewModel>(empleado);
        }

        /// <summary>
        /// The toolkit generates a SaveCommand from this method for the view to bind to.
        /// </summary>
        [RelayCommand]
        private async Task Save()
        {
            Result = new Result();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            using var dbContext = new JaltanixContext();

            var genericServices = new GenericService<NomEmpleado>(dbContext);


            // Runs the view model's own Validate with a context pointing at itself. Only the first
            // error message is shown, and none of the later steps run if any error exists.
            var validationResult = NomEmpleadoView.Validate(new System.ComponentModel.DataAnnotations.ValidationContext(NomEmpleadoView)).ToList();

            if (validationResult.Count > 0)
            {
                Result.Message = validationResult[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // Fills in the company code only when it is null, before mapping, so the mapped entity
            // and the balance check both carry it.
            NomEmpleadoView.CiaCodigo ??= SharedData.CiaCodigo;

            // Loads the currently stored row for the edited code. It is passed to UpdateAsync as
            // the existing entity that the mapped values are applied to.
            var empleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo.Trim() && x.EmpCod == NomEmpleadoView.EmpCod.Trim());

            // A fresh entity built from the form values. Its EmpCod drives the balance check, and
            // the entity itself is the update source.
            var updateEntity = mapper.Map<NomEmpleado>(NomEmpleadoView);

            // Any row of the current company with this EmpCod and an EmpAcumulado above zero blocks
            // the save. A zero or negative balance counts as none. This check runs before UpdateAsync,
            // so a blocked save writes nothing.
            Expression<Func<NomEmpleado, bool>> withBalance = x => x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && x.EmpCod.Trim() == updateEntity.EmpCod.Trim() && x.EmpAcumulado > 0;
            var entity = await genericServices.GetFirstOrDefaultAsync(withBalance);

            // For example, a stored row with EmpAcumulado 1500 is found here and the save stops,
            // while a stored value of 0 lets it go on to the update.
            if (entity != null)
            {
                // Success stays false, so the view shows this as a failed save. RefreshView is not
                // raised.
                Result.Message = "Ya existe un balance acumulado para este nomEmpleado";
                OpenNotification();
                return;
            }

            // The returned flag alone chooses the success or the error branch below.
            var isUpdate = await genericServices.UpdateAsync(updateEntity, empleado);

            if (isUpdate)
            {
                Result.Success = true;
                Result.Message = "Registro actualizado con éxito";
                // Re-runs the same positive-balance query after the update. Data holds a row only
                // when a row with this code now has EmpAcumulado above zero, and stays null
                // otherwise.
                Result.Data = await genericServices.GetFirstOrDefaultAsync(withBalance);
                // The view refreshes before the success notification is raised.
                RefresViewPage();
            }
            else
            {
                // Success stays false and no refresh is raised. Only the notification below
                // follows.
                Result.Message = "Error inesperado al insertar el registro";
            }

            // A single notification serves both the success and the error outcome of the update.
            OpenNotification();
        }
        /// <summary>
        /// The null-conditional invoke makes a call with no subscribers do nothing.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Like OpenNotification, does nothing when no handler is attached.
        /// </summary>
        protected void RefresViewPage()
        {
            RefreshView?.Invoke(this, EventArgs.Empty);
        }
    }
}
