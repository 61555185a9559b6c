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
using JaltaNix.Utilities.DateFunctions;
using JaltaNix.UI.BusinessLogic.ViewModels.DataLists;


namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class SettlementRecordFormPageViewModel : ObservableObject
{
    /// <summary>
    /// Loads the employee's loans that still have a positive balance for the current company. Their
    /// sum becomes TotalAvance, and each one is added as an affected loan document. Nothing happens
    /// when EmpCod is null.
    /// </summary>
    private async Task generarpresatmo()
    {
        if (LiquidacionView.EmpCod != null)
        {
            var mequipamaper = new Mapper(AutoMapperConfig.CreateMap());
            using(var context = new JaltanixContext())
            {
                var mequipo = mequipamaper;
                var precio = await context.NomPrestamos
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo &&
                        x.EmpCod == LiquidacionView.EmpCod &&
                        x.PreBalance > 0)
                    .ToListAsync();

                PrestamoList = mequipo.Map<List<NomPrestamoViewModel>>(precio);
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
            var mequipamaper = new Mapper(AutoMapperConfig.CreateMap());
            using(var context = new JaltanixContext())
            {
                var mequipo = mequipamaper;
                var precio = await context.CxcFacturas
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo &&
                        x.ClieCodigo == EmpleadoView.ClieCodigo &&
                        x.FactBalance > 0)
                    .ToListAsync();

                FacturaList = mequipo.Map<List<CxcFacturaViewModel>>(precio);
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
        var year = 2025;
        var fechaActual = DateOnly.FromDateTime(DateTime.Today);
        using(var context = new JaltanixContext())
        {
            var salida = await context.NomVacaciones.Where(v => v.EmpCod == codigo && v.VacFanio == year).FirstOrDefaultAsync();
            if(salida != null)
            {
                FechaSalida = salida.VacFsalida;
                FechaRetorno = salida.VacFretorno;
                LiquidacionView.DiasVacaciones = (int)salida.VacDias;

            }
            else
            {    
                var empleado = await context.NomEmpleados.FirstOrDefaultAsync(e => e.EmpCod == codigo);
                if (empleado is null) return;

                // Only calendar years are compared, so an entry date of 2020-12-31 counts as 5
                // years in 2025.
                var serviceYears = fechaActual.Year - DateTime.Parse(empleado.EmpFingreso).Year;
                var vacationDays = VacationCalculator.Calculate(serviceYears);
                FechaSalida = fechaActual;
                FechaRetorno =  fechaActual.AddDays(vacationDays);
                LiquidacionView.DiasVacaciones = vacationDays;

                
            }
        }
    }

     /// <summary>
     /// Loads today's settlement for the employee. Its saved vacation dates are used when it
     /// exists; otherwise the dates are computed from years of service.
     /// </summary>
     private async Task generarliquidacionporempleado(string codigo)
    {
        var mequipamaper = new Mapper(AutoMapperConfig.CreateMap());
        using(var context = new JaltanixContext())
        {
            var liquidacion = await context.NomLiquidacions.FirstOrDefaultAsync(x => x.EmpCod == codigo && x.LiqFliquidacion == DateOnly.FromDateTime(DateTime.Now));            
            var emleadoview = await context.NomEmpleados.Where(x => x.EmpCod == codigo).ToListAsync();
            var departamentoview = await context.NomDepartamentos.Where(x => x.DepCod == emleadoview.FirstOrDefault()!.DepCod).FirstOrDefaultAsync();
            // When no settlement exists, the map result feeds the LiqAnio and DiasVacaciones
            // assignments that follow.
            LiquidacionView = mequipamaper.Map<NomLiquidacionViewModel>(liquidacion);
            LiquidacionView.LiqAnio = 2025;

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
                var serviceYears = 2025 - DateTime.Parse(empleado!.EmpFingreso).Year;

                var vacationDays = VacationCalculator.Calculate(serviceYears);

                FechaSalida = DateOnly.FromDateTime(DateTime.Today);
                FechaRetorno = DateOnly.FromDateTime(DateTime.Today).AddDays(vacationDays);
                LiquidacionView.DiasVacaciones = vacationDays;
            }
            
        }

       
    }
}
