using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;

namespace JaltaNix.Tests;

/// <summary>Self-determination sheet through ListingSelf_determinationPageViewModel, on a closed March 2026 payroll.</summary>
[Collection("database"), FreshDatabase]
public class SelfDeterminationTests
{
    public SelfDeterminationTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo, SharedData.RNC) = (1m, 1m, "0001", "101000001");

    [Fact]
    public async Task The_months_closed_payroll_gives_a_row_per_employee_and_the_TSS_file()
    {
        var (type, emp1, emp2) = await PayrollTests.Scenario("SD");
        var payroll = await PayrollTests.Generate(type);
        await new PayrollCloseWindowViewModel { Encabezado = payroll.SelectedEncabezado! }.ClosePayroll();
        await using (var context = new JaltanixContext())
        {
            context.Add(new NomBonificacion { CiaCodigo = "0001", EmpCod = emp1, Ano = "2026", FecPago = new(2026, 3, 20), Monto = 3000 });
            await context.SaveChangesAsync();
        }

        // As the page does: LoadData, LoadEmployee, the filters, Process; the bonus question answered "not through a payroll".
        var vm = new ListingSelf_determinationPageViewModel { YearFilter = new(2026, 3, 1) };
        vm.MessageTrueFalse += (_, _) => vm.BonificacionPagadaNomina = 'N';
        await vm.LoadData();
        await vm.LoadEmployee();
        vm.SelectedTipoNomina = vm.ListNomina.Single(t => t.Id == type.Id);
        vm.ValidationSearchCode("textBoxEmpleado", "NOPE");
        Assert.Equal("El empleado NOPE no existe", vm.Result.Message);
        vm.ValidationSearchCode("textBoxCosto", "ZZZ");
        Assert.Equal("El centro de costo ZZZ no existe", vm.Result.Message);
        vm.ValidationSearchCode("textBoxEmpleado", "");
        await vm.PrincipalLoad();
        Assert.True(vm.Result.Success, vm.Result.Message);

        // 15,000 salary + 2,000 income; the bonus paid outside the payroll goes to other remunerations.
        var one = vm.ListadoGeneral.Single(r => r.CODIGO_EMPLEADO == emp1);
        Assert.Equal(("Empleado", emp1, 17000m, 3000m, 0m), (one.NOMBRES, one.PRIMER_APELLIDO, one.SALARIO_SS, one.OTRAS_REMUNERACIONES_ISR, one.Isr_soporte));
        Assert.Equal(50000m, vm.ListadoGeneral.Single(r => r.CODIGO_EMPLEADO == emp2).SALARIO_SS);
        Assert.Equal(["EAM101000001  032026", "S000002"], [vm.ListRegistro[0], vm.ListRegistro[^1]]);
        Assert.Contains(vm.ListRegistro, l => l.StartsWith("D001C") && l.Contains("0000000017000.00") && l.Contains("0000000003000.00") && l.EndsWith("0001"));

        // The drawer: the employee's payroll rows, then the concepts of one.
        vm.SelectedRow = one;
        vm.ConsultasNominaEmp();
        vm.SelectedVolante = Assert.Single(vm.ListVolante);
        vm.ConsultaVolantePage();
        Assert.Equal(15000m, vm.ListPago.Single(p => p.Description == "Sueldo").Amount);

        // Retroactive: the option clears the rows; processed again, the header says AR. April has no closed payroll.
        vm.AutoRetroactivo = true;
        vm.ValidationRadios("autoDeterminacion");
        Assert.Empty(vm.ListadoGeneral);
        await vm.PrincipalLoad();
        Assert.StartsWith("EAR", vm.ListRegistro[0]);
        vm.YearFilter = new(2026, 4, 1);
        await vm.PrincipalLoad();
        Assert.Equal((false, "No hay nóminas cerradas en el mes"), (vm.Result.Success, vm.Result.Message));
        Assert.Empty(vm.ListRegistro);
    }
}
