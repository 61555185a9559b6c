/*
 * Employee lookup dialog built on GenericSearchWindow. The base constructor receives the default
 * collection view over the current company's employees, shown under the headers Código, Nombre,
 * Cédula and Cargo. SelectedEmployee casts the base's selectedItem back to the employee view
 * model.
 */
using System.Windows.Data;
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Windows.RRHH;

/// <summary>
/// Employee lookup of the current company (GenericSearchWindow over its employees); on true the
/// chosen employee is in SelectedEmployee.
/// </summary>
public class EmployeeConsultationWindow : GenericSearchWindow
{
    public EmployeeConsultationWindow() : base("Consulta de empleados", CollectionViewSource.GetDefaultView(LoadEmployees()),
        [new("EmpCod", "Código"), new("EmpNom", "Nombre"), new("EmpCed", "Cédula"), new("EmpCargo", "Cargo")])
    { }

    /// <summary>
    /// Null when the dialog closed without a choice, or when the chosen row is not an
    /// NomEmpleadoViewModel.
    /// </summary>
    public NomEmpleadoViewModel? SelectedEmployee => selectedItem as NomEmpleadoViewModel;

    /// <summary>
    /// Runs as an argument of the base constructor, so it reads SharedData.CiaCodigo as it stands
    /// when each window is built.
    /// </summary>
    private static List<NomEmpleadoViewModel> LoadEmployees()
    {
        using var context = new JaltanixContext();
        var employees = context.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo).OrderBy(e => e.EmpCod).ToList();
        // The entity rows, already ordered by EmpCod, are mapped to view models with a mapper
        // built from AutoMapperConfig.CreateMap.
        return new Mapper(AutoMapperConfig.CreateMap()).Map<List<NomEmpleadoViewModel>>(employees);
    }
}
