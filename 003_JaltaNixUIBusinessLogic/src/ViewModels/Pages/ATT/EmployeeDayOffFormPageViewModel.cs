using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// Weekly rest day of an employee of the session's company (EmployeeDayOffFormPage).
/// </summary>
public class EmployeeDayOffFormPageViewModel : FormPageViewModel<EmpDiaLibre, EmpDiaLibreViewModel>
{
    public static string[] Dias { get; } = ["Lunes", "Martes", "Miércoles", "Jueves", "Viernes", "Sábado", "Domingo"];

    protected override async Task<string?> CheckSaveAsync(EmpDiaLibre entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        return await Assignment.RefuseAsync(context, entity.EmpCod, Dias.Contains(entity.Dia), "Seleccione un día")
            ?? (await context.EmpDiaLibres.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Dia == entity.Dia)
                ? "El empleado ya tiene este día libre" : null);
    }
}
