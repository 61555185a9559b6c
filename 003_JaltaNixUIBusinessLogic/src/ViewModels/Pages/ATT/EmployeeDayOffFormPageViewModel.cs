using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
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

    private EmpDiaLibre? stored;

    /// <summary>
    /// Every column is the key, so a stored rest day that is changed is replaced: the stored row is
    /// removed and the changed one added, as the punch form does.
    /// </summary>
    protected override async Task<string?> CheckSaveAsync(EmpDiaLibre entity)
    {
        entity.CiaCodigo = SharedData.CiaCodigo;
        using var context = new JaltanixContext();
        string? refusal = await Assignment.RefuseAsync(context, entity.EmpCod, Dias.Contains(entity.Dia), "Seleccione un día")
            ?? (await context.EmpDiaLibres.AnyAsync(x => x.CiaCodigo == entity.CiaCodigo && x.EmpCod == entity.EmpCod && x.Dia == entity.Dia)
                ? "El empleado ya tiene este día libre" : null);
        if (refusal != null) return refusal;
        if (!IsNew)
        {
            if (!await new GenericService<EmpDiaLibre>().DeleteAsync(stored!)) return "Error inesperado al actualizar el registro";
            IsNew = true;
        }
        stored = entity;
        return null;
    }
}
