/*
 * Plain settable record of one employee code's amounts in a payroll: salary, vacation, other
 * income, commission and vehicle, plus an Id and a TipoSecuencia number.
 */
namespace JaltaNix.Utilities
{
    public class DetalleNominaEmp
    {
        public string Nomina { get; set; }
        public decimal Sueldo { get; set; }
        public decimal Vacaciones { get; set; }
        public decimal OtrosIngresos { get; set; }
        public decimal Comision { get; set; }
        public decimal Vehiculo { get; set; }
        public int Id { get; set; }
        public int TipoSecuencia { get; set; }
        public string EmpCod { get; set; }
    }
}
