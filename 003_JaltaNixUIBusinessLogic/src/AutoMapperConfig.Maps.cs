/*
 * Registers AutoMapper conversions between data entities and UI view models for payroll,
 * accounting, receivables, attendance, human resources and system catalogues. Most pairs map
 * members by matching names, and ReverseMap adds the opposite direction. Custom rules compute
 * amounts from hour counts and rates, copy names out of related entities, and set fixed values.
 * When some view models are mapped back to entities, related-entity members and selected fields
 * are ignored so that they are not written from the view model.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

namespace JaltaNix.UI.BusinessLogic
{
    public partial class AutoMapperConfig : Profile
    {
        /// <summary>
        /// AutoMapper reads these rules when the profile is added to a configuration. Each
        /// CreateMap covers one source-to-destination direction only.
        /// </summary>
        public AutoMapperConfig()
        {
            // Keeps only the calendar day of PonFecha, so a punch taken at 14:40 gives a
            // FechaPonche of 00:00 on the same day. Other members map by name.
            CreateMap<NomPonchViewModel, NomPonchesReloj>()
               .ForMember(dest => dest.FechaPonche,
                opt => opt.MapFrom(src => new DateTime(src.PonFecha.Year, src.PonFecha.Month, src.PonFecha.Day)));

            // Monto is count times rate. For example, CantHorasNormales 8 and MontoHorasNormales
            // 150 give 1200. The four maps below follow the same pattern, each with its own
            // Dobles, Extras, Festivas or Nocturnas pair from the same punch view model.
            CreateMap<NomPonchesRelojViewModel, NomHorasNormale>()
                .ForMember(dest => dest.Monto,
                opt => opt.MapFrom(src => src.CantHorasNormales * src.MontoHorasNormales));
            CreateMap<NomPonchesRelojViewModel, NomHorasDoble>()
                .ForMember(dest => dest.Monto,
                opt => opt.MapFrom(src => src.CantHorasDobles * src.MontoHorasDobles));

            CreateMap<NomPonchesRelojViewModel, NomHorasExtra>()
                .ForMember(dest => dest.Monto,
                opt => opt.MapFrom(src => src.CantHorasExtras * src.MontoHorasExtras));
            // NomHorasFeriada takes its amount from the Festivas count and rate pair.
            CreateMap<NomPonchesRelojViewModel, NomHorasFeriada>()
                .ForMember(dest => dest.Monto,
                opt => opt.MapFrom(src => src.CantHorasFestivas * src.MontoHorasFestivas));
            CreateMap<NomPonchesRelojViewModel, NomHorasNocturna>()
                .ForMember(dest => dest.Monto,
                opt => opt.MapFrom(src => src.CantHorasNocturnas * src.MontoHorasNocturnas));

            // Nom: payroll types, headers and details, discounts, loans, bank files.
            CreateMap<TiposNomina, TiposNominaViewModel>().ReverseMap();
            CreateMap<Encabezado, EncabezadoViewModel>().ReverseMap();
            // Detalle and SisDenominacion are configured only from entity to view model. These
            // maps, and the others without ReverseMap, have no rule back to the entity in this
            // constructor.
            CreateMap<Detalle, DetalleViewModel>();
            CreateMap<SisDenominacion, SisDenominacionViewModel>();
            CreateMap<TiposDescuento, TiposDescuentoViewModel>().ReverseMap();
            CreateMap<TiposPrestamo, TiposPrestamoViewModel>().ReverseMap();
            CreateMap<TiposIngreso, TiposIngresoViewModel>().ReverseMap();
            CreateMap<DescuentoSeguro, DescuentoSeguroViewModel>().ReverseMap();
            CreateMap<NomTablaisr, NomTablaisrViewModel>().ReverseMap();
            // OtrosIngreso and OtrosDescuento share PayrollMovementRow, so one row type carries
            // both kinds of movement. Each reverse map is chosen by the destination entity type
            // that is requested.
            CreateMap<OtrosIngreso, JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.PayrollMovementRow>().ReverseMap();
            CreateMap<OtrosDescuento, JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.PayrollMovementRow>().ReverseMap();
            // These entities also map one way to their own view models, so the view model produced
            // depends on the destination type requested.
            CreateMap<OtrosIngreso, OtrosIngresoViewModel>();
            CreateMap<OtrosDescuento, OtrosDescuentoViewModel>();
            CreateMap<Comisione, ComisioneViewModel>().ReverseMap();
            CreateMap<NomPrestamo, NomPrestamoViewModel>().ReverseMap();
            CreateMap<SaldoFavorIsr, SaldoFavorIsrViewModel>().ReverseMap();
            CreateMap<Configuracione, ConfiguracioneViewModel>().ReverseMap();
            CreateMap<PrestamosPago, ViewModels.Pages.Nom.AdvancePaymentRow>().ReverseMap();
            CreateMap<NomConfarchbanco, NomConfarchbancoViewModel>().ReverseMap();
            CreateMap<CxcFactura, CxcFacturaViewModel>();
            // Both invoice entities map into CxcFacturaViewModel, but only FacturasNomina maps
            // back. Its TipoNomina is ignored, so the view model never writes that member.
            CreateMap<FacturasNomina, CxcFacturaViewModel>().ReverseMap().ForMember(d => d.TipoNomina, o => o.Ignore());

            // Cnt: accounting families, batches and cost centres.
            CreateMap<Cntrefam, CntrefamViewModel>();
            CreateMap<Cntrebat, CntrebatViewModel>().ReverseMap();
            CreateMap<Cntrecen, CntrecenViewModel>().ReverseMap();
            CreateMap<Sucursal, ViewModels.Models.Config.SucursalViewModel>().ReverseMap();

            // Cxc and logistics: banks, routes, delivery people, settlements.
            CreateMap<CxcBanco, CxcBancoViewModel>().ReverseMap();
            CreateMap<CxcRuta, CxcRutaViewModel>().ReverseMap();
            CreateMap<CxcRepartidore, CxcRepartidoreViewModel>();
            CreateMap<Liquidacion, LiquidacionViewModel>().ReverseMap();

            // ATT: schedules and location punches.
            CreateMap<EmpHorario, EmpHorarioViewModel>().ReverseMap();
            CreateMap<EmpHorariosDetalle, EmpHorariosDetalleViewModel>().ReverseMap();
            CreateMap<PoncheLocalizacion, PoncheLocalizacionViewModel>().ReverseMap();
            CreateMap<DiasFestivo, DiasFestivosViewModel>().ReverseMap();
            CreateMap<EmpDiaLibre, EmpDiaLibreViewModel>().ReverseMap();
            CreateMap<Reloj, RelojViewModel>().ReverseMap();
            CreateMap<TipoEvento, JaltaNix.UI.BusinessLogic.ViewModels.Models.TipoEventoViewModel>().ReverseMap();
            CreateMap<NomEmpleadoEmpHorario, EmployeeAssignmentRowViewModel>().ReverseMap();
            CreateMap<NomEmpleado, ScheduleAdjustmentRowViewModel>().ReverseMap();
            // HoraGuardada copies the stored Hora. Cargo falls back to null when no employee is
            // loaded. TieneUbicacion is true only when JsonDataEmploye has a value.
            CreateMap<NomPonchex, PoncheViewModel>().ForMember(d => d.HoraGuardada, o => o.MapFrom(s => s.Hora)).ForMember(d => d.Cargo, o => o.MapFrom(s => s.NomEmpleado != null ? s.NomEmpleado.EmpCargo : null)).ForMember(d => d.TieneUbicacion, o => o.MapFrom(s => s.JsonDataEmploye != null));
            // This has no custom rules, so HoraGuardada, Cargo and TieneUbicacion reach NomPonchex
            // only where the entity has members with the same names.
            CreateMap<PoncheViewModel, NomPonchex>();
            // Renames EmpCod, TipNom, NominaSecuenciaId, CantHoras and Autorizado to the view
            // model's names, and takes Nombre from the loaded employee or null. It also sets Tipo
            // to 2 and TipoHora to "Extras" for every row from this entity.
            CreateMap<NomHorasExtra, CompensationHourViewModel>().ForMember(d => d.Codigo, o => o.MapFrom(s => s.EmpCod)).ForMember(d => d.Nombre, o => o.MapFrom(s => s.NomEmpleado != null ? s.NomEmpleado.EmpNom : null)).ForMember(d => d.Tipo, o => o.MapFrom(s => 2)).ForMember(d => d.TipoHora, o => o.MapFrom(s => "Extras")).ForMember(d => d.TipoNomina, o => o.MapFrom(s => s.TipNom)).ForMember(d => d.Secuencia, o => o.MapFrom(s => s.NominaSecuenciaId)).ForMember(d => d.Horas, o => o.MapFrom(s => s.CantHoras)).ForMember(d => d.AutorizadoPor, o => o.MapFrom(s => s.Autorizado));
            // Maps the renamed members back. Codigo, Nombre, Tipo and TipoHora have no rule here,
            // so they reach NomHorasExtra only through same-named members.
            CreateMap<CompensationHourViewModel, NomHorasExtra>().ForMember(d => d.TipNom, o => o.MapFrom(s => s.TipoNomina)).ForMember(d => d.NominaSecuenciaId, o => o.MapFrom(s => s.Secuencia)).ForMember(d => d.CantHoras, o => o.MapFrom(s => s.Horas)).ForMember(d => d.Autorizado, o => o.MapFrom(s => s.AutorizadoPor));
            CreateMap<NomEmpleadoPoncheLocalizacion, NomEmpleadoPoncheLocalizacionViewModel>().ReverseMap();

            // Rrhh: employees and their catalogues, absences, sanctions, settlements.
            CreateMap<NomEmpleado, NomEmpleadoViewModel>().ReverseMap();
            CreateMap<NomDepartamento, NomDepartamentoViewModel>().ReverseMap();
            CreateMap<NomCargo, NomCargoViewModel>().ReverseMap();
            CreateMap<NomNacionalidade, NomNacionalidadeViewModel>().ReverseMap();
            CreateMap<NomTipoSangre, NomTipoSangreViewModel>().ReverseMap();
            CreateMap<NomNivelesAcademico, NomNivelesAcademicoViewModel>().ReverseMap();
            CreateMap<NomEmpsueldo, NomEmpSueldoViewModel>().ReverseMap();
            CreateMap<NomFamiliare, NomFamiliareViewModel>().ReverseMap();
            CreateMap<NomAdmFondosp, NomAdmFondospViewModel>().ReverseMap();
            CreateMap<NomAdmRiesgo, NomAdmRiesgoViewModel>().ReverseMap();
            CreateMap<Centro, CentroViewModel>().ReverseMap();
            CreateMap<NomAfp, NomAfpViewModel>().ReverseMap();
            CreateMap<NomTipoAusencia, NomTipoAusenciaViewModel>().ReverseMap();
            // Absences, permissions, medical leaves: the employee and type names come from the included navigations.
            CreateMap<NomEmpAusencia, NomEmpAusenciaViewModel>()
                .ForMember(d => d.EmpNom, o => o.MapFrom(s => s.NomEmpleado.EmpNom))
                .ForMember(d => d.TipoAusenciaNom, o => o.MapFrom(s => s.IdTipoAusenciaNavigation.TipoAusNombre));
            // This map is kept separate from the read map, so writing back matches members by name
            // and ignores the name rules above.
            CreateMap<NomEmpAusenciaViewModel, NomEmpAusencia>();
            CreateMap<NomTipoSancione, NomTipoSancioneViewModel>().ReverseMap();
            CreateMap<NomEmpSancione, NomEmpSancioneViewModel>().ReverseMap();
            CreateMap<NomEmpAmonestacione, NomEmpAmonestacioneViewModel>().ReverseMap();
            CreateMap<NomTipoAmonestacion, NomTipoAmonestacionViewModel>().ReverseMap();
            CreateMap<NomConfLiquidacionInfo, NomConfLiquidacionInfoViewModel>().ReverseMap();
            // NombreEmpleado reads the loaded employee's name. On the way back, NomEmpleado is
            // ignored, so the mapper neither builds nor replaces the employee from the view model.
            CreateMap<NomLiquidacion, NomLiquidacionViewModel>().ForMember(d => d.NombreEmpleado, o => o.MapFrom(s => s.NomEmpleado!.EmpNom)).ReverseMap().ForMember(d => d.NomEmpleado, o => o.Ignore());
            // Follows the same pattern, with EmpNom.
            CreateMap<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>().ForMember(d => d.EmpNom, o => o.MapFrom(s => s.NomEmpleado!.EmpNom)).ReverseMap().ForMember(d => d.NomEmpleado, o => o.Ignore());
            CreateMap<NomVacacione, NomVacacioneViewModel>().ReverseMap();
            CreateMap<RazonLiquidacion, RazonLiquidacionViewModel>().ReverseMap();
            // Medical leaves and permissions follow the absence pattern: names come from
            // navigations on read, and plain name-matching maps further down handle the way back.
            CreateMap<NomLicenciasMedica, NomLicenciasMedicaViewModel>()
                .ForMember(d => d.EmpNom, o => o.MapFrom(s => s.NomEmpleado!.EmpNom))
                .ForMember(d => d.TipoLicNombre, o => o.MapFrom(s => s.IdTipoLicenciaNavigation.TipoLicNombre));
            CreateMap<NomTiposLicenciasMedica, NomTiposLicenciasMedicaViewModel>().ReverseMap();
            CreateMap<NomEmppermiso, NomEmppermisoViewModel>()
                .ForMember(d => d.EmpNom, o => o.MapFrom(s => s.NomEmpleado.EmpNom))
                .ForMember(d => d.TipoPermisoNombre, o => o.MapFrom(s => s.IdTipopermisoNavigation.TipopNombre));
            CreateMap<NomTippermiso, NomTippermisoViewModel>().ReverseMap();
            // These two separate maps amount to one ReverseMap without custom rules.
            CreateMap<Reconocimiento, ReconocimientoViewModel>();
            CreateMap<ReconocimientoViewModel, Reconocimiento>();
            CreateMap<NomLicenciasMedicaViewModel, NomLicenciasMedica>();
            CreateMap<NomEmppermisoViewModel, NomEmppermiso>();
            CreateMap<Motivo, MotivoViewModel>().ReverseMap();
            CreateMap<Capacitacione, CapacitacioneViewModel>().ReverseMap();

            // SIS: companies, places, modules and screens.
            CreateMap<SisCompania, SisCompaniaViewModel>();
            CreateMap<SisPaise, sisPaiseViewModel>().ReverseMap();
            CreateMap<SisCiudade, SisCiudadeViewModel>().ReverseMap();
            CreateMap<SisSector, SisSectorViewModel>().ReverseMap();
            CreateMap<SisProvincium, SisProvinciumViewModel>().ReverseMap();
            CreateMap<Modulo, ModuloViewModel>().ReverseMap();
            CreateMap<SubModulo, SubModuloViewModel>().ReverseMap();
            CreateMap<SisUsuario, SisUsuarioViewModel>().ReverseMap();
            CreateMap<Pantalla, PantallaViewModel>().ReverseMap();
            CreateMap<PermisosUsuario, PermisosUsuariosViewModel>().ReverseMap();
        }
    }
}
