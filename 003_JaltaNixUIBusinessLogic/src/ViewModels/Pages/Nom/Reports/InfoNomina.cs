/*
 * A flat holder for one payroll report record. It carries the pay period dates, the payroll's Id
 * and TipoSecuencia, department and employee identifiers, many decimal amounts, and a few status
 * and balance values. It has no behaviour of its own.
 */
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports
{
    public class InfoNomina
     {
        public DateOnly FechaInicio { get; set; }
        public DateOnly FechaFinal { get; set; }
        /// <summary>
        /// Id and TipoSecuencia are the same pair that, together with the company code, joins
        /// discounts to payroll headers in OtherDiscountReportPageViewModel.
        /// </summary>
        public int Id { get; set; }
        public int TipoSecuencia { get; set; }
        public string TipoDescripcion { get; set; }
        public string DepCodigo { get; set; }
        public string DepNombre { get; set; }
        public string EmpCod { get; set; }
        public string EmpNom { get; set; }
        public string EmpCed { get; set; }
        public decimal EmpSue { get; set; }
        public decimal MontoIngresos { get; set; }
        public string Numecen { get; set; }
        public decimal MontoDescuentos { get; set; }  
        public decimal MontoSeguros { get; set; }
        public decimal MontoAFP { get; set; }
        public decimal MontoSFS { get; set; }
        public decimal MontoISR { get; set; }
        public decimal MontoPrestamos { get; set; }
        public decimal MontoComision { get; set; }
        public decimal MontoSSOC { get; set; }
        public decimal TotalAfpPatrono { get; set; }
        public decimal TotalSfsPatrono { get; set; }
        public decimal MontoVacaciones { get; set; }
        public short Vacaciones { get; set; }
        /// <summary>
        /// MontoVehiculo is the only nullable amount, so an absent value stays null instead of
        /// reading as zero.
        /// </summary>
        public decimal? MontoVehiculo { get; set; }
        public decimal EmpThn { get; set; }
        public decimal EmpThe { get; set; }
        public string DescCen { get; set; }
        public decimal Regalia { get; set; }
        public decimal IngresoNoAplica { get; set; }
        public string EstadoEmpleado { get; set; }
        public decimal BonificacionLiq { get; set; }
        public int CodigoPonche { get; set; }
        public decimal MontoSaldofavorIsrDescontado { get; set; }
        public decimal BalanceSaldoFavor { get; set; }
        public decimal MontoSaldoFavor { get; set; }

    }
}
