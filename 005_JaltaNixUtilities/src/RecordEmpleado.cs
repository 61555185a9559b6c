/*
 * One payroll record for an employee: period and payment dates, earning amounts, amounts prefixed
 * Desc, a total and a year, plus a payroll type id and vacation fields. All members are plain
 * settable properties, so total is stored as given and is not computed from the other amounts.
 */
namespace JaltaNix.Utilities
{
    public class RecordEmpleado
    {
        public string TipoDescripcion { get; set; }
        public int TipoSecuencia { get; set; }
        public DateOnly FechaInicio { get; set; }
        public DateOnly FechaFinal { get; set; }
        public decimal EmpSue { get; set; }
        public decimal OtrosIngresos { get; set; }
        public decimal Comision { get; set; }
        public decimal MontoVehiculo { get; set; }
        public decimal DescAfp { get; set; }
        public decimal DescSfs { get; set; }
        public decimal DescIsr { get; set; }
        public decimal DescSegMedico { get; set; }
        public decimal OtrosDescuentos { get; set; }
        public decimal DescPrestamos { get; set; }
        public decimal MontoVacaciones { get; set; }
        public decimal total { get; set; }
        public int anio { get; set; }
        public short Vacaciones { get; set; }
        public int TipoNominaId { get; set; }
        public DateOnly FechaPago { get; set; }
        public bool es_vacaciones { get; set; }
    }
}
