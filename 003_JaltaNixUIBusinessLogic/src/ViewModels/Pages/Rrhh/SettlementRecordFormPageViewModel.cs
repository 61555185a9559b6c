using System;
using System.Collections.Generic;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using AutoMapper;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using CommunityToolkit.Mvvm.ComponentModel;

using CommunityToolkit.Mvvm.Input;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using Microsoft.EntityFrameworkCore;


namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class SettlementRecordFormPageViewModel : ObservableObject
{
    /// <summary>
    /// Loads the employee's loans that still have a positive balance for the current company. Their
    /// sum becomes TotalAvance, and each one is added as an affected loan document. Nothing happens
    /// when EmpCod is null.
    /// </summary>
    private async Task generarPrestamos()
    {
        if (LiquidacionView.EmpCod != null)
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            using(var context = new JaltanixContext())
            {
                var prestamos = await context.NomPrestamos
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo &&
                        x.EmpCod == LiquidacionView.EmpCod &&
                        x.PreBalance > 0)
                    .ToListAsync();

                PrestamoList = mapper.Map<List<NomPrestamoViewModel>>(prestamos);
                // With no open loans the list is empty and the total is 0.
                LiquidacionView.TotalAvance = PrestamoList.Sum(x => x.PreBalance);
                foreach(var prestamo in PrestamoList)
                {
                    // Items are appended, not replaced, so a second run adds the same loans again.
                    DocumentosAfectados!.Prestamo.Add(new LiqDocViewModel()
                    {
                        Documento = prestamo.PrestamoId.ToString(),
                        Monto = prestamo.PreBalance
                    });
                }
                
                

            }
        }
    }

    /// <summary>
    /// Unpaid invoices are matched through the employee's client code, ClieCodigo, not through
    /// EmpCod.
    /// </summary>
    private async Task generarfactura()
    {
        if (LiquidacionView != null)
        {
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            using(var context = new JaltanixContext())
            {
                var facturas = await context.CxcFacturas
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo &&
                        x.ClieCodigo == EmpleadoView.ClieCodigo &&
                        x.FactBalance > 0)
                    .ToListAsync();

                FacturaList = mapper.Map<List<CxcFacturaViewModel>>(facturas);
                LiquidacionView.TotalFactura = FacturaList.Sum(x => x.FactBalance);
                foreach(var factura in FacturaList)
                {
                    // The document key joins type and code, so invoice type "FA" with code 123
                    // gives "FA123".
                    DocumentosAfectados!.Facturas.Add(new LiqDocViewModel()
                    {
                        Documento = $"{factura.FactTipo}{factura.FactCodigo}",
                        Monto = factura.FactBalance
                    });
                }
                // Totals are recalculated only here, after both TotalAvance and TotalFactura may
                // have been set.
                CalculoTotales();
                
            }
        }
    }

    /// <summary>
    /// A vacation row saved for the year wins. Without one, the period starts today and runs for
    /// the days given by years of service.
    /// </summary>
    private async Task generarPeriodoVacaciones(string codigo)
    {
        var year = DateTime.Today.Year;
        var fechaActual = DateOnly.FromDateTime(DateTime.Today);
        using(var context = new JaltanixContext())
        {
            var salida = await context.NomVacaciones.Where(v => v.CiaCodigo == SharedData.CiaCodigo && v.EmpCod == codigo && v.VacFanio == year).FirstOrDefaultAsync();
            if(salida != null)
            {
                FechaSalida = salida.VacFsalida;
                FechaRetorno = salida.VacFretorno;
                LiquidacionView.DiasVacaciones = (int)salida.VacDias;

            }
            else
            {    
                var empleado = await context.NomEmpleados.FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == codigo);
                if (empleado is null) return;

                // Only calendar years are compared, so an entry date of 2020-12-31 counts as 5
                // years in 2025.
                var serviceYears = fechaActual.Year - empleado.EmpFechai.Year;
                var vacationDays = VacationCalculator.Calculate(serviceYears);
                FechaSalida = fechaActual;
                FechaRetorno =  fechaActual.AddDays(vacationDays);
                LiquidacionView.DiasVacaciones = vacationDays;

                
            }
        }
    }

