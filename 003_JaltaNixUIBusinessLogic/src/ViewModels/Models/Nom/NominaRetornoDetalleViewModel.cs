using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

/// <summary>
/// One employee row of nom.fn_generar_nomina. The context's snake_case convention maps each
/// property (Emp_cod, Monto_afp, ...) to the column of the same name in PayrollService's column list.
/// </summary>
public partial class NominaRetornoDetalleViewModel : ObservableObject
{
    [ObservableProperty] private string? emp_cod;
    [ObservableProperty] private decimal emp_sue;
    [ObservableProperty] private string? emp_nom;
    [ObservableProperty] private string? dep_codigo;
    [ObservableProperty] private string? dep_nombre;
    [ObservableProperty] private decimal monto_afp;
    [ObservableProperty] private decimal monto_sfs;
    [ObservableProperty] private decimal monto_isr;
    [ObservableProperty] private decimal monto_seguros;
    [ObservableProperty] private string? numecen;
    [ObservableProperty] private decimal monto_ingresos;
    [ObservableProperty] private decimal monto_desc;
    [ObservableProperty] private decimal monto_prest;
    [ObservableProperty] private decimal monto_comision;
    [ObservableProperty] private decimal monto_vacaciones;
    [ObservableProperty] private short vacaciones;
    [ObservableProperty] private decimal monto_vehiculo;
    [ObservableProperty] private decimal monto_saldofavor_isr_descontado;
    [ObservableProperty] private decimal balance_saldo_favor;
    [ObservableProperty] private decimal monto_saldo_favor;

    /// <summary>Net to pay: salary, income, commission, vehicle and vacation less AFP, SFS, ISR, insurance, loans and discounts.</summary>
    public decimal total => Emp_sue + Monto_ingresos + Monto_comision + Monto_vehiculo + Monto_vacaciones
        - Monto_afp - Monto_sfs - Monto_isr - Monto_seguros - Monto_prest - Monto_desc;
}
