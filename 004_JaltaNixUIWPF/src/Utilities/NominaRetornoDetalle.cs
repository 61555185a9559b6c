/*
 * Holds one employee's payroll figures, with a net total computed from some of them.
 */
using JaltaNix.Utilities;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;

namespace JaltaNix.UI.WPF.Utilities;

public class NominaRetornoDetalle
{
    public string? emp_cod { get; set; }
    public decimal emp_sue { get; set; }
    public string? emp_nom { get; set; }
    public string? dep_codigo { get; set; }
    public string? dep_nombre { get; set; }
    public decimal monto_afp { get; set; }
    public decimal monto_sfs { get; set; }
    public decimal monto_isr { get; set; }
    public decimal monto_seguros { get; set; }
    public string? numecen { get; set; }
    public decimal monto_ingresos { get; set; }
    public decimal monto_desc { get; set; }
    public decimal monto_prest { get; set; }
    public decimal monto_comicion { get; set; }
    public decimal monto_vacaciones { get; set; }
    public short vacaciones { get; set; }
    public decimal monto_vehiculo { get; set; }
    public decimal monto_saldofavor_isr_descontado { get; set; }
    public decimal balance_saldo_favor { get; set; }
    public decimal monto_saldo_favor { get; set; }
    /// <summary>
    /// Computed on every read and never stored. For example, emp_sue 1000 plus monto_ingresos 200,
    /// minus monto_afp 30, monto_sfs 40 and monto_isr 50, gives 1080. monto_seguros, vacaciones and
    /// the saldo favor fields are not part of it.
    /// </summary>
    public decimal total 
    { 
        get => emp_sue + monto_ingresos + monto_comicion + monto_vehiculo + monto_vacaciones
        - monto_afp - monto_sfs - monto_isr - monto_prest - monto_desc;
    }
}
