/*
 * Base class for view models: it inherits ObservableObject for property-change notification and
 * gives each derived view model its own AutoMapper instance plus authentication, payroll and
 * generic entity services typed on the data models. All of these are held in public fields that
 * subclasses call directly.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.DataServices.IServices;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Readonly and assigned only in the constructor from AutoMapperConfig.CreateMap(), so each
        /// instance builds its own mapper from that configuration.
        /// </summary>
        public readonly IMapper Mapper;
        public IAuthenticationService AuthenticationService = new AuthenticationService();
        public IPayrollService PayrollService = new PayrollService();
        public IPayrollTypeService PayrollTypeService = new PayrollTypeService();
        public IGenericService<TiposNomina> PayrollTypeGenericService = new GenericService<TiposNomina>();
        public IGenericService<NomEmpleado> EmpleadoGenericService = new GenericService<NomEmpleado>();
        public IGenericService<NomPrestamo> PrestamoGenericService = new GenericService<NomPrestamo>();
        public IGenericService<PrestamosPago> PrestamosPagoGenericService = new GenericService<PrestamosPago>();
        public IGenericService<SisUsuario> UsuarioGenericService = new GenericService<SisUsuario>();

        /// <summary>
        /// Runs after the field initializers, so the service instances assigned here are the ones
        /// subclasses see; UsuarioGenericService is not reassigned and keeps its initializer
        /// instance.
        /// </summary>
        public BaseViewModel()
        {
            Mapper = new Mapper(AutoMapperConfig.CreateMap());
            AuthenticationService = new AuthenticationService();
            PayrollService = new PayrollService();
            PayrollTypeService = new PayrollTypeService();
            PayrollTypeGenericService = new GenericService<TiposNomina>();
            EmpleadoGenericService = new GenericService<NomEmpleado>();
            PrestamoGenericService = new GenericService<NomPrestamo>();
            PrestamosPagoGenericService = new GenericService<PrestamosPago>();
        }
    }
}
