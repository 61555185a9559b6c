/*
 * Manages a payroll period header through opening, generation, closing and reversal against the
 * database. Opening refuses a new header while any header of the same payroll type is not in state
 * 'C'. It takes the new header's sequence from the payroll type and then increments the type's
 * stored counter. Generation and closing call database functions with the header's company, type
 * id and sequence; generation sets the stored payment date, and closing sets the payment and close
 * dates. Closing can go on to open the next period, which starts the day after the closed end
 * date.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using System.Windows;
using JaltaNix.UI.BusinessLogic.DataServices.IServices;
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Mapster;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.DataServices.Services
{
    /// <summary>
    /// Service for the pay period life cycle. Each public method creates and disposes its own
    /// JaltanixContext, so no tracked entities are shared between calls.
    /// </summary>
    public class PayrollService : IPayrollService
    {
        /// <summary>
        /// Built from AutoMapperConfig.CreateMap in the constructor, and used to turn header
        /// entities, with their loaded IdNavigation, into EncabezadoViewModel lists.
        /// </summary>
        private Mapper Mapper;
        public PayrollService()
        {
            Mapper = new Mapper(AutoMapperConfig.CreateMap());
        }

        /// <summary>
        /// Abre una nomina si los datos estan correcto
        /// </summary>
        /// <param name="Start"></param>
        /// <param name="End"></param>
        /// <param name="FechaPago"></param>
        /// <returns></returns>
        public async Task<string> OpenPayroll(TiposNominaViewModel TipoNomina, DateOnly? Start, DateOnly? End, DateOnly? FechaPago = null)
        {
            // The scope is disposed on every return path, including the early return when periods
            // are still open.
            using (AuditScope.Begin("Nómina - Apertura"))
            {
                using var dbContext = new JaltanixContext();
                Encabezado encabezado = new();

                // Any header of this type whose state is not 'C' counts as open. IdNavigation is
                // loaded because the message below reads the type description from it.
                var activeNominas = await dbContext.Encabezados
                    .Include(e => e.IdNavigation)
                    .Where(e => e.Id == TipoNomina.Id && e.TipoEstado != 'C')
                    .ToListAsync();

                var result = Mapper.Map<List<EncabezadoViewModel>>(activeNominas);

                // One or more open headers block the opening. The method then returns a message
                // listing each of them, one per line, instead of throwing.
                if (result.Count > 0)
                {
                    return $"Las siguientes nominas ya estan abierta para este tipo: \n " +
                        $"{string.Join(", \n", result.Select(e =>
                        $"{e.IdNavigation.TipoDescripcion} - {e.TipoSecuencia} - {e.FechaInicio} Hasta {e.FechaFinal}"))}";
                }

                encabezado.CiaCodigo = TipoNomina.CiaCodigo;
                // Start and End must have values, because casting a null DateOnly? throws
                // InvalidOperationException before anything is saved.
                encabezado.FechaInicio = (DateOnly)Start;
                encabezado.FechaFinal = (DateOnly)End;
                // DateOnly.MinValue stands for a payment or close date that is not yet set;
                // generation or closing fills in the payment date later.
                encabezado.FechaPago = FechaPago ?? DateOnly.MinValue;
                encabezado.FechaCierre = DateOnly.MinValue;
                encabezado.TipoEstado = 'A';
                encabezado.TipoEntradacnt = string.Empty;
                encabezado.DocumentoEntradacnt = string.Empty;
                encabezado.Id = TipoNomina.Id;
                encabezado.TipoDiasFrecuencia = TipoNomina.TipoDiasFrecuencia;
                // The sequence comes from the view model handed in, not from the database. For
                // example, with TipoSecuencia 4 on the view model, the new header gets 5.
                encabezado.TipoSecuencia = TipoNomina.TipoSecuencia + 1;

                await dbContext.AddAsync(encabezado);

                bool result2 = await new GenericService<Encabezado>(dbContext).SaveChanges(dbContext);

                if (result2)
                {
                    // The type row is reloaded so that its stored counter can be incremented. When
                    // the view model was current, this keeps the counter equal to the new header's
                    // sequence: a stored 4 becomes 5.
                    var tipoNomina = await dbContext.TiposNominas
                    .FirstOrDefaultAsync(t => t.Id == encabezado.Id);

                    tipoNomina.TipoSecuencia = tipoNomina.TipoSecuencia + 1;

                    bool resultApertura = await new GenericService<TiposNomina>(dbContext).SaveChanges(dbContext);

                    if (resultApertura)
                    {
                        return "Nomina Aperturada";
                    }
                    else
                    {
                        return "Error al Aperturar Nomina";
                    }
                }

                // Reached when saving the header reports false; the type counter is then not
                // touched.
                return "Error al Aperturar Nomina";
            }
        }

        /// <summary>
        /// Obtiene la informacion de las Nominas y la detalla en el retorno
        /// </summary>
        /// <param name="Encabezado"></param>  
        /// <returns></returns>
        public async Task<ObservableCollection<NominaRetornoDetalleViewModel>> GeneratePayroll(EncabezadoViewModel Encabezado)
        {
            using (AuditScope.Begin("Nómina - Generación"))
            {
                using var dbContext = new JaltanixContext();

                // The interpolated string keeps its values as separate arguments, so they are sent
                // as parameters rather than spliced into the SQL text. Convert.ToInt16 turns each
                // bool flag into 1 or 0 for the smallint parameters, so the last argument is
                // always 1.
                FormattableString Query = $"select * from nom.fn_generar_nomina({Encabezado.CiaCodigo}, {Encabezado.Id}::integer, {Encabezado.TipoSecuencia}::integer, {Encabezado.FechaInicio}::date, {Encabezado.FechaFinal}::date, {Convert.ToInt16(Encabezado.IdNavigation.TipoTss)}::smallint, {Convert.ToInt16(Encabezado.IdNavigation.TipoIsr)}::smallint, {Convert.ToInt16(Encabezado.IdNavigation.TipoSegmed)}::smallint, {Convert.ToInt16(true)}::smallint) ";

                System.Text.StringBuilder sb = new();

                // The function call is wrapped in a subquery with a column definition list that
                // names and types the returned columns. Query.Format keeps the {0}, {1}
                // placeholders, and FormattableStringFactory.Create pairs them again with the
                // original arguments. These column names are what SqlQuery maps onto
                // NominaRetornoDetalleViewModel properties.
                sb.Append("SELECT * FROM (");
                sb.Append(Query.Format);
                sb.Append(@"
                              AS (emp_cod varchar(6),
                                    emp_sue numeric(14,2),
                                    emp_nom varchar(30),
                                    dep_codigo varchar(6),
                                    dep_nombre varchar(50),                
                                    monto_afp numeric(14,2),
                                    monto_sfs numeric(14,2),
                                    monto_isr numeric(14,2),
                                    monto_seguros numeric(14,2),
                                    numecen varchar(4),                        
                                    monto_ingresos numeric(14,2),
                                    monto_desc numeric(14,2), 
                                    monto_prest numeric(14,2),
                                    monto_comision numeric(14,2), 
                                    monto_vacaciones numeric(14,2),                      
                                    vacaciones smallint, 
                                    monto_vehiculo numeric(14,2), 
                                    monto_saldofavor_isr_descontado numeric(14,4), 
                                    balance_saldo_favor numeric(14,4),
                                    monto_saldo_favor numeric(14,4))) subq");

                try
                {
                    var listaDetalles = await dbContext.Database
                        .SqlQuery<NominaRetornoDetalleViewModel>(FormattableStringFactory.Create(sb.ToString(), Query.GetArguments()))
                        .ToListAsync();

                    // The header is updated only when the function returned at least one row. In
                    // that case the payment date defaults to the period end date, in the stored header and
                    // in the one handed in, which the close reads.
                    if (listaDetalles.Count > 0)
                    {
                        // The header is matched on type id, sequence and company, the same key
                        // that was passed to the function.
                        var encabezado = await dbContext.Encabezados
                            .SingleOrDefaultAsync(en => en.Id == Encabezado.Id && en.TipoSecuencia == Encabezado.TipoSecuencia && en.CiaCodigo == Encabezado.CiaCodigo);

                        encabezado.FechaPago = Encabezado.FechaPago = Encabezado.FechaFinal;

                        await new GenericService<Encabezado>(dbContext).SaveChanges(dbContext);
                    }

                    return new ObservableCollection<NominaRetornoDetalleViewModel>(listaDetalles);
                }
                catch (Exception ex)
                {
                    // Errors are not thrown to the caller. The message goes to
                    // SharedData.PayrollMessage and an empty collection is returned, so only that
                    // message tells a failure apart from a run with no rows.
                    SharedData.PayrollMessage = ex.Message;
                    return new ObservableCollection<NominaRetornoDetalleViewModel>();
                }
            }   
        }

        /// <summary>
        /// Cierra la Nomina ya existente
        /// </summary>
        /// <param name="Encabezado"></param>
        /// <param name="FechaPago"></param>
        /// <param name="AperturarNueva"></param>
        /// <returns></returns>
        public async Task<string> ClosePayroll(EncabezadoViewModel Encabezado, DateOnly? FechaPago = null, bool AperturarNueva = false)
        {
            if (FechaPago is not null)
            {
                // A payment date given here overwrites the one on the view model, and that value
                // is what the close function receives and what is stored below. Without it, the
                // view model's current payment date is used, such as the one set by generation.
                Encabezado.FechaPago = (DateOnly)FechaPago;
            }

            bool closeSuccessfull = false;

            using (var dbContext = new JaltanixContext())
            {
                using (AuditScope.Begin("Nómina - Cierre"))
                {
                    // Closing may run long, so the command timeout is raised to five minutes for
                    // this context only.
                    dbContext.Database.SetCommandTimeout(TimeSpan.FromMinutes(5));

                    // SharedData.id is passed as the fourth argument, alongside the header key and
                    // the payment date.
                    FormattableString Query = $"select * from nom.fn_cerrar_nomina({Encabezado.CiaCodigo}, {Encabezado.Id}::integer, {Encabezado.TipoSecuencia}::integer, {SharedData.id}::integer, {Encabezado.FechaPago}::date)";

                    try
                    {
                        var result = await dbContext.Database
                           .SqlQuery<CierreNominaRetornoViewModel>(Query)
                           .ToListAsync();

                        // A returned row whose Fn_cerrar_nomina equals 0 marks success. Any other
                        // values, or no rows at all, return the error text without touching the
                        // header.
                        if (result.Any(p => p.Fn_cerrar_nomina == 0))
                        {
                            closeSuccessfull = true;
                            var encabezado = await dbContext.Encabezados
                                .SingleOrDefaultAsync(en => en.Id == Encabezado.Id && en.TipoSecuencia == Encabezado.TipoSecuencia && en.CiaCodigo == Encabezado.CiaCodigo);
                            encabezado.FechaPago = Encabezado.FechaPago;
                            // The close date is set to the payment date, not to the current date.
                            encabezado.FechaCierre = Encabezado.FechaPago;

                            await new GenericService<Encabezado>(dbContext).SaveChanges(dbContext);
                        }
                        else
                        {
                            return "Ocurrio un error al cerrar la nomina!";
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions return their message from here, so no new period is opened
                        // after a failed close.
                        return ex.Message;
                    }
                }
            }

            string ClosePayrollResult = "Nomina cerrada.";

            // The new period is opened after the close context is disposed, because OpenPayroll
            // makes its own context. OpenPayroll's check still refuses if any header of this type
            // is not in state 'C'.
            if (closeSuccessfull && AperturarNueva)
            {
                // The header's IdNavigation supplies the type, including the sequence that
                // OpenPayroll increments. No payment date is passed, so the new header's payment
                // date stays DateOnly.MinValue.
                var TipoNomina = Encabezado.IdNavigation;
                DateOnly FechaFinal = new();
                DateOnly NuevoInicio = Encabezado.FechaFinal.AddDays(1);

                // The month length comes from the new period's start date. For 31-day months,
                // the new end date is start plus TipoDiasFrecuencia. For shorter months it is one
                // day less. For example, with start Jan 1 and a frequency of 15, the end date is
                // Jan 16.
                int daysInMonth = DateTime.DaysInMonth(NuevoInicio.Year, NuevoInicio.Month);

                switch (daysInMonth)
                {
                    case 31:
                        FechaFinal = NuevoInicio.AddDays(TipoNomina.TipoDiasFrecuencia);
                        break;
                    // Months of 28, 29 or 30 days fall here. For example, a start of Apr 1 with a
                    // frequency of 15 gives Apr 15.
                    case < 31:
                        FechaFinal = NuevoInicio.AddDays(TipoNomina.TipoDiasFrecuencia - 1);
                        break;
                    default:
                        break;
                }

                // The new period starts the day after the closed end date. The end date computed
                // above is based on that new start date.
                ClosePayrollResult = ClosePayrollResult + " Nueva " + await OpenPayroll(TipoNomina, NuevoInicio, FechaFinal);

            }

            // When a new period was requested after a successful close, the text is "Nomina
            // cerrada. Nueva " followed by OpenPayroll's message, which may itself report open
            // headers or an error.
            return ClosePayrollResult;
        }

        /// <summary>
        /// Obtener el ultimo Encabezado por tipo de nomina
        /// </summary>
        /// <param name="TipoNomina"></param>
        /// <returns></returns>
        public async Task<EncabezadoViewModel> GetLastEncabezadoByType(TiposNominaViewModel TipoNomina)
        {
            // Headers of the given type are ordered by end date, latest first, and the first one
            // is mapped with Mapster rather than the AutoMapper instance.
            using var dbContext = new JaltanixContext();
            var encabezado = await dbContext.Encabezados
                .Where(en => en.Id == TipoNomina.Id)
                .OrderByDescending(en => en.FechaFinal)
                .FirstOrDefaultAsync();

            return encabezado.Adapt<EncabezadoViewModel>();
        }

        /// <summary>
        /// Consultar las nomina activas
        /// </summary>
        /// <returns></returns>
        public async Task<List<EncabezadoViewModel>> CheckActiveNomina(TiposNominaViewModel tiposNomina)
        {
            using var dbContext = new JaltanixContext();
            // Uses the same filter as the check in OpenPayroll, so a non-empty result means an
            // opening would be refused.
            var activeNominas = await dbContext.Encabezados
                .Include(e => e.IdNavigation)
                .Where(e => e.Id == tiposNomina.Id && e.TipoEstado != 'C')
                .ToListAsync();

            return Mapper.Map<List<EncabezadoViewModel>>(activeNominas);
        }

        /// <summary>
        /// Runs the reverse function synchronously and wraps the result in a completed task. The
        /// company code is trimmed before it is sent, and each Borrar and Anular flag is passed as
        /// a boolean parameter.
        /// </summary>
        public Task<Result> ReversePayroll(RevertirNominaViewModel revertirNominaViewModel)
        {
            using var dbContext = new JaltanixContext();
            var result = new Result();

            FormattableString Query = $"select * from nom.fn_revertir_nomina({revertirNominaViewModel.Encabezado.CiaCodigo.Trim()}, {revertirNominaViewModel.Encabezado.Id}::integer, {revertirNominaViewModel.Encabezado.TipoSecuencia}::integer, {revertirNominaViewModel.BorrarPrestamos}::boolean, {revertirNominaViewModel.BorrarIngresos}::boolean, {revertirNominaViewModel.BorrarDescuentos}::boolean, {revertirNominaViewModel.BorrarComisiones}::boolean, {revertirNominaViewModel.BorrarFacturaCxC}::boolean, {revertirNominaViewModel.AnularNDGenerada}::boolean) ";

            try
            {
                result.Data = dbContext.Database
                       .SqlQuery<CierreNominaRetornoViewModel>(Query).ToList();

                // Success is set only after the query has returned. On failure, Success keeps its
                // default and Message holds the exception text.
                result.Success = true;

            }
            catch(Exception e) 
            {
                result.Message = e.Message;
            }

            return Task.FromResult(result);
        }
    }

    public class PayrollTypeService : IPayrollTypeService
    {
    }
}