#if SETTLEMENT_PREVIEW // names columns (LiqFliquidacion, VacFechaSalida) no table has; the page does not call it
     /// <summary>
     /// Loads today's settlement for the employee. Its saved vacation dates are used when it
     /// exists; otherwise the dates are computed from years of service.
     /// </summary>
     private async Task generarliquidacionporempleado(string codigo)
    {
        var mapper = new Mapper(AutoMapperConfig.CreateMap());
        using(var context = new JaltanixContext())
        {
            var liquidacion = await context.NomLiquidacions.FirstOrDefaultAsync(x => x.EmpCod == codigo && x.LiqFliquidacion == DateOnly.FromDateTime(DateTime.Now));            
            var emleadoview = await context.NomEmpleados.Where(x => x.EmpCod == codigo).ToListAsync();
            var departamentoview = await context.NomDepartamentos.Where(x => x.DepCod == emleadoview.FirstOrDefault()!.DepCod).FirstOrDefaultAsync();
            // When no settlement exists, a blank one takes the LiqAnio and DiasVacaciones
            // assignments that follow.
            LiquidacionView = mapper.Map<NomLiquidacionViewModel>(liquidacion) ?? new();
            LiquidacionView.LiqAnio = DateTime.Today.Year;

            if (liquidacion is not null)
            {
                FechaSalida = liquidacion.VacFechaSalida;
                FechaRetorno = liquidacion.VacFechaRetorno;
            }
            else
            {
                var empleado = await context.NomEmpleados.FirstOrDefaultAsync(e => e.EmpCod == codigo);

                // This assumes the employee exists and EmpFingreso parses as a date, or an
                // exception is thrown.
                var serviceYears = DateTime.Today.Year - DateTime.Parse(empleado!.EmpFingreso).Year;

                var vacationDays = VacationCalculator.Calculate(serviceYears);

                FechaSalida = DateOnly.FromDateTime(DateTime.Today);
                FechaRetorno = DateOnly.FromDateTime(DateTime.Today).AddDays(vacationDays);
                LiquidacionView.DiasVacaciones = vacationDays;
            }
            
        }

       
    }

#endif
    public async Task GetEmployeeList()
    {
        using var jaltanixContext = new JaltanixContext();

        var empleadoList = new List<NomEmpleadoViewModel>();
        var liquidacionList = new List<NomLiquidacionViewModel>();

        // Status 76 is excluded from the list. An employee without a matching department in the
        // same company is dropped by the inner join.
        var empleados = await jaltanixContext.NomEmpleados
            .Join(jaltanixContext.NomDepartamentos, x => new { x.CiaCodigo, x.DepCodigo }, x => new { x.CiaCodigo, x.DepCodigo },
                (empleado, departamento) => new { empleado, departamento })
            .Where(x => x.empleado.CiaCodigo == SharedData.CiaCodigo)
            .Where(x => x.empleado.EmpAct != 76)
            .Select(x => new { x.empleado, x.departamento })
            .ToListAsync();

        foreach (var item in empleados)
        {
            var viewModel = new NomEmpleadoViewModel
            {
                CiaCodigo = item.empleado.CiaCodigo,
                EmpCod = item.empleado.EmpCod,
                EmpNom = item.empleado.EmpNom?.Trim(),
                EmpDir = item.empleado.EmpDir?.Trim(),
                EmpCed = item.empleado.EmpCed?.Trim(),
                DepNombre = item.departamento.DepNombre?.Trim(),
                EmpImagen = item.empleado.EmpImagen,
                EmpCargo = item.empleado.EmpCargo?.Trim(),
                EmpFechai = item.empleado.EmpFechai,
                EmpSue = item.empleado.EmpSue
            };
            empleadoList.Add(viewModel);
        }

        EmpleadoList = empleadoList;

        // The employee is joined in the settlement's own company, as an employee code may stand in
        // several companies.
        var liquidaciones = await jaltanixContext.NomLiquidacions
            .Join(jaltanixContext.NomEmpleados, liquidacion => new { liquidacion.CiaCodigo, liquidacion.EmpCod }, empleado => new { empleado.CiaCodigo, empleado.EmpCod },
                (liquidacion, empleado) => new { liquidacion, empleado })
            .Where(x => x.liquidacion.CiaCodigo == SharedData.CiaCodigo)
            .Select(x => new {x.liquidacion, x.empleado.EmpNom})
            .ToListAsync();

        foreach(var item in liquidaciones)
        {
            var viewModel = new NomLiquidacionViewModel
            {
                SerialId = item.liquidacion.SerialId,
                EmpCod = item.liquidacion.EmpCod,
                NombreEmpleado = item.EmpNom?.Trim(),
                FecLiq = item.liquidacion.FecLiq,
                Causa = item.liquidacion.Causa?.Trim(),
            };

            liquidacionList.Add(viewModel);
        }

        LiquidacionList = liquidacionList;
    }

