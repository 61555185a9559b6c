/*
 * Holds the employee and punch data shown on screen. LoadDepartamento looks up the department
 * matching EmployeeView.DepCodigo and writes its trimmed name back onto EmployeeView.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Clock;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Clock;

public partial class EmployeeDataViewModel : ObservableObject
{
    public event EventHandler<EventArgs>? Notification;

    [ObservableProperty] private NomEmpleadoViewModel employeeView = new();
    [ObservableProperty] private NomPonchexViewModel poncheModel = new();
    [ObservableProperty] private string sexo;
    [ObservableProperty] private string estado;
    [ObservableProperty] private string bienvenida;

    /// <summary>
    /// Trae el nombre del departamento del empleado
    /// </summary>
    public void LoadDepartamento()
    {
        using (var dbContext = new JaltanixContext())
        {
            var query = dbContext.NomDepartamentos.FirstOrDefault(x => x.DepCodigo == EmployeeView.DepCodigo);

            // When no department matches or its name is null, DepNombre is set to null.
            EmployeeView.DepNombre = query?.DepNombre?.Trim();
        }
    }
}
