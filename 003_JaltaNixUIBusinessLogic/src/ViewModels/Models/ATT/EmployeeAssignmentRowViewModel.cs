/*
 * Holds the same four fields as NomEmpleadoEmpHorarioViewModel: the company and employee codes, a
 * schedule id and a one-character Descripcion.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// One employee's schedule assignment (nom_empleado_emp_horario) on ScheduleAssignmentFormPage.
/// </summary>
public partial class EmployeeAssignmentRowViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int idHorario;
    [ObservableProperty] private char? descripcion;
}