#if SETTLEMENT_PREVIEW // names tables and columns (EmployeeToEdit, MulDol, Lplamtano...) that exist nowhere; the page does not call it
    public async Task GetDataByOrigin(string codigo, bool forPreview, bool isModified)
    {
        using var jaltanixContext = new JaltanixContext();

        var empleado = await jaltanixContext.NomEmpleados
            .Where(t => t.CiaCodigo == SharedData.CiaCodigo)
            .Where(t => t.EmpCod == codigo)
            .FirstOrDefaultAsync();

        // Stops before EmployeeToEdit is touched, so the previous employee's data stays on screen
        // alongside the message.
        if (empleado == null)
        {
            Mensaje = "No se encontró el empleado.";
            return;
        }

        decimal? sueldoPromedio;

        if(!isModified)
        {
            sueldoPromedio =
                await jaltanixContext.HstaccionPersonals
                .Where(t => t.CiaCodigo == SharedData.CiaCodigo)
                .Where(t => t.AccCodigo == "14")
                .Where(t => t.EmpCodigo == codigo).MaxAsync(t => (decimal?)t.senue03);

            // A missing or zero maximum for action "14" falls back to the current EmpSue, so
            // sueldoPromedio is null only if EmpSue is null. In that case the cast at 182 throws.
            if (sueldoPromedio == null || sueldoPromedio == 0)
                sueldoPromedio = empleado.EmpSue;
        }
        else
            sueldoPromedio = EmployeeToEdit.EmpSueldoPromedio;


        // Takes the first plan whose image name ends in "aceptada" with a .jpg or .png extension,
        // compared case-insensitively. With no match, the vacation day fields stay null.
        var vacaciones = await jaltanixContext.NomPlanificacionVacaciones
            .FirstOrDefaultAsync(t => t.EmpCod == codigo && (t.Lpimagen.ToLower().EndsWith("aceptada.jpg") || t.Lpimagen.ToLower().EndsWith("aceptada.png")));

        EmployeeToEdit.EmpleadoData = new()
        {
            CiaCodigo = empleado.CiaCodigo,
            EmpCod = empleado.EmpCod,
            EmpNom = empleado.EmpNom.Trim(),
            EmpSue = empleado.EmpSue,
            EmpSueldoPromedio = sueldoPromedio,
            EmpDir = empleado.EmpDir,
            EmpCed = empleado.EmpCed,
            EmpCargo = empleado.EmpCargo,
            EmpFechai = empleado.EmpFechai,
            EmpFechaf = empleado.EmpFechaf,
            EmpDiasDisfrutadosVac = !isModified ? vacaciones?.DiasDisfrutados : vacaciones?.DiasDisfrutados,
            EmpDiasDebidosVac = !isModified ? vacaciones?.DiasAneg : vacaciones?.DiasAneg,
            EmpTituloVac = forPreview ? PreviewTexts.EmpTituloVacaciones : string.Empty
        };

        if (forPreview)
        {
            // The employee's latest settlement in the current company.
            var settlementRecord = await jaltanixContext.NomLiquidacions.Where(t => t.CiaCodigo == SharedData.CiaCodigo && t.EmpCod == codigo).OrderByDescending(t => t.FecLiq).FirstOrDefaultAsync();

            if (settlementRecord == null)
                return;

            EmployeeToEdit.TituloDocumento = PreviewTexts.TituloLiquidacion;
            EmployeeToEdit.FechaActaLiquidacion = settlementRecord.FecLiq;
            EmployeeToEdit.MontoLiquidacionDolares = settlementRecord.MulDol;
            EmployeeToEdit.CausaLiquidacion = settlementRecord.Causa;

            EmployeeToEdit.FechaFirmaDocumento = settlementRecord.Lplamtano;
            EmployeeToEdit.NombreAutoridadTH = settlementRecord.Lpareap1.Trim();
            EmployeeToEdit.TituloAutoridadTH = settlementRecord.Lpestado;
            EmployeeToEdit.NombreTrabajador = settlementRecord.Lpinicpe;
            EmployeeToEdit.CedulaTrabajador = settlementRecord.Lpcompp;

            var montoEnLetras = NumeroTextoConverter.Convertir(settlementRecord.MulDol.ToString() ?? "");

            EmployeeToEdit.SueldoActualEnLetras = await TransactSQL.EjecutarFuncionEscalar<string>("NumeroATexto", settlementRecord.Sueldo.ToString());

            // Half of MulDol, with null treated as 0.
            EmployeeToEdit.MontoSueldoVacacionesDolares = Math.Round((decimal)(settlementRecord.MulDol ?? 0) / 2, 2);

            EmployeeToEdit.MontoLiquidacionEnLetras = montoEnLetras;

            return;
        }

        // ANTIGÜEDAD (SUELDO RECIBIDO)

        var sueldosRecibidos = await jaltanixContext.NomNomina1s
            .Where(t => t.EmpCod == codigo)
            .Where(t => t.CiaCodigo == SharedData.CiaCodigo)
            .Join(jaltanixContext.NomNomina, t => new { t.NomCod, t.CiaCodigo }, t => new { t.NomCod, t.CiaCodigo },
            (n1, n0) => new { n0.FecIngr, n0.FecSueldo, n1.SueHr1, n1.SueHr2, n1.Subsidio1 })
            .OrderByDescending(t => t.FecIngr)
            .ToListAsync();

        // Payroll rows arrive newest first; the rows before the first one with a nonzero SueHr1
        // are moved to the end, keeping their order. Because the list is re-sorted by FecIngr at
        // 184, this move has no effect on the final order.
        var idxPrimerSueldo = sueldosRecibidos.FindIndex(t => t.SueHr1 != 0);

        if (idxPrimerSueldo != -1)
        {
            for (int i = 0; i < idxPrimerSueldo; i++)
                sueldosRecibidos.Add(sueldosRecibidos[i]);

            for (int i = 0; i < idxPrimerSueldo; i++)
                sueldosRecibidos.RemoveAt(0);
        }

        // Days since the last payment. With no date it is 0, and a future date makes it negative.
        var diasTrabajadosActual = (DateTime.Now.Date - (empleado.EmpFechaultpago ?? DateTime.Now).Date).Days;

        var sueldos = new List<Sueldo>();

        // SUELDO ACTUAL 
        sueldos.Add(new Sueldo { Monto = (decimal)sueldoPromedio, Cantidad = diasTrabajadosActual });

        // Newest first by FecIngr, so each row is measured up to the newer row before it; the
        // first row is measured from EmpFechaultpago (or today).
        sueldosRecibidos = sueldosRecibidos.OrderByDescending(t => t.FecIngr).ToList();

        for (int i = 0; i < sueldosRecibidos.Count; i++)
        {
            var anterior = i == 0 ? empleado.EmpFechaultpago ?? DateTime.Now : sueldosRecibidos[i - 1].FecIngr;

            var dias = anterior.Date - sueldosRecibidos[i].FecIngr.Date;

            var monto =
                (sueldosRecibidos[i].SueHr1 * 8) +
                (sueldosRecibidos[i].SueHr2 * 14) +
                sueldosRecibidos[i].Subsidio1;

            sueldos.Add(new Sueldo { Monto = (decimal)monto, Cantidad = dias.Days });
        }

        var sueldosPorAnio = new Dictionary<int, List<Sueldo>>();

        foreach (var item in sueldos)
        {
            // Buckets each salary segment by its own day count divided by 365, floored, not by
            // calendar year. For example, 400 days goes to bucket 1 and 200 days goes to bucket 0.
            // Negative counts above -365 truncate to bucket 0, and anything lower lands in
            // negative buckets, which the loop at 218 never reads.
            var anio = (int)Math.Floor((decimal)item.Cantidad / 365);

            if (sueldosPorAnio.ContainsKey(anio))
                sueldosPorAnio[anio].Add(item);
            else
                sueldosPorAnio.Add(anio, [item]);
        }

        EmployeeToEdit.Antiguedades = new();

        decimal valorJubilacion = 0;
        decimal valorDesahucio = 0;
        decimal antiguedad = 0;

        // Only buckets 0 to 29 are read. Each iteration adds the segments of bucket i and of
        // bucket i+1, so a segment is counted in two consecutive iterations.
        for (int i = 0; i < 30; i++)
        {
            var tieneAntiguedad = sueldosPorAnio.TryGetValue(i, out var sueldosPorAnioLocal);
            var tieneMeses = sueldosPorAnio.TryGetValue(i + 1, out var sueldosPorAnioSiguiente);

            decimal montoDesahucioMensual = 0;
            double dias = 0;

            if (tieneAntiguedad)
                foreach (var item in sueldosPorAnioLocal)
                {
                    // The day rate divides by 30.4. The rounding to 5 places applies only to
                    // bucket i and not to the i+1 terms below.
                    var montoDesahucioDiario = Math.Round(item.Monto / 30.4m, 5);
                    montoDesahucioMensual += montoDesahucioDiario * item.Cantidad;

                    dias += item.Cantidad;
                }

            if (tieneMeses)
                foreach (var item in sueldosPorAnioSiguiente)
                {
                    var montoDesahucioDiario = item.Monto / 30.4m;
                    montoDesahucioMensual += montoDesahucioDiario * item.Cantidad;

                    dias += item.Cantidad;
                }

            EmployeeToEdit.Antiguedades.Add(new Antiguedad { Anios = i, Monto = Math.Round(montoDesahucioMensual, 2), Dias = dias });

            var c1 = Math.Round(montoDesahucioMensual, 2);
            // Caps each year's retirement share at 25 times EmpSue. For example, with EmpSue 1000
            // the cap is 25000.00.
            var c2 = Math.Round((decimal)empleado.EmpSue * 25, 2);

            var jubilacion = c1 >= c2 ? c2 : c1;

            valorJubilacion += jubilacion;

            antiguedad += c1;

            // Only the first 20 buckets feed severance, while retirement and seniority use all 30.
            if (i < 20)
                valorDesahucio += montoDesahucioMensual;
        }

        // Maps the summed seniority amount to a day factor. Each range runs up to its upper
        // bound, so 2880.5 gives 32 and a total of 0 or less gives 30; above 126000 it is 45.
        decimal factorPorAntiguedad = antiguedad switch
        {
            <= 2880 => 30,
            <= 43200 => 32,
            <= 57600 => 34,
            <= 72000 => 36,
            <= 90000 => 40,
            <= 108000 => 42,
            <= 126000 => 44,
            _ => 45
        };

        // Severance is the summed monthly amount divided by 30.4, then multiplied by the factor.
        // For example, 3040 gives 100 × 30 = 3000.00.
        valorDesahucio = Math.Round(valorDesahucio / 30.4m * factorPorAntiguedad, 2);

        var montoRenunciaJubilacion = Math.Round(valorJubilacion * 20 / 100, 2);
        var montoRenunciaDesahucio = Math.Round(valorDesahucio * 50 / 100, 2);

        decimal factor7m;

        // Contract type "002" gets a fixed 7. Otherwise the formula is 7 × average / 7 / 30 ×
        // 30.4, which is the average × 1.01333. For example, an average of 1500 gives 1520.00.
        if (empleado.EmpTipoContrato == "002")
            factor7m = 7;
        else
            factor7m = Math.Round(7m * (decimal)sueldoPromedio / 7 / (360 / 12) * 30.4m, 2);

        var iv7mo = Math.Round(factor7m * 24 / 100, 2);
        var total7mo = Math.Round(factor7m + iv7mo, 2);

        // 13th-month tax at 24% of EmpSue × 13 / 12. For example, 1200 gives 100 × 13 × 0.24 =
        // 312.00.
        var iv13ero = Math.Round(((decimal)empleado.EmpSue / 12) * 13 * (24m / 100), 2);
        // Adds 14.67% of one twelfth of the salary. For example, 1200 gives 14.67 + 312 = 326.67.
        var igssMasIv13ero = Math.Round(((decimal)empleado.EmpSue / 12 * (14.67m / 100)) + iv13ero, 2);
        var total13ero = Math.Round((decimal)empleado.EmpSue + igssMasIv13ero, 2);

        decimal vacacionesActualPorCalendario;
        decimal vacacionesMontoPorCalendario;
        decimal vacacionesIvaPorCalendario;
        decimal vacacionesTotalPorCalendario;

        decimal vacacionesActualPorAniversario;
        decimal vacacionesMontoPorAniversario;
        decimal vacacionesIvaPorAniversario;
        decimal vacacionesTotalPorAniversario;

        var comienzo = new DateTime(DateTime.Now.Year, 1, 1);

        // Counts January 1 as day 1, so on January 1 the count is 1, not 0.
        var diasActualesCalendario = (DateTime.Now.Date - comienzo).Days + 1;
        // Days since the hire date modulo 365, ignoring leap days. A hire date in the future gives
        // a negative value.
        var diasActualesAniversario = Math.Floor((DateTime.Now.Date - empleado.EmpFechai.Date).TotalDays % 365);

        // A day count times the daily salary (EmpSue / 30), passed through double, so small binary
        // rounding can appear before the decimal rounding.
        vacacionesActualPorCalendario = (diasActualesCalendario * Convert.ToDecimal(Convert.ToDouble(EmployeeToEdit.EmpleadoData.EmpSue) / 30));
        // 15 vacation days per 365. For example, 73 days at EmpSue 3000 gives 7300 × 15 / 365 =
        // 300.00.
        vacacionesMontoPorCalendario = Math.Round((15 * vacacionesActualPorCalendario) / 365, 2);
        vacacionesIvaPorCalendario = Math.Round(vacacionesMontoPorCalendario * (24m / 100), 2);
        vacacionesTotalPorCalendario = Math.Round(vacacionesMontoPorCalendario + vacacionesIvaPorCalendario, 2);

        // The (int) cast truncates toward zero before the 15/365 step, unlike the calendar path.
        vacacionesActualPorAniversario = (int)(diasActualesAniversario * Convert.ToDecimal(Convert.ToDouble(EmployeeToEdit.EmpleadoData.EmpSue) / 30));
        vacacionesMontoPorAniversario = Math.Round((15 * vacacionesActualPorAniversario) / 365, 2);
        vacacionesIvaPorAniversario = Math.Round(vacacionesMontoPorAniversario * (24m / 100), 2);
        vacacionesTotalPorAniversario = Math.Round(vacacionesMontoPorAniversario + vacacionesIvaPorAniversario, 2);

        // Whole days from hire date to January 1 of the current year. This is negative if the
        // employee was hired this year.
        var diasIndemVac = (comienzo - empleado.EmpFechai.Date).TotalDays;
        // Twelve minus the completed 30-day months within the partial year. For example, 400 days
        // gives 35 / 30 = 1, so 11 months. A negative day count can give more than 12.
        var mesesIndemVac = 12 - ((int)(diasIndemVac % 365) / 30);

        // Monthly salary plus 24%. For example, 1000 becomes 1240, and the daily value is 1240 ×
        // 12 / 365 ≈ 40.77.
        var sueldoMensualIV = Convert.ToDouble(empleado.EmpSue) * 124 / 100;
        var indemnizacionDiaria = (sueldoMensualIV * 12) / 365;

        var indemnizacionVacacionesMonto = Math.Round(Convert.ToDecimal(indemnizacionDiaria * mesesIndemVac * 30 / 365), 2);

        var indemnizacionVacacionesIva = Math.Round((decimal)indemnizacionVacacionesMonto * 24 / 100, 2);
        var indemnizacionVacacionesTotal = Math.Round(indemnizacionVacacionesMonto + indemnizacionVacacionesIva, 2);

        var diasDisfrutados = !isModified ? await jaltanixContext.NomPlanificacionVacaciones.Where(t => t.EmpCod == codigo).Select(t => t.DiasDisfrutados).SumAsync() : await jaltanixContext.NomPlanificacionVacaciones.Where(t => t.EmpCod == codigo).Select(t => t.DiasDisfrutados).SumAsync();

        var vacacionesPendientes =
            (DateTime.Now.Date - empleado.EmpFechai.Date).Days / 365 * 15 -
            (!isModified ? await jaltanixContext.NomPlanificacionVacaciones.Where(t => t.EmpCod == codigo).Select(t => t.DiasAneg).SumAsync() : await jaltanixContext.NomPlanificacionVacaciones.Where(t => t.EmpCod == codigo).Select(t => t.DiasAneg).SumAsync());

        // Replaces the value computed at 273: 60 × average × 0.2 × 100/110. For example, an
        // average of 1100 gives 12000.00.
        montoRenunciaJubilacion = Math.Round(60 * Convert.ToDecimal(EmployeeToEdit.EmpleadoData.EmpSueldoPromedio) * 20m / 100m * 100m / 110m, 2);

        EmployeeToEdit.TituloDocumento = PreviewTexts.TituloDocumento;
        EmployeeToEdit.CalendarioVacacionesPendientes = Convert.ToInt32((vacacionesPendientes * 365) / 365);
        EmployeeToEdit.AniversarioVacacionesPendientes = Convert.ToInt32((vacacionesPendientes * 365) / 365);
        EmployeeToEdit.AntiguedadDias = antiguedad;

        // REFERIDO AL FACTOR DE JUBILACIÓN
        EmployeeToEdit.ValorJubilacionPatronal = montoRenunciaJubilacion;

        EmployeeToEdit.ValorJubilacionAmparadoCodigoTrabajo = Math.Round(valorJubilacion * 20 / 100, 2);
        // Difference between the overwritten figure from 332 and the 20% of the summed capped
        // retirement. This can be negative.
        EmployeeToEdit.ValorJubilacionIgssPlanEspecial = Math.Round(montoRenunciaJubilacion - (valorJubilacion * 20 / 100), 2);

        EmployeeToEdit.TotalDesahucioEn70 = montoRenunciaDesahucio;

        EmployeeToEdit.ValorSeptimoMes = factor7m;
        EmployeeToEdit.IvaSeptimoMes = iv7mo;
        EmployeeToEdit.TotalSeptimoMes = total7mo;

        EmployeeToEdit.ValorDecimoTercero = empleado.EmpSue;
        EmployeeToEdit.IvaDecimoTercero = igssMasIv13ero;
        EmployeeToEdit.TotalDecimoTercero = total13ero;

        EmployeeToEdit.ValorVacacionesPorAño = vacacionesActualPorCalendario;
        EmployeeToEdit.CalendarioVacacionesMonto = vacacionesMontoPorCalendario;
        EmployeeToEdit.CalendarioVacacionesIva = vacacionesIvaPorCalendario;
        EmployeeToEdit.CalendarioVacacionesTotal = vacacionesTotalPorCalendario;

        EmployeeToEdit.ValorVacacionesPorAniversario = vacacionesActualPorAniversario;
        EmployeeToEdit.AniversarioVacacionesMonto = vacacionesMontoPorAniversario;
        EmployeeToEdit.AniversarioVacacionesIva = vacacionesIvaPorAniversario;
        EmployeeToEdit.AniversarioVacacionesTotal = vacacionesTotalPorAniversario;

        EmployeeToEdit.IndemnizacionVacacionesMonto = indemnizacionVacacionesMonto;
        EmployeeToEdit.IndemnizacionVacacionesIva = indemnizacionVacacionesIva;
        EmployeeToEdit.IndemnizacionVacacionesTotal = indemnizacionVacacionesTotal;

        // Each vacation total already holds its own amount and tax parts.
        EmployeeToEdit.TotalFinal =
            montoRenunciaJubilacion +
            montoRenunciaDesahucio +
            factor7m +
            iv7mo +
            empleado.EmpSue +
            igssMasIv13ero +
            vacacionesActualPorCalendario +
            vacacionesTotalPorCalendario +
            vacacionesActualPorAniversario +
            vacacionesTotalPorAniversario +
            indemnizacionVacacionesTotal;

        EmployeeToEdit.TotalDiasIndemAniversario = (int)((DateTime.Now.Date - empleado.EmpFechai.Date).TotalDays / 365 * 15);
        EmployeeToEdit.TotalDiasDisfrutadosAniversario = diasDisfrutados;

        EmployeeToEdit.CalendarioDiasIndemCalendario = Math.Floor(diasActualesCalendario * (Convert.ToDouble(EmployeeToEdit.EmpleadoData.EmpSueldoPromedio) / 30));
        EmployeeToEdit.FactorIndemCalendario = 24;

        EmployeeToEdit.IVA = 24;
        EmployeeToEdit.FactorJubilacion = 20;
        EmployeeToEdit.Factor70 = 50;

        EmployeeToEdit.DiasIndemAniversario = diasActualesAniversario;
        EmployeeToEdit.DiasDisfrutadosCalendario = vacacionesPendientes;

        EmployeeToEdit.DiasIndemVacaciones = (int)diasIndemVac;
        EmployeeToEdit.MesesIndemVacaciones = mesesIndemVac;

        EmployeeToEdit.SueldoMensualIV = (decimal)sueldoMensualIV;
        EmployeeToEdit.IndemnizacionDiaria = indemnizacionDiaria;
    }
#endif
}

/// <summary>
/// A salary segment: an amount and the number of days it applied.
/// </summary>
class Sueldo
{
    public decimal Monto { get; set; }
    public int Cantidad { get; set; }
}

/// <summary>
/// One seniority row for display: bucket index, rounded amount and summed days.
/// </summary>
class Antiguedad
{
    public int Anios { get; set; }
    public decimal Monto { get; set; }
    public double Dias { get; set; }
}
